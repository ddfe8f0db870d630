/*
 * Serializes an LTE TX dBm request into a fixed 44-byte ISI subblock. After the 4-byte id and
 * length header come nine 16-bit settings at offsets 4 to 21: band, channel, signal path, subframe
 * activity, bandwidth, resource blocks, start index, cyclic prefix and modulation. Ten
 * per-subframe power words, Sf0Power to Sf9Power, follow at offsets 22 to 41, and a zero word
 * closes the block at 42-43. Each word is written MsOfWord first, then LsOfWord.
 */
using Nokia.Marvin.Utilities;
using System;
using System.Linq;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteTxDbmRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// A fresh trace source is assigned on each call.
        /// </summary>
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            // 4 header bytes + 9 settings × 2 + 10 powers × 2 + 2 zero bytes = 44, also the value
            // placed in bytes 2-3.
            ushort length = 44;   // from 4TXL_0.docx   LTE TX DBM REQUEST

            byte[] bytes = new byte[length];
            bytes[0] += HelperFunctions.MsOfWord(0x1037);           // set subblock id
            bytes[0 + 1] += HelperFunctions.LsOfWord(0x1037);

            bytes[0 + 2] += HelperFunctions.MsOfWord(length);       // set length of subblock
            bytes[0 + 3] += HelperFunctions.LsOfWord(length);

            // now handle lte subblock
            {
                // A subblock of another type throws InvalidCastException here, after the header is
                // built. A null subblock casts to null and is rejected by the following check.
                LteTXDbmRequest lteTxDbmRequest = (LteTXDbmRequest)subblock;
                if(lteTxDbmRequest == null)
                    throw new ArgumentNullException("lteTxDbmRequest");

                // Band, signal path and modulation are cast to ushort before splitting, so each is
                // written as its underlying 16-bit value.
                bytes[0 + 4] = HelperFunctions.MsOfWord((ushort)lteTxDbmRequest.RFBand);
                bytes[0 + 4 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDbmRequest.RFBand);

                // according to LTE  MDM9x00 app notes, the channel number should never be negative
                ushort channel = Convert.ToUInt16(lteTxDbmRequest.Channel);
                // A negative Channel makes Convert.ToUInt16 throw OverflowException on the line
                // above, so these bytes are not written.
                bytes[0 + 6] = HelperFunctions.MsOfWord(channel);
                bytes[0 + 6 + 1] = HelperFunctions.LsOfWord(channel);

                bytes[0 + 8] = HelperFunctions.MsOfWord((ushort)lteTxDbmRequest.RFSignalPath);
                bytes[0 + 8 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDbmRequest.RFSignalPath);

                bytes[0 + 10] = HelperFunctions.MsOfWord((ushort)lteTxDbmRequest.SFActivityAsInt16);
                bytes[0 + 10 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDbmRequest.SFActivityAsInt16);

                bytes[0 + 12] = HelperFunctions.MsOfWord(lteTxDbmRequest.Bandwidth);
                bytes[0 + 12 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Bandwidth);

                bytes[0 + 14] = HelperFunctions.MsOfWord(lteTxDbmRequest.ResourceBlocks);
                bytes[0 + 14 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.ResourceBlocks);

                bytes[0 + 16] = HelperFunctions.MsOfWord(lteTxDbmRequest.ResourceBlockStartIndex);
                bytes[0 + 16 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.ResourceBlockStartIndex);

                bytes[0 + 18] = HelperFunctions.MsOfWord(lteTxDbmRequest.CyclicPrefix);
                bytes[0 + 18 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.CyclicPrefix);

                bytes[0 + 20] = HelperFunctions.MsOfWord((ushort)lteTxDbmRequest.Modulation);
                bytes[0 + 20 + 1] = HelperFunctions.LsOfWord((ushort)lteTxDbmRequest.Modulation);

                // SF values are already stored in XML as dBm so no need to convert
                bytes[0 + 22] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf0Power);
                bytes[0 + 22 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf0Power);

                // Each power word sits 2 bytes after the previous one, so SfN starts at 22 + 2 × N
                // and Sf9Power lands at 40-41.
                bytes[0 + 24] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf1Power);
                bytes[0 + 24 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf1Power);

                bytes[0 + 26] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf2Power);
                bytes[0 + 26 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf2Power);

                bytes[0 + 28] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf3Power);
                bytes[0 + 28 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf3Power);

                bytes[0 + 30] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf4Power);
                bytes[0 + 30 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf4Power);

                bytes[0 + 32] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf5Power);
                bytes[0 + 32 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf5Power);

                bytes[0 + 34] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf6Power);
                bytes[0 + 34 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf6Power);

                bytes[0 + 36] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf7Power);
                bytes[0 + 36 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf7Power);

                bytes[0 + 38] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf8Power);
                bytes[0 + 38 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf8Power);

                bytes[0 + 40] = HelperFunctions.MsOfWord(lteTxDbmRequest.Sf9Power);
                bytes[0 + 40 + 1] = HelperFunctions.LsOfWord(lteTxDbmRequest.Sf9Power);

                // This zero word fills the slot between the last power word and the end of the 44
                // bytes.
                bytes[0 + 42] = bytes[0 + 43] = 0x0;
            }

            return bytes;
        }
    }
}
