/*
 * Serialises an ADC raw-measure request subblock into a byte array. The array holds a twelve-byte
 * header (fixed id, length, charge mode, time, two reserved bytes, channel count) followed by four
 * bytes per channel reading. Every non-reserved word is written as its MsOfWord byte and then its
 * LsOfWord byte.
 */
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class EmAdcRawMeasureRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced on every call to ToIsiMessage and not read anywhere else.
        /// </summary>
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Throws InvalidCastException if any other SubBlock kind is passed.
            EmAdcRawMeasureRequest requestMessage = (EmAdcRawMeasureRequest)subblock;

            /* (12 bytes + (Num each 4 bytes = total 4*numOfReadings ) */
            uint msgLength = 12 + (4 * (uint)requestMessage.NumOfAdcChannels);

            // The size comes from NumOfAdcChannels, not from the list: with 2 channels, msgLength
            // is 12 + 4*2 = 20. AdcChannelReadings must not hold more entries than that count, or
            // the loop writes past the end and throws IndexOutOfRangeException.
            byte[] isiMessage = new byte[msgLength];

            int offset = 0;

            isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)0x1403);
            isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)0x1403);

            // Only the low 16 bits of msgLength fit in this field.
            isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)msgLength);
            isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)msgLength);


            isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)requestMessage.ChargeMode);
            isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)requestMessage.ChargeMode);

            isiMessage[offset++] = HelperFunctions.MsOfWord(requestMessage.Time);
            isiMessage[offset++] = HelperFunctions.LsOfWord(requestMessage.Time);

            // reserved
            isiMessage[offset++] = 0;
            // Second reserved byte. The array already starts zeroed, but offset must still advance
            // so that the channel count lands at bytes 10 and 11.
            isiMessage[offset++] = 0;

            isiMessage[offset++] = HelperFunctions.MsOfWord(requestMessage.NumOfAdcChannels);
            isiMessage[offset++] = HelperFunctions.LsOfWord(requestMessage.NumOfAdcChannels);

            // ADC Readings
            foreach (var msg in requestMessage.AdcChannelReadings)
            {
                //ADC Logical Channel
                isiMessage[offset++] = HelperFunctions.MsOfWord((short)(byte)(msg.ADCLogicalChannel));
                // The byte cast keeps only the low eight bits, so a value above 255 is sent modulo
                // 256. The same applies to NumOfAverages below.
                isiMessage[offset++] = HelperFunctions.LsOfWord((short)(byte)(msg.ADCLogicalChannel));

                //Num of Averages
                isiMessage[offset++] = HelperFunctions.MsOfWord((short)(byte)(msg.NumOfAverages));
                isiMessage[offset++] = HelperFunctions.LsOfWord((short)(byte)(msg.NumOfAverages));
            }

            return isiMessage;
        }
    }
}
