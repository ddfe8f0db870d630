/*
 * Builds a variable-length parameter block for a WCDMA TX DAC request from a WcdmaTXDacRequest
 * subblock. A 16-byte header holds ID 0x1015, the block length, band, channel, spreading factor,
 * step duration, data size and step count. The TxControlData words follow from byte 16, two bytes
 * each, and the block is padded to a multiple of four bytes. The length field counts the header
 * and any padding.
 */
using System;
using System.Linq;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts WcdmaTxDacRequest to Isi messages.
    /// </summary>
    public class WcdmaTxDacRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on every ToIsiMessage call, so it holds only the latest call's trace source.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts the WcdmaTxDacRequest to IsiMessage
        /// </summary>
        /// <param name="subblock">WcdmaTxDacRequest to be converted.</param>
        /// <returns>Isi message parsed from WcdmaTxDacRequest.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            //The request contains 16-bytes before the DAC values and in 2 byte steps
            WcdmaTXDacRequest wcdmaDacRequest = (WcdmaTXDacRequest)subblock;
            // Two bytes are reserved per data word, DataSize words for each of NumberOfSteps
            // steps. For example, DataSize 3 and 1 step gives 16 + 6 = 22. In the default
            // unchecked context, a total above 65535 wraps when cast to UInt16.
            UInt16 paramLength = (UInt16)(16 + (2 * wcdmaDacRequest.DataSize * wcdmaDacRequest.NumberOfSteps));

            //Align to 4-byte steps
            bool alignToLastStep = (paramLength % 4 == 0) ? false : true;
            // The length is always even, so its remainder mod 4 is 0 or 2 and adding 2 is enough:
            // 22 becomes 24.
            if (alignToLastStep)
            {
                paramLength += 2;
            }

            byte[] values = new byte[paramLength];

            values[0] = HelperFunctions.MsOfWord((UInt16)0x1015); //paramID
            values[1] = HelperFunctions.LsOfWord((UInt16)0x1015);

            values[2] = HelperFunctions.MsOfWord(paramLength); //length
            values[3] = HelperFunctions.LsOfWord(paramLength);

            //RF Band
            values[4] = HelperFunctions.MsOfWord((UInt16)wcdmaDacRequest.RFBand);
            values[5] = HelperFunctions.LsOfWord((UInt16)wcdmaDacRequest.RFBand);

            //Channel
            UInt16 channel = Convert.ToUInt16(wcdmaDacRequest.Channel);
            values[6] = HelperFunctions.MsOfWord(channel);
            values[7] = HelperFunctions.LsOfWord(channel);

            //Spreading Factor
            values[8] = HelperFunctions.MsOfWord(wcdmaDacRequest.SpreadingFactor);
            values[9] = HelperFunctions.LsOfWord(wcdmaDacRequest.SpreadingFactor);

            //Step duration
            values[10] = HelperFunctions.MsOfWord(wcdmaDacRequest.StepDuration);
            values[11] = HelperFunctions.LsOfWord(wcdmaDacRequest.StepDuration);

            //Data size
            values[12] = HelperFunctions.MsOfWord(wcdmaDacRequest.DataSize);
            values[13] = HelperFunctions.LsOfWord(wcdmaDacRequest.DataSize);

            //Number of steps
            values[14] = HelperFunctions.MsOfWord(wcdmaDacRequest.NumberOfSteps);
            values[15] = HelperFunctions.LsOfWord(wcdmaDacRequest.NumberOfSteps);

            //Data
            int index = 16;
            // Writes every word of TxControlData in order. More words than DataSize times
            // NumberOfSteps overrun the array with IndexOutOfRangeException; fewer leave the
            // remaining bytes zero.
            foreach (UInt16 data in (wcdmaDacRequest).TxControlData)
            {
                values[index] = HelperFunctions.MsOfWord(data);
                values[index + 1] = HelperFunctions.LsOfWord(data);
                index = index + 2;
            }

            //Zero align if required
            if (alignToLastStep)
            {
                values[index] = 0;
                values[index] = 0;
            }

            return values;
        }
    }
}
