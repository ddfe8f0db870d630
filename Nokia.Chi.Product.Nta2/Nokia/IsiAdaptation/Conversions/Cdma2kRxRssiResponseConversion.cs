/*
 * Parses an RSSI response subblock into a Cdma2kRXRssiResponse by reading 2-byte words at fixed
 * offsets. The id (which must be 4174) is at 0 and the length at 2, then status, info, band,
 * channel and the RSSI value occupy offsets 4 through 12. Fields are assigned to the result as
 * they are read, so the buffer must hold at least 14 bytes.
 */
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kRxRssiResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int i = 0;
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            if (subblockId != 4174)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodInfo.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // The length word is skipped without being checked.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            ////Maneuver the response subblock result into a Cdma2kRXRssiResponse instance
            Cdma2kRXRssiResponse cdma2kRXRssiResponse = new Cdma2kRXRssiResponse();
            cdma2kRXRssiResponse.Status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            cdma2kRXRssiResponse.Info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // The signed word is cast through ushort before becoming Cdma2kBand, so the enum
            // receives the unsigned value.
            cdma2kRXRssiResponse.RFBand = (Cdma2kBand)(ushort)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // Read as a ushort, so the channel is never negative, then stored as decimal text.
            ushort chan = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            cdma2kRXRssiResponse.Channel = chan.ToString();
            i += 2;
            cdma2kRXRssiResponse.RSSIValue = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            // Return the cdma2kRXRssiResponse instance
            return cdma2kRXRssiResponse;
        }
    }
}
