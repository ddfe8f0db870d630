/*
 * Serializes an LtetddRXAlignRequest into a fixed 16-byte big-endian subblock of eight words: id,
 * length, RF band, channel, signal path, expected level, duration and config pattern. A running
 * index i writes each byte in turn, so the order of the assignments is the wire layout.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// This class will convert an LTE TDD RX align request subblock into message bytes.
    /// </summary>
    public class LtetddRXAlignRequestConversion : INta2SubblockConverter
    {
        #region INta2SubblockConverter Members

        /// <summary>
        /// Trace source, rebuilt from the declaring type's namespace on each call.
        /// </summary>
        MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // The direct cast throws InvalidCastException when it is given another subblock type.
            LtetddRXAlignRequest lteTddAlignRXRequestSubblock = (LtetddRXAlignRequest)subblock;

            // Eight two-byte words give 16 bytes, already a multiple of four, so no padding is
            // appended; the same value is written as the length field.
            UInt16 subblock_offset = 16;

            // create a byte array with the same amount of space as this sub block.
            byte[] return_bytes = new byte[subblock_offset];

            // then copy the subblock id bytes to the first two elements.
            int i = 0;
            return_bytes[i++] = (HelperFunctions.MsOfWord((ushort)Lte_TDD_ISI_Constants.CMU200_TDDCH_RXALIGN_REQ));
            return_bytes[i++] = (HelperFunctions.LsOfWord((ushort)Lte_TDD_ISI_Constants.CMU200_TDDCH_RXALIGN_REQ));

            // subblock length
            return_bytes[i++] = (HelperFunctions.MsOfWord(subblock_offset));
            return_bytes[i++] = (HelperFunctions.LsOfWord(subblock_offset));

            // RF Band
            return_bytes[i++] = (HelperFunctions.MsOfWord((UInt16)lteTddAlignRXRequestSubblock.RFBand));
            return_bytes[i++] = (HelperFunctions.LsOfWord((UInt16)lteTddAlignRXRequestSubblock.RFBand));

            // LTE Channel
            UInt16 lteChannel = Convert.ToUInt16(lteTddAlignRXRequestSubblock.Channel);
            return_bytes[i++] = (HelperFunctions.MsOfWord(lteChannel));
            return_bytes[i++] = (HelperFunctions.LsOfWord(lteChannel));

            // Signal path
            return_bytes[i++] = (HelperFunctions.MsOfWord((UInt16)lteTddAlignRXRequestSubblock.RFSignalPath));
            return_bytes[i++] = (HelperFunctions.LsOfWord((UInt16)lteTddAlignRXRequestSubblock.RFSignalPath));

            // expected level Power
            return_bytes[i++] = (HelperFunctions.MsOfWord(lteTddAlignRXRequestSubblock.ExpectedLevel));
            return_bytes[i++] = (HelperFunctions.LsOfWord(lteTddAlignRXRequestSubblock.ExpectedLevel));

            // Duration
            return_bytes[i++] = (HelperFunctions.MsOfWord(lteTddAlignRXRequestSubblock.Duration));
            return_bytes[i++] = (HelperFunctions.LsOfWord(lteTddAlignRXRequestSubblock.Duration));

            // Config Pattern
            return_bytes[i++] = (HelperFunctions.MsOfWord(lteTddAlignRXRequestSubblock.ConfigPattern));
            return_bytes[i++] = (HelperFunctions.LsOfWord(lteTddAlignRXRequestSubblock.ConfigPattern));

            return return_bytes;
        }

        #endregion
    }
}
