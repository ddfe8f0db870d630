/*
 * Serializes an LTE TX align request into a fixed 12-byte ISI subblock. After the 4-byte id and
 * length header come band, channel, duration and config pattern as 16-bit words at offsets 4, 6, 8
 * and 10.
 */
using Nokia.Marvin.Utilities;
using System;
using System.Linq;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteTxAlignRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// A new trace source is assigned here on every call.
        /// </summary>
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // The cast runs before any bytes are built, so a subblock of the wrong type throws
            // InvalidCastException. A null subblock throws NullReferenceException at the first
            // property read.
            LteTXAlignRequest lteTxAlignRequest = (LteTXAlignRequest)subblock;
            // 4 header bytes plus four 2-byte fields make 12, which is also the length written
            // into bytes 2-3.
            ushort length = 12;   // from 4TXLAD_0.docx   LTE TX DBM REQUEST

            byte[] bytes = new byte[length];
            bytes[0] = HelperFunctions.MsOfWord(0x104B);           // set subblock id
            bytes[0 + 1] = HelperFunctions.LsOfWord(0x104B);

            bytes[0 + 2] = HelperFunctions.MsOfWord(length);       // set length of subblock
            bytes[0 + 3] = HelperFunctions.LsOfWord(length);


            // now handle lte subblock
            {
                bytes[0 + 4] = HelperFunctions.MsOfWord((ushort)lteTxAlignRequest.RFBand);
                bytes[0 + 4 + 1] = HelperFunctions.LsOfWord((ushort)lteTxAlignRequest.RFBand);

                // according to LTE  MDM9x00 app notes, the channel number should never be negative
                ushort channel = Convert.ToUInt16(lteTxAlignRequest.Channel);
                // A negative Channel makes Convert.ToUInt16 throw OverflowException before these
                // bytes are set.
                bytes[0 + 6] = HelperFunctions.MsOfWord(channel);
                bytes[0 + 6 + 1] = HelperFunctions.LsOfWord(channel);

                bytes[0 + 8] = HelperFunctions.MsOfWord(lteTxAlignRequest.Duration);
                bytes[0 + 8 + 1] = HelperFunctions.LsOfWord(lteTxAlignRequest.Duration);

                bytes[0 + 10] = HelperFunctions.MsOfWord(lteTxAlignRequest.ConfigPattern);
                bytes[0 + 10 + 1] = HelperFunctions.LsOfWord(lteTxAlignRequest.ConfigPattern);
            }

            return bytes;
        }
    }
}
