/*
 * Parses ISI response subblock 0x10F1 into an LtetddRXRssiResponse. After checking the id, it
 * steps over the length word. It then reads status, info, band, channel and ten per-subframe RSSI
 * words in a fixed order, so the buffer needs at least 32 bytes.
 */
using System.IO;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddRXRssiResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // The fixed offsets are status at 4, info at 6, band at 8 and channel at 10, with RSSI
            // for subframes 0 to 9 at 12 through 30.
            int currentIndex = 0;

            ushort subblockId
                = HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // A mismatched id is traced and rejected with InvalidDataException before any field is
            // set.
            if (subblockId != 0x10F1)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                                 MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                 subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Length
            HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            // The length word is read only to step past it; the parse follows the fixed layout,
            // not the announced length.
            currentIndex += 2;

            var response = new LtetddRXRssiResponse();

            response.Status = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.Info = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // MsLsToWord returns a signed short, hence the cast to ushort before the enum
            // conversion.
            response.RFBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.LteChannel = HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // Each RSSI is kept as a signed short, and the ten subframe values follow the channel
            // with no gaps.
            response.RssiSf0 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf1 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf2 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf3 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf4 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf5 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf6 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf7 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            response.RssiSf8 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // The last read does not advance the cursor, since nothing follows it.
            response.RssiSf9 = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);

            return response;
        }
    }
}
