/*
 * Builds the fixed 12-byte parameter block for a WCDMA TX align request from a WcdmaTXAlignRequest
 * subblock. After the ID 0x1043 and the length come four 16-bit fields: band as its raw enum
 * value, channel, test duration and config pattern. Each field is split with MsOfWord then
 * LsOfWord.
 */
using System;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts WcdmaTxAlignRequest to Isi messages.
    /// </summary>
    public class WcdmaTxAlignRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on every ToIsiMessage call, so it holds only the latest call's trace source.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts the WcdmaTxAlignRequest to IsiMessage
        /// </summary>
        /// <param name="subblock">WcdmaTxAlignRequest to be converted.</param>
        /// <returns>Isi message parsed from WcdmaTxAlignRequest.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // Convert SubBlock to WcdmaTxAlignRequest
            WcdmaTXAlignRequest txAlignRequest = (WcdmaTXAlignRequest)subblock;
            // The length covers the whole block, header included, and also sizes the array.
            UInt16 txAlignRequestParamLength = 12; // AlignRequest has length of 12

            byte[] values = new byte[txAlignRequestParamLength];

            values[0] = HelperFunctions.MsOfWord(0x1043); //paramID
            values[1] = HelperFunctions.LsOfWord(0x1043);

            values[2] = HelperFunctions.MsOfWord(txAlignRequestParamLength); //length
            values[3] = HelperFunctions.LsOfWord(txAlignRequestParamLength);

            //RF Band
            values[4] = HelperFunctions.MsOfWord((UInt16)txAlignRequest.RFBand);
            // A null subblock passes the cast above and throws NullReferenceException at the
            // RFBand reads. A subblock of another type throws InvalidCastException at the cast.
            values[5] = HelperFunctions.LsOfWord((UInt16)txAlignRequest.RFBand);

            //Channel
            UInt16 channel = Convert.ToUInt16(txAlignRequest.Channel);
            // Convert.ToUInt16 throws OverflowException for a channel outside the UInt16 range.
            values[6] = HelperFunctions.MsOfWord(channel);
            values[7] = HelperFunctions.LsOfWord(channel);

            //Test duration
            values[8] = HelperFunctions.MsOfWord(txAlignRequest.Duration);
            values[9] = HelperFunctions.LsOfWord(txAlignRequest.Duration);

            //Config pattern
            values[10] = HelperFunctions.MsOfWord(txAlignRequest.ConfigPattern);
            values[11] = HelperFunctions.LsOfWord(txAlignRequest.ConfigPattern);

            return values;
        }
    }
}
