/*
 * Parses a TX DAC response subblock into a Cdma2kTXDacResponse. After the id check it skips two
 * bytes, then reads signed status and info, a band word and a channel word. That makes 12 bytes in
 * all, with no variable-length part. A wrong id is traced as an error and raises
 * InvalidDataException before the response object is created.
 */
using System.Reflection;
using System.IO;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    ///<summary>
    /// Conversion for Cdma2k TX DAC response subblock
    /// </summary>
    public class Cdma2kTxDacResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;

        /// <summary>
        /// ToResponseSublock
        /// </summary>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            int pos;
            ushort subblockId;
            ushort reserved;
            Cdma2kTXDacResponse cdma2kTXDacResponse = null;

            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            pos = 0;
            subblockId = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;
            // The id must match exactly, so bytes of any other subblock are rejected before
            // decoding.
            if (subblockId != (ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kTXDacResp)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            reserved = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;

            cdma2kTXDacResponse = new Cdma2kTXDacResponse();
            // Status and info are read as signed words straight into the response's properties.
            cdma2kTXDacResponse.Status = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;
            cdma2kTXDacResponse.Info = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;
            // The band word is read signed and then reinterpreted as ushort before becoming a
            // Cdma2kBand, so its 16 bits are kept unchanged. The value is not checked against the
            // enum's defined members.
            cdma2kTXDacResponse.RFBand = (Cdma2kBand)(ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;
            // The channel is read unsigned and stored as a decimal string, so 1013 becomes "1013".
            // This is the last read, ending at byte 11, so the input needs at least 12 bytes.
            ushort channel = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]);
            cdma2kTXDacResponse.Channel = channel.ToString();
            return cdma2kTXDacResponse;
        }
    }
}
