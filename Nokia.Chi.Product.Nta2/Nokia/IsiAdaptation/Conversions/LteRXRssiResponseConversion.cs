/*
 * Decodes one LTE RX RSSI response subblock from a byte array into an LteRXRssiResponse. Every
 * field sits at a fixed offset as a two-byte word, in this order: subblock id, length, status,
 * info, band, channel and ten RSSI values. The array therefore needs at least 32 bytes, or
 * indexing throws. The id must be 0x1082; any other value is logged and rejected with
 * InvalidDataException before a response is built.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteRXRssiResponseConversion : INta2ResponseSubblockConverter
    {
        // Trace source to record the logged events.
        private MarvinTraceSource trace;

        /// <summary>
        /// Function parses the ISI response message bytes to NTA response subblock object.
        /// </summary>
        /// <param name="bytes">
        /// The ISI response message as an array containing the bytes.
        /// </param>
        /// <returns>
        /// A response subblock parsed into an object.
        /// </returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Trace source to the current class.
            MethodBase method = MethodBase.GetCurrentMethod();
            // The trace field is replaced on every call, so it only ever holds the source created
            // by the latest parse.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);

            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int b_index = 0;
            ushort profile_id = HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            if (profile_id != 0x1082)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, profile_id);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // The length word is read only to step past it. Its value is discarded, and the fixed
            // offsets below decide where each field is read.
            HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]); // LENGTH
            b_index += 2;

            LteRXRssiResponse response = new LteRXRssiResponse();
            // Status, info and the RSSI values are read as signed 16-bit words. The channel is
            // read unsigned, and the band word is reinterpreted as ushort before the enum cast.
            response.Status = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            response.Info = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            response.RFBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.LteChannel = HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            // RssiSf0 to RssiSf9 take bytes 12 to 31 in order, one word per subframe.
            response.RssiSf0 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf1 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf2 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf3 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf4 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf5 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf6 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf7 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            response.RssiSf8 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]); b_index += 2;
            // The index is not advanced after this last word because nothing more is read.
            response.RssiSf9 = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);

            return response;
        }
    }
}
