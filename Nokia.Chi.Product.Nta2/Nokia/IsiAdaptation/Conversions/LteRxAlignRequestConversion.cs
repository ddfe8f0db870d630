/*
 * Serializes an LTE RX align request subblock into a fixed 16-byte ISI block. A 4-byte header with
 * the subblock id and total length comes first, then six 16-bit fields: band, channel, signal
 * path, expected level, duration and config pattern. Each field sits at a fixed offset and is
 * written as two bytes, MsOfWord first and LsOfWord second.
 */
using Nokia.Marvin.Utilities;
using System;
using System.Linq;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteRxAlingRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// A new trace source replaces this on every ToIsiMessage call, so it only holds the source
        /// of the latest call.
        /// </summary>
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            // This counts the whole block, header included: 4 header bytes plus six 2-byte fields
            // make 16, the value written into bytes 2-3.
            ushort length = 16;   // from 4RXLRD_0.docx   LTE RX DBM REQUEST

            byte[] bytes = new byte[length];
            bytes[0] += HelperFunctions.MsOfWord(0x1049);           // set subblock id
            bytes[0 + 1] += HelperFunctions.LsOfWord(0x1049);

            bytes[0 + 2] += HelperFunctions.MsOfWord(length);       // set length of subblock
            bytes[0 + 3] += HelperFunctions.LsOfWord(length);

            // now handle lte subblock
            {
                // A subblock of another type throws InvalidCastException here. A null subblock
                // stays null through the cast and is rejected by the check below.
                LteRXAlignRequest lteRxAlignRequest = (LteRXAlignRequest)subblock;
                if (lteRxAlignRequest == null)
                    throw new ArgumentNullException("lteRxAlignRequest");

                LteBand lteBand = lteRxAlignRequest.RFBand;
                bytes[0 + 4] = HelperFunctions.MsOfWord((ushort)lteBand);
                bytes[0 + 4 + 1] = HelperFunctions.LsOfWord((ushort)lteBand);

                // according to LTE  MDM9x00 app notes, the channel number should never be negative
                ushort channel = Convert.ToUInt16(lteRxAlignRequest.Channel);
                // A negative Channel makes Convert.ToUInt16 throw OverflowException on the line
                // above, so no value is written for it.
                bytes[0 + 6] = HelperFunctions.MsOfWord(channel);
                bytes[0 + 6 + 1] = HelperFunctions.LsOfWord(channel);

                bytes[0 + 8] = HelperFunctions.MsOfWord((ushort)lteRxAlignRequest.RFSignalPath);
                bytes[0 + 8 + 1] = HelperFunctions.LsOfWord((ushort)lteRxAlignRequest.RFSignalPath);

                bytes[0 + 10] = HelperFunctions.MsOfWord(lteRxAlignRequest.ExpectedLevel);
                bytes[0 + 10 + 1] = HelperFunctions.LsOfWord(lteRxAlignRequest.ExpectedLevel);

                bytes[0 + 12] = HelperFunctions.MsOfWord(lteRxAlignRequest.Duration);
                bytes[0 + 12 + 1] = HelperFunctions.LsOfWord(lteRxAlignRequest.Duration);

                bytes[0 + 14] = HelperFunctions.MsOfWord(lteRxAlignRequest.ConfigPattern);
                bytes[0 + 14 + 1] = HelperFunctions.LsOfWord(lteRxAlignRequest.ConfigPattern);
            }

            return bytes;
        }
    }
}
