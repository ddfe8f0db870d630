/*
 * Produces the 4-byte sub-block for a stop request: id 0x1021 followed by the length 4, each as
 * two bytes with the MsOfWord byte first. The incoming SubBlock is never read, so its type and
 * content do not affect the output.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class RfStopRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // This is a header-only block: the length counts just the id and length words.
            UInt16 length = 4;
            byte[] isiMessage = new byte[length];
            isiMessage[0] = HelperFunctions.MsOfWord(0x1021);
            isiMessage[1] = HelperFunctions.LsOfWord(0x1021);

            isiMessage[2] = HelperFunctions.MsOfWord(length);
            isiMessage[3] = HelperFunctions.LsOfWord(length);

            return isiMessage;
        }
    }
}
