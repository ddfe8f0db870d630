/*
 * Serializes an LTE TX DAC request into an ISI subblock with a 24-byte fixed part followed by ten
 * DAC tables, SF_0_DAC to SF_9_DAC. Each table is DataSize 16-bit words long. AddDacsToMessage
 * writes one table at an offset the caller gives. ToIsiMessage advances that offset by DataSize ×
 * 2 between calls, so the tables lie back to back from byte 24. A two-byte zero tail is added only
 * when the computed length is not a multiple of 4.
 */
using Nokia.Marvin.Utilities;
using System;
using System.Linq;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteTxDacRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Overwritten with a new trace source on each ToIsiMessage call.
        /// </summary>
        private MarvinTraceSource trace = null;

        /// <summary>
        /// Writes exactly dacSize words from nOffset. Array entries beyond dacSize are ignored, and
        /// a shorter array is padded with zero words. For example, dacSize 4 with a 2-element array
        /// writes two values and then two zeros. nOffset is a by-value copy, so the caller must
        /// advance its own offset.
        /// </summary>
        private static void AddDacsToMessage(int nOffset, Byte[] bytes, ushort[] tempArray, ushort dacSize)
        {
            for (int i = 0; i < dacSize; i++)
            {
                if (i < tempArray.Length)
                {
                    bytes[nOffset] = HelperFunctions.MsOfWord(tempArray[i]);
                    bytes[nOffset+1] = HelperFunctions.LsOfWord(tempArray[i]);
                }
                else
                {
                    bytes[nOffset] = 0;
                    bytes[nOffset + 1] = 0;
                }
                nOffset += 2;
            }
        }// AddDacsToMessage ends
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            LteTXDacRequest lteTxDacRequest = (LteTXDacRequest) subblock;
            // Each of the ten tables takes DataSize × 2 bytes, which gives 20 × DataSize after the
            // 24 fixed bytes. DataSize 3 gives 24 + 60 = 84.
            ushort length = (ushort)(24 + (20 * lteTxDacRequest.DataSize));    // from 4TXL_0.docx   LTE TX DBM REQUEST

            // Both 24 and 20 × DataSize are multiples of 4. So 84 % 4 == 0, and no padding word is
            // added for DataSize 3.
            bool lastWordIsFilled = !(length % 4 == 0);
            if (lastWordIsFilled)
            {
                length += 2;
            }

            byte[] bytes = new byte[length];
            bytes[0] += HelperFunctions.MsOfWord(0x1039);           // set subblock id
            bytes[0 + 1] += HelperFunctions.LsOfWord(0x1039);

            bytes[0 + 2] = HelperFunctions.MsOfWord(length);       // set length of subblock
            bytes[0 + 3] = HelperFunctions.LsOfWord(length);

            // now handle lte subblock
            {
                // lteTxDacRequest is already set
                if (lteTxDacRequest == null)
                    throw new ArgumentNullException("lteTxDacRequest");

                bytes[0 + 4] = HelperFunctions.MsOfWord((ushort)lteTxDacRequest.RFBand);
                bytes[0 + 4 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDacRequest.RFBand);

                // according to LTE  MDM9x00 app notes, the channel number should never be negative
                ushort channel = Convert.ToUInt16(lteTxDacRequest.Channel);
                bytes[0 + 6] = HelperFunctions.MsOfWord(channel);
                bytes[0 + 6 + 1] = HelperFunctions.LsOfWord(channel);

                bytes[0 + 8] = HelperFunctions.MsOfWord((ushort)lteTxDacRequest.RFSignalPath);
                bytes[0 + 8 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDacRequest.RFSignalPath);

                // The cast to ushort keeps the 16-bit pattern of SFActivityAsInt16, so -1 is
                // written as 0xFFFF.
                bytes[0 + 10] = HelperFunctions.MsOfWord((ushort)lteTxDacRequest.SFActivityAsInt16);
                bytes[0 + 10 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDacRequest.SFActivityAsInt16);

                bytes[0 + 12] = HelperFunctions.MsOfWord(lteTxDacRequest.Bandwidth);
                bytes[0 + 12 + 1] = HelperFunctions.LsOfWord(lteTxDacRequest.Bandwidth);

                bytes[0 + 14] = HelperFunctions.MsOfWord(lteTxDacRequest.ResourceBlocks);
                bytes[0 + 14 + 1] = HelperFunctions.LsOfWord(lteTxDacRequest.ResourceBlocks);

                bytes[0 + 16] = HelperFunctions.MsOfWord(lteTxDacRequest.ResourceBlockStartIndex);
                bytes[0 + 16 + 1] = HelperFunctions.LsOfWord(lteTxDacRequest.ResourceBlockStartIndex);

                bytes[0 + 18] = HelperFunctions.MsOfWord(lteTxDacRequest.CyclicPrefix);
                bytes[0 + 18 + 1] = HelperFunctions.LsOfWord(lteTxDacRequest.CyclicPrefix);

                bytes[0 + 20] = HelperFunctions.MsOfWord((ushort)lteTxDacRequest.Modulation);
                bytes[0 + 20 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDacRequest.Modulation);

                // data size
                bytes[0 + 22] = HelperFunctions.MsOfWord(lteTxDacRequest.DataSize);
                bytes[0 + 22 + 1] = HelperFunctions.LsOfWord(lteTxDacRequest.DataSize);

                int nextOffset = 24;
                // The first table starts right after the DataSize word, at byte 24. With DataSize
                // 3 the ten tables start at 24, 30, 36 … 78 and end at 84.
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_0_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_1_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_2_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_3_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_4_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_5_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_6_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_7_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_8_DAC, lteTxDacRequest.DataSize);

                nextOffset += lteTxDacRequest.DataSize * 2;
                AddDacsToMessage(nextOffset, bytes, lteTxDacRequest.SF_9_DAC, lteTxDacRequest.DataSize);

                // After this step nextOffset equals 24 + 20 × DataSize, which is where the padding
                // word goes when one was added.
                nextOffset += lteTxDacRequest.DataSize * 2;

                // fill the last word if needed
                if (lastWordIsFilled)
                {
                    bytes[nextOffset] = bytes[nextOffset + 1] = 0x0;
                }
            }

            return bytes;
        }
    }


}
