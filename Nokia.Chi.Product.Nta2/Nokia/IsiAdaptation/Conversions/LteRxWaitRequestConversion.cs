using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Builds the 20-byte RX wait request subblock with id 0x1083. Its layout differs from the RSSI
    /// and IQ requests: IQ select sits at offsets 12 and 13, where those requests carry subframe
    /// activity. Trigger level and timeout follow.
    /// </summary>
    public class LteRxWaitRequestConversion : INta2SubblockConverter
    {
        // Trace source to record the logged events.
        private MarvinTraceSource trace;

        /// <summary>
        /// Function parses an input NTA subblock object to ISI subblock.
        /// </summary>
        /// <param name="subblock">
        /// NTA subblock to be parsed to ISI subblock.
        /// </param>
        /// <returns>
        /// An ISI subblock in a form of an array containing the bytes.
        /// </returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // Trace source to the current class.
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);

            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Length of the LTE Rx Wait request is 20
            ushort length = 20;
            byte[] isiSubBlockBytes = new byte[length];

            // Writing with += is the same as assignment because the new array is zeroed.
            isiSubBlockBytes[0] += HelperFunctions.MsOfWord(0x1083);
            isiSubBlockBytes[1] += HelperFunctions.LsOfWord(0x1083);
            isiSubBlockBytes[2] += HelperFunctions.MsOfWord(length);
            isiSubBlockBytes[3] += HelperFunctions.LsOfWord(length);

            // A null subblock survives the cast and is thrown on below. A subblock of another type
            // throws InvalidCastException.
            LteRXWaitRequest request = (LteRXWaitRequest)subblock;
            if (request == null)
            {
                throw new ArgumentNullException("lteRxRssiRequest");
            }

            isiSubBlockBytes[4] = HelperFunctions.MsOfWord((ushort)request.RFBand);
            isiSubBlockBytes[5] = HelperFunctions.LsOfWord((ushort)request.RFBand);

            // Channels outside 0 to 65535 throw OverflowException, while the other fields are cast
            // and wrap.
            ushort ch = Convert.ToUInt16(request.Channel);
            isiSubBlockBytes[6] = HelperFunctions.MsOfWord(ch);
            isiSubBlockBytes[7] = HelperFunctions.LsOfWord(ch);

            isiSubBlockBytes[8] = HelperFunctions.MsOfWord((ushort)request.RFSignalPath);
            isiSubBlockBytes[9] = HelperFunctions.LsOfWord((ushort)request.RFSignalPath);
            isiSubBlockBytes[10] = HelperFunctions.MsOfWord((ushort)request.Bandwidth);
            isiSubBlockBytes[11] = HelperFunctions.LsOfWord((ushort)request.Bandwidth);
            isiSubBlockBytes[12] = HelperFunctions.MsOfWord((ushort)request.IQSelect);
            isiSubBlockBytes[13] = HelperFunctions.LsOfWord((ushort)request.IQSelect);

            isiSubBlockBytes[14] = HelperFunctions.MsOfWord((ushort)request.TriggerLevel);
            isiSubBlockBytes[15] = HelperFunctions.LsOfWord((ushort)request.TriggerLevel);
            isiSubBlockBytes[16] = HelperFunctions.MsOfWord((ushort)request.Timeout);
            isiSubBlockBytes[17] = HelperFunctions.LsOfWord((ushort)request.Timeout);
            // Bytes 18 and 19 remain zero, completing the 20 bytes the header declares.
            isiSubBlockBytes[18] = 0;
            isiSubBlockBytes[19] = 0;

            return isiSubBlockBytes;
        }
    }
}
