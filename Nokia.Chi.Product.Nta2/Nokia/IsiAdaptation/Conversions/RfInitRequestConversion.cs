/*
 * Serialises an RfInitRequest into an 8-byte sub-block: id 0x1001, the length 8, then System and
 * Path, each a two-byte field written with the MsOfWord byte first. ToIsiMessage allocates the
 * exact array size up front, so every index it writes is inside the array.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class RfInitRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);
            // Passing any other SubBlock type throws InvalidCastException here.
            RfInitRequest rfInitRequest = (RfInitRequest)subblock;

            UInt16 length = 8;
            byte[] isiMessage = new byte[length];
            isiMessage[0] = HelperFunctions.MsOfWord(0x1001);
            isiMessage[1] = HelperFunctions.LsOfWord(0x1001);

            isiMessage[2] = HelperFunctions.MsOfWord(length);
            isiMessage[3] = HelperFunctions.LsOfWord(length);

            // System and Path are narrowed to UInt16 before splitting, so only 16-bit values fit
            // their slots.
            isiMessage[4] = HelperFunctions.MsOfWord((UInt16)rfInitRequest.System);
            isiMessage[5] = HelperFunctions.LsOfWord((UInt16)rfInitRequest.System);

            isiMessage[6] = HelperFunctions.MsOfWord((UInt16)rfInitRequest.Path);
            isiMessage[7] = HelperFunctions.LsOfWord((UInt16)rfInitRequest.Path);

            return isiMessage;
        }
    }
}
