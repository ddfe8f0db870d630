/*
 * Turns a Cdma2kRXWaitV2Request subblock into a fixed 16-byte message made of eight 16-bit words,
 * each written as its MsOfWord byte followed by its LsOfWord byte. Word 0 is the id 0x1068 and
 * word 1 is the total length. The remaining words hold the band, channel, signal path, trigger
 * level, trigger mode and timeout, in that order.
 */
using System;
using System.Reflection;

using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kRXWaitV2RequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Each call replaces this with a new trace source, so it holds the source made by the
        /// latest call.
        /// </summary>
        private MarvinTraceSource trace;

        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // A SubBlock of any other type throws InvalidCastException here, before any bytes are
            // written.
            Cdma2kRXWaitV2Request request = (Cdma2kRXWaitV2Request) subblock;

            // The length counts every byte of the message: 8 words times 2 bytes gives 16, the id
            // and length words included.
            ushort length = 16;  // 16 bytes for header & subblock header & subblockdata
            byte[] bytes = new byte[length];
            bytes[0] = HelperFunctions.MsOfWord(0x1068); // TSI_RX_WAIT_V2_REQ 0x1068
            bytes[1] = HelperFunctions.LsOfWord(0x1068); // TSI_RX_WAIT_V2_REQ 0x1068

            // The array starts zeroed, so += here works the same as assignment.
            bytes[2] += HelperFunctions.MsOfWord(length);
            bytes[3] += HelperFunctions.LsOfWord(length);

            bytes[4] = HelperFunctions.MsOfWord((ushort) request.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort) request.RFBand);

            // A channel that cannot convert to 0..65535 makes Convert.ToUInt16 throw, which aborts
            // the message.
            ushort channel = Convert.ToUInt16(request.Channel);
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord((ushort) request.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort) request.RFSignalPath);

            bytes[10] = HelperFunctions.MsOfWord(request.TriggerLevel);
            bytes[11] = HelperFunctions.LsOfWord(request.TriggerLevel);

            bytes[12] = HelperFunctions.MsOfWord((ushort) request.TriggerMode);
            bytes[13] = HelperFunctions.LsOfWord((ushort) request.TriggerMode);

            bytes[14] = HelperFunctions.MsOfWord(request.Timeout);
            bytes[15] = HelperFunctions.LsOfWord(request.Timeout);

            return bytes;
        }

        #endregion
    }
}
