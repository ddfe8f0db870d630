/*
 * Serializes a TdScdmaRXAlignRequest subblock into a fixed 16-byte ISI subblock. The first 4 bytes
 * are a header holding the id 0x1045 and the total length. Six 2-byte fields follow: band,
 * channel, signal path, expected level, duration and config pattern. Each field is split into two
 * bytes, with MsOfWord first and LsOfWord second.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to generate isi message from TdscdmaRxAlignRequest NTA subblock class.
    /// </summary>
    public class TdscdmaRxAlignRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced on every ToIsiMessage call and used only for the entry trace, so it carries
        /// nothing between conversions.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // 0x0C + 4 = 16: four header bytes plus six 2-byte fields at offsets 0x04 to 0x0F.
            const UInt16 NByteLength = (0x000C)+0x4;
            byte[] NbAligRequest = new byte[NByteLength];

            // TDSCDMA_RX_ALIGN_REQ = 0x1045
            NbAligRequest[0x00] += HelperFunctions.MsOfWord((UInt16)0x1045);
            NbAligRequest[0x01] += HelperFunctions.LsOfWord((UInt16)0x1045);

            // length of the subblock 0x0010
            NbAligRequest[0x02] += HelperFunctions.MsOfWord(NByteLength);
            NbAligRequest[0x03] += HelperFunctions.LsOfWord(NByteLength);

            // Null input and any subblock that is not a TdScdmaRXAlignRequest both give null here
            // and end in ArgumentNullException; the header bytes already written are discarded
            // with the buffer.
            TdScdmaRXAlignRequest tdScdmaRXAlignRequest = subblock as TdScdmaRXAlignRequest;
            if (tdScdmaRXAlignRequest == null)
            {
                throw new ArgumentNullException("tdScdmaRXAlignRequest");
            }
            NbAligRequest[0x04] = HelperFunctions.MsOfWord((UInt16)tdScdmaRXAlignRequest.RFBand);
            NbAligRequest[0x05] = HelperFunctions.LsOfWord((UInt16)tdScdmaRXAlignRequest.RFBand);
            // Convert.ToUInt16 range-checks rather than truncates, so a channel outside 0..65535
            // throws instead of being wrapped.
            UInt16 uint16Channel = Convert.ToUInt16(tdScdmaRXAlignRequest.Channel);
            NbAligRequest[0x06] = HelperFunctions.MsOfWord(uint16Channel);
            NbAligRequest[0x07] = HelperFunctions.LsOfWord(uint16Channel);

            NbAligRequest[0x08] = HelperFunctions.MsOfWord((UInt16)tdScdmaRXAlignRequest.RFSignalPath);
            NbAligRequest[0x09] = HelperFunctions.LsOfWord((UInt16)tdScdmaRXAlignRequest.RFSignalPath);
            NbAligRequest[0x0a] = HelperFunctions.MsOfWord(tdScdmaRXAlignRequest.ExpectedLevel);
            NbAligRequest[0x0b] = HelperFunctions.LsOfWord(tdScdmaRXAlignRequest.ExpectedLevel);
            NbAligRequest[0x0c] = HelperFunctions.MsOfWord(tdScdmaRXAlignRequest.Duration);
            NbAligRequest[0x0d] = HelperFunctions.LsOfWord(tdScdmaRXAlignRequest.Duration);
            NbAligRequest[0x0e] = HelperFunctions.MsOfWord(tdScdmaRXAlignRequest.ConfigPattern);
            NbAligRequest[0x0f] = HelperFunctions.LsOfWord(tdScdmaRXAlignRequest.ConfigPattern);

            return NbAligRequest;
        }
    }
}
