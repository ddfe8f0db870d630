/*
 * Builds the fixed 20-byte ISI request subblock 0x10F2 from an LtetddRXWaitRequest. After the id
 * and length header come band, channel, signal path, bandwidth, IQ select, trigger level, trigger
 * mode and timeout, each as a two-byte word, with no spare bytes.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddRXWaitRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // The 4 header bytes plus eight words fill exactly 20 bytes, so the timeout ends the
            // buffer.
            ushort totalByteLength = 20;
            byte[] bytes = new byte[totalByteLength];

            // On the freshly zeroed array, += has the same effect as a plain store.
            bytes[0] += HelperFunctions.MsOfWord(0x10F2);
            bytes[1] += HelperFunctions.LsOfWord(0x10F2);
            bytes[2] += HelperFunctions.MsOfWord(totalByteLength);
            bytes[3] += HelperFunctions.LsOfWord(totalByteLength);

            // Another subblock type throws InvalidCastException here; a null subblock reaches the
            // null check.
            LtetddRXWaitRequest ltetddRxWaitRequest = (LtetddRXWaitRequest)subblock;

            if (ltetddRxWaitRequest == null)
            {
                throw new ArgumentNullException("ltetddRxWaitRequest");
            }

            bytes[4] = HelperFunctions.MsOfWord((ushort)ltetddRxWaitRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)ltetddRxWaitRequest.RFBand);

            // Throws OverflowException if the channel is outside the 16-bit unsigned range.
            ushort channel = Convert.ToUInt16(ltetddRxWaitRequest.Channel);

            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord((ushort)(int)ltetddRxWaitRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)(int)ltetddRxWaitRequest.RFSignalPath);

            bytes[10] = HelperFunctions.MsOfWord(ltetddRxWaitRequest.Bandwidth);
            bytes[11] = HelperFunctions.LsOfWord(ltetddRxWaitRequest.Bandwidth);

            // There is no activity mask in this request, so IQ select sits at bytes 12-13.
            bytes[12] = HelperFunctions.MsOfWord((ushort)(int)ltetddRxWaitRequest.IQSelect);
            bytes[13] = HelperFunctions.LsOfWord((ushort)(int)ltetddRxWaitRequest.IQSelect);

            bytes[14] = HelperFunctions.MsOfWord(ltetddRxWaitRequest.TriggerLevel);
            bytes[15] = HelperFunctions.LsOfWord(ltetddRxWaitRequest.TriggerLevel);

            bytes[16] = HelperFunctions.MsOfWord((ushort)(int)ltetddRxWaitRequest.TriggerMode);
            bytes[17] = HelperFunctions.LsOfWord((ushort)(int)ltetddRxWaitRequest.TriggerMode);

            // The timeout takes the last two bytes, which the RSSI request leaves as spare.
            bytes[18] += HelperFunctions.MsOfWord(ltetddRxWaitRequest.Timeout);
            bytes[19] += HelperFunctions.LsOfWord(ltetddRxWaitRequest.Timeout);

            return bytes;
        }
    }
}
