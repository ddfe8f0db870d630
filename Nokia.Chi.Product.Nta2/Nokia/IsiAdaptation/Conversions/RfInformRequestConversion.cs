/*
 * Builds the 8-byte outgoing sub-block for an RfInformRequest. Bytes 0-1 hold id 0x102D, bytes 2-3
 * hold the length 8, bytes 4-5 hold Information narrowed to UInt16, and two zero bytes end the
 * block; each word is written with the MsOfWord byte first.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class RfInformRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);
            // Any other SubBlock type fails here with InvalidCastException.
            RfInformRequest rfInformRequest = (RfInformRequest)subblock;

            UInt16 length = 8;
            byte[] isiMessage = new byte[length];
            isiMessage[0] = HelperFunctions.MsOfWord(0x102D);
            isiMessage[1] = HelperFunctions.LsOfWord(0x102D);

            isiMessage[2] = HelperFunctions.MsOfWord(length);
            isiMessage[3] = HelperFunctions.LsOfWord(length);

            isiMessage[4] = HelperFunctions.MsOfWord((UInt16)rfInformRequest.Information);
            isiMessage[5] = HelperFunctions.LsOfWord((UInt16)rfInformRequest.Information);

            // The trailing zeros keep the length at 8 even though the block carries only one data
            // word.
            isiMessage[6] = 0;
            isiMessage[7] = 0;

            return isiMessage;
        }
    }
}
