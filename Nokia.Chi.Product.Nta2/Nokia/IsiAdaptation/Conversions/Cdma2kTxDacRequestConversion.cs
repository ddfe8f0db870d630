/*
 * Serializes a TX DAC request subblock into an array of variable length. A 20-byte head holds the
 * header, six 16-bit settings and two zero bytes. Every TxControlData word follows in array order,
 * and the total is padded to a multiple of 4. Besides DataSize, the head carries a derived count,
 * TxControlData.Length divided by DataSize.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Conversion for Cdma2k TX DAC request subblock
    /// </summary>
    public class Cdma2kTxDacRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;

        /// <summary>
        /// ToIsiMessage
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            Cdma2kTXDacRequest cdma2kTXDacRequest = (Cdma2kTXDacRequest)subblock;

            // Each control word takes 2 bytes. The result is cast to ushort, so after padding
            // TxControlData can hold at most 32756 words (20 + 2 × 32756 = 65532).
            ushort size = (ushort)(20 + (cdma2kTXDacRequest.TxControlData.Length * 2));
            // Because 20 + 2n is always even, size % 4 is either 0 or 2, so adding 2 always
            // reaches the next multiple of 4. For example, 3 words give 26, padded to 28, while 4
            // words give 28 and need no padding.
            bool odd = ((size % 4) == 0) ? false : true;
            if (odd)
            {
                size += 2;
            }

            byte[] bytes = new byte[size];
            //SB header
            bytes[0] = HelperFunctions.MsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kTXDac);
            bytes[1] = HelperFunctions.LsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kTXDac);
            // The padded size is the one written into the header, so the declared length matches
            // the array length.
            bytes[2] = HelperFunctions.MsOfWord(size);
            bytes[3] = HelperFunctions.LsOfWord(size);
            //content
            bytes[4] = HelperFunctions.MsOfWord((ushort)cdma2kTXDacRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)cdma2kTXDacRequest.RFBand);
            ushort channel = Convert.ToUInt16(cdma2kTXDacRequest.Channel);
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);
            bytes[8] = HelperFunctions.MsOfWord(cdma2kTXDacRequest.SpreadingFactor);
            bytes[9] = HelperFunctions.LsOfWord(cdma2kTXDacRequest.SpreadingFactor);
            bytes[10] = HelperFunctions.MsOfWord((ushort)cdma2kTXDacRequest.RadioConfig);
            bytes[11] = HelperFunctions.LsOfWord((ushort)cdma2kTXDacRequest.RadioConfig);
            bytes[12] = HelperFunctions.MsOfWord(cdma2kTXDacRequest.StepDuration);
            bytes[13] = HelperFunctions.LsOfWord(cdma2kTXDacRequest.StepDuration);
            bytes[14] = HelperFunctions.MsOfWord(cdma2kTXDacRequest.DataSize);
            bytes[15] = HelperFunctions.LsOfWord(cdma2kTXDacRequest.DataSize);
            // Integer division drops any remainder, and a zero DataSize throws
            // DivideByZeroException. For example, 7 words with DataSize 2 give a quantity of 3.
            ushort dataQuantity = (ushort)(cdma2kTXDacRequest.TxControlData.Length / cdma2kTXDacRequest.DataSize);
            bytes[16] = HelperFunctions.MsOfWord(dataQuantity);
            bytes[17] = HelperFunctions.LsOfWord(dataQuantity);
            bytes[18] = 0x00;
            bytes[19] = 0x00;

            // Control words are written from offset 20 in their array order, each as a MsOfWord
            // byte then a LsOfWord byte. The loop ends at 20 + 2 × Length.
            int pos = 20;
            foreach (ushort tmp in cdma2kTXDacRequest.TxControlData)
            {
                bytes[pos] = HelperFunctions.MsOfWord(tmp);
                bytes[pos + 1] = HelperFunctions.LsOfWord(tmp);
                pos += 2;
            }
            // When padding was added, the two trailing bytes are already zero from the array
            // allocation.
            if (odd)
            {
                bytes[pos] = 0x00;
                bytes[pos] = 0x00;
            }
            return bytes;
        }
    }
}
