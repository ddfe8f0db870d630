/*
 * Builds the variable-length ISI request subblock 0x10FC from an LtetddTXDacRequest. The length is
 * computed first from DataSize, then the 24-byte settings header is written. AddDacsToMessage then
 * writes ten back-to-back blocks of DataSize words, one per array from SF_0_DAC to SF_9_DAC.
 * DataSize both sizes the buffer and caps or pads each array, so the message shape does not depend
 * on the array lengths.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddTXDacRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            LtetddTXDacRequest ltetddTxdacRequest = (LtetddTXDacRequest)subblock;

            // There are 24 header bytes plus ten subframes of DataSize two-byte words, hence 20
            // bytes per unit of DataSize; DataSize 3 gives 84. The 16-bit length word holds this
            // only while DataSize is at most 3275.
            ushort totalByteLength = (ushort)(24 + 20 * ltetddTxdacRequest.DataSize);

            // This is true when the length is not a multiple of four; two more bytes are then
            // reserved and zeroed after the DAC data. DataSize 1 gives 44, which needs none.
            bool is32BSlignCorrect = !(totalByteLength % 4 == 0);

            if (is32BSlignCorrect)
            {
                totalByteLength += 2;
            }

            byte[] bytes = new byte[totalByteLength];

            // On the zeroed array, += acts as a plain store.
            bytes[0] += HelperFunctions.MsOfWord(0x10FC);
            bytes[1] += HelperFunctions.LsOfWord(0x10FC);
            bytes[2] += HelperFunctions.MsOfWord(totalByteLength);
            bytes[3] += HelperFunctions.LsOfWord(totalByteLength);

            if (ltetddTxdacRequest == null)
            {
                throw new ArgumentNullException("ltetddTXDacRequest");
            }

            // Bytes 4-21 hold band, channel, signal path, activity mask, bandwidth, resource
            // blocks, start index, cyclic prefix and modulation, the same layout as the dBm
            // request.
            bytes[4] = HelperFunctions.MsOfWord((ushort)(int)ltetddTxdacRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)(int)ltetddTxdacRequest.RFBand);

            ushort channel = Convert.ToUInt16(ltetddTxdacRequest.Channel);

            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord((ushort)(int)ltetddTxdacRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)(int)ltetddTxdacRequest.RFSignalPath);

            bytes[10] = HelperFunctions.MsOfWord(ltetddTxdacRequest.RadioFrameActivityAsInt16);
            bytes[11] = HelperFunctions.LsOfWord(ltetddTxdacRequest.RadioFrameActivityAsInt16);

            bytes[12] = HelperFunctions.MsOfWord(ltetddTxdacRequest.Bandwidth);
            bytes[13] = HelperFunctions.LsOfWord(ltetddTxdacRequest.Bandwidth);

            bytes[14] = HelperFunctions.MsOfWord(ltetddTxdacRequest.ResourceBlocks);
            bytes[15] = HelperFunctions.LsOfWord(ltetddTxdacRequest.ResourceBlocks);

            bytes[16] = HelperFunctions.MsOfWord(ltetddTxdacRequest.ResourceBlockStartIndex);
            bytes[17] = HelperFunctions.LsOfWord(ltetddTxdacRequest.ResourceBlockStartIndex);

            bytes[18] = HelperFunctions.MsOfWord(ltetddTxdacRequest.CyclicPrefix);
            bytes[19] = HelperFunctions.LsOfWord(ltetddTxdacRequest.CyclicPrefix);

            bytes[20] = HelperFunctions.MsOfWord((ushort)(int)ltetddTxdacRequest.Modulation);
            bytes[21] = HelperFunctions.LsOfWord((ushort)(int)ltetddTxdacRequest.Modulation);

            short dataSize = (short)ltetddTxdacRequest.DataSize;

            // DataSize is repeated in the header at bytes 22-23 as a signed word.
            bytes[22] = HelperFunctions.MsOfWord(dataSize);
            bytes[23] = HelperFunctions.LsOfWord(dataSize);

            // Subframe n starts at 24 + 2 * DataSize * n. With DataSize 3, SF_1 starts at 30 and
            // SF_9 at 78, and the data ends at 84.
            int offset = 24;

            // AddDacsToMessage gets the offset by value, so the caller advances it after each call
            // by the bytes just written.
            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_0_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_1_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_2_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_3_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_4_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_5_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_6_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_7_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_8_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            AddDacsToMessage(offset, bytes, ltetddTxdacRequest.SF_9_DAC, ltetddTxdacRequest.DataSize);
            offset += ltetddTxdacRequest.DataSize * 2;

            // The offset now points just past the DAC data, where the two padding bytes go.
            if (is32BSlignCorrect)
            {
                bytes[offset] = 0;
                bytes[offset + 1] = 0;
            }

            return bytes;
        }

        /// <summary>
        /// Writes exactly dacSize words from nOffset: array entries while they last, then zeros;
        /// entries beyond dacSize are not written. For dacSize 4 and {7, 9} it writes 7, 9, 0, 0
        /// over eight bytes. A null array throws at tempArray.Length.
        /// </summary>
        private static void AddDacsToMessage(int nOffset, byte[] bytes, ushort[] tempArray, ushort dacSize)
        {
            for (int i = 0; i < dacSize; i++)
            {
                if (i < tempArray.Length)
                {
                    bytes[nOffset] = HelperFunctions.MsOfWord(tempArray[i]);
                    bytes[nOffset + 1] = HelperFunctions.LsOfWord(tempArray[i]);
                }
                else
                {
                    bytes[nOffset] = 0;
                    bytes[nOffset + 1] = 0;
                }

                nOffset += 2;
            }
        }
    }
}
