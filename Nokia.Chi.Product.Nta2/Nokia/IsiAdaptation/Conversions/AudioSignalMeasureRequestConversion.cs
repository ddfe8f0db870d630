using System;
using Nokia.NtaBlockLibrary;
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Audio signal measure request convert to ISI message.
    /// </summary>
    public class AudioSignalMeasureRequestConversion : global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.INta2SubblockConverter
    {
        private global::Nokia.Marvin.Utilities.MarvinTraceSource trace;

        /// <summary>
        /// Performs data conversion from <see cref="Nokia.NtaBlockLibrary.SubBlock">SubBlock</see>
        /// to <see cref="Nokia.Chi.Product.Nta2.Nokia.Nta2.ISIAdaptor.ISIMessage">ISIMessage</see>.
        /// </summary>
        /// <param name="subblock">User application message.</param>
        /// <returns>ISI Message.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new global::Nokia.Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // The cast throws InvalidCastException for any other subblock type. The audio table
            // registers this converter only for SubBlockType.AudioSignalMeasureRequest.
            AudioSignalMeasureRequest STb = (AudioSignalMeasureRequest)subblock;

            //piece vector lenght calculation to know what is byte array lenght
            uint lengthCounter = (uint)(12 + 2 * STb.NumberOfFrequencies);
            // 12 header bytes plus 2 per frequency is always even, so modulus is 0 or 2, and
            // adding it gives a multiple of 4. For example, 3 frequencies give 18, modulus 2, and
            // a 20-byte subblock.
            uint modulus = lengthCounter % 4;
            lengthCounter += modulus;
            byte[] byte_arr = new byte[lengthCounter];
            int counter = 0;

            //0-1    NTA_AUDIO_SIGNAL_MEASURE_REQ    uint16 SubBlockHeader.MessageID, padding[3] SubBlockHeader.Filler1 SubBlockHeader.SubBlockType
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)5637);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)5637);
            //2-3    20(can vary!)    uint16 SubBlockHeader.Length
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)lengthCounter);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)lengthCounter);
            //4-5    3    uint16 SignalMeasureReq.InputConf  NTA_AUDIO_MULTI_USE_MIC
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)STb.InputChannel);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)STb.InputChannel);
            //6-7    10    uint16 SignalMeasureReq.MeasurementTime
            byte_arr[counter++] = HelperFunctions.MsOfWord(STb.Time);
            byte_arr[counter++] = HelperFunctions.LsOfWord(STb.Time);
            //8-9    0    uint16 pad
            byte_arr[counter++] = 0x00;
            byte_arr[counter++] = 0x00;

            //10-11  1    uint16 SignalMeasureReq.NumberOfFrequencies
            byte_arr[counter++] = HelperFunctions.MsOfWord(STb.NumberOfFrequencies);
            byte_arr[counter++] = HelperFunctions.LsOfWord(STb.NumberOfFrequencies);

            // Frequencies must hold exactly NumberOfFrequencies items, because the array was sized
            // from that count. Extra items run past the end and throw IndexOutOfRangeException.
            foreach (UInt16 freq in STb.Frequencies)
            {
                //12-13  213    uint16 SignalMeasureReq.FrequencyList[0]
                byte_arr[counter++] = HelperFunctions.MsOfWord(freq);
                byte_arr[counter++] = HelperFunctions.LsOfWord(freq);
            }
            //fill rest of the bytes with 0x00
            for (int i = 1; i < modulus; i++)
            {
                byte_arr[counter++] = 0x00;
                byte_arr[counter++] = 0x00;
            }
            return byte_arr;
            
        }
    }
}
