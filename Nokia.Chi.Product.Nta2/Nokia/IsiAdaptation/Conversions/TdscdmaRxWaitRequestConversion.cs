/*
 * Builds the fixed 16-byte outgoing subblock for a TdScdmaRXWaitRequest. It writes the id 0x1019,
 * the length 16, band, channel and signal path. Then come the trigger level and polling timeout,
 * closed by two zero bytes.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxWaitRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mb = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Calculate subblock length:
            ushort sbLength = 16;
            // No variable part exists, so one constant serves as both the buffer size and the
            // length field.
            byte[] isiMessage = new byte[sbLength];

            // Building the ISI message:
            // Subblock ID + subblock length = 4 bytes :
            isiMessage[0] += HelperFunctions.MsOfWord((ushort)0x1019);
            isiMessage[1] += HelperFunctions.LsOfWord((ushort)0x1019);
            isiMessage[2] += HelperFunctions.MsOfWord(sbLength);
            isiMessage[3] += HelperFunctions.LsOfWord(sbLength);

            // RF & Channel
            var rxReq = (TdScdmaRXWaitRequest)subblock;
            // The cast throws InvalidCastException for a subblock of another type; only a null
            // subblock reaches this check.
            if (rxReq == null)
                throw (new ArgumentNullException("tdScdmaRXWaitRequest"));
            isiMessage[4] = HelperFunctions.MsOfWord((ushort)(int)((TdScdmaSubBlock)rxReq).RFBand);
            isiMessage[5] = HelperFunctions.LsOfWord((ushort)(int)((TdScdmaSubBlock)rxReq).RFBand);
            // Convert.ToUInt16 throws OverflowException when Channel's value does not fit in a
            // ushort.
            ushort channelNum = Convert.ToUInt16(((TdScdmaSubBlock)rxReq).Channel);
            isiMessage[6] = HelperFunctions.MsOfWord(channelNum);
            isiMessage[7] = HelperFunctions.LsOfWord(channelNum);
            isiMessage[8] = HelperFunctions.MsOfWord((ushort)((int)((TdScdmaSubBlock)rxReq).RFSignalPath));
            isiMessage[9] = HelperFunctions.LsOfWord((ushort)((int)((TdScdmaSubBlock)rxReq).RFSignalPath));

            // Adding trigger levels
            isiMessage[10] = HelperFunctions.MsOfWord(rxReq.TriggerLevel);
            // TriggerLevel is passed to the helpers without a cast, unlike the enum fields above.
            isiMessage[11] = HelperFunctions.LsOfWord(rxReq.TriggerLevel);

            // Polling timeout
            isiMessage[12] = HelperFunctions.MsOfWord(((TdScdmaRXWaitRequest)rxReq).Timeout);
            // Timeout occupies bytes 12 and 13, directly after the trigger level.
            isiMessage[13] = HelperFunctions.LsOfWord(((TdScdmaRXWaitRequest)rxReq).Timeout);

            // Reserved
            isiMessage[14] = 0;
            // Bytes 14 and 15 finish the 16-byte layout as zero.
            isiMessage[15] = 0;

            return isiMessage;
        }
    }
}
