/*
 * Serializes an LTE FDD RX wait request into a fixed 20-byte array. The words are id, length 20,
 * band, channel, signal path, bandwidth, IQ select, trigger level and timeout at bytes 4–17, each
 * most significant byte first, with a zero pad word at 18–19. Unlike the IQ and RSSI requests it
 * has no duration or expected level, so IQ select sits at bytes 12–13.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtefddRXWaitRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on every call and used only for the entry trace line.
        /// </summary>
        private MarvinTraceSource trace;
        /// <summary>
        /// Interface function for converting NTA2.0 specific subblock to ISI
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // For Tracing
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            ushort packageLength = 20;
            byte[] isiRaw = new byte[packageLength];

            // On a freshly zeroed array, += stores the same value as plain assignment.
            isiRaw[0] += HelperFunctions.MsOfWord((ushort)MessageSubBlock_PS_LTEFDD_CAL_REQ.RX_WAIT_REQ);
            isiRaw[1] += HelperFunctions.LsOfWord((ushort)MessageSubBlock_PS_LTEFDD_CAL_REQ.RX_WAIT_REQ);

            isiRaw[2] += HelperFunctions.MsOfWord(packageLength);
            isiRaw[3] += HelperFunctions.LsOfWord(packageLength);

            var request = (LtefddRXWaitRequest)subblock;
            // A null subblock casts to null and is caught here; a subblock of another type has
            // already thrown InvalidCastException on the cast.
            if (request == null) throw new ArgumentNullException("ltefddRxRssiRequest");

            isiRaw[4] = HelperFunctions.MsOfWord((UInt16)request.RFBand);
            isiRaw[5] = HelperFunctions.LsOfWord((UInt16)request.RFBand);
            // Throws OverflowException for a channel outside 0..65535 instead of wrapping it.
            UInt16 channel = Convert.ToUInt16(request.Channel);
            isiRaw[6] = HelperFunctions.MsOfWord(channel);
            isiRaw[7] = HelperFunctions.LsOfWord(channel);
            isiRaw[8] = HelperFunctions.MsOfWord((UInt16)request.RFSignalPath);
            isiRaw[9] = HelperFunctions.LsOfWord((UInt16)request.RFSignalPath);
            isiRaw[10] = HelperFunctions.MsOfWord((UInt16)request.Bandwidth);
            isiRaw[11] = HelperFunctions.LsOfWord((UInt16)request.Bandwidth);
            isiRaw[12] = HelperFunctions.MsOfWord((UInt16)request.IQSelect);
            isiRaw[13] = HelperFunctions.LsOfWord((UInt16)request.IQSelect);
            // Offsets 14–17 carry trigger level and then timeout; reordering these lines changes
            // the byte layout the receiver decodes.
            isiRaw[14] = HelperFunctions.MsOfWord((UInt16)request.TriggerLevel);
            isiRaw[15] = HelperFunctions.LsOfWord((UInt16)request.TriggerLevel);
            isiRaw[16] = HelperFunctions.MsOfWord((UInt16)request.Timeout);
            isiRaw[17] = HelperFunctions.LsOfWord((UInt16)request.Timeout);

            // These bytes keep the zero from allocation and form the pad word counted in
            // packageLength.
            isiRaw[18] = isiRaw[18];
            isiRaw[19] = isiRaw[19];

            return isiRaw;
        }
    }
}
