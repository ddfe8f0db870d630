/*
 * Serializes an audio signal generate request into a byte array. The array starts with a 12-byte
 * header holding the 0x1603 id, the total length, the output channel, the gain, the time and the
 * point count, and 8 bytes follow for each audio point. The array is sized up front from
 * NumberOfAudioPoints and filled through one running counter, so the length written into the
 * header is the same value that sized the array.
 */
using Nokia.NtaBlockLibrary;
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Audio signal generate request convert to ISI message.
    /// </summary>
    public class AudioSignalGenerateRequestConversion : global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.INta2SubblockConverter
    {
        /// <summary>
        /// Holds only the trace source created by the latest ToIsiMessage call, because each call
        /// replaces it before logging.
        /// </summary>
        private global::Nokia.Marvin.Utilities.MarvinTraceSource trace;

        /// <summary>
        /// Performs data conversion from <see cref="Nokia.NtaBlockLibrary.SubBlock">SubBlock</see>
        /// to <see cref="Nokia.Chi.Product.Nta2.Nokia.Nta2.ISIAdaptor.ISIMessage">ISIMessage</see>.
        /// </summary>
        /// <param name="subblock">User application message.</param>
        /// <returns>ISI Message.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // The trace source is named after this class's namespace, and the verbose line logs
            // the class name on every conversion.
            trace = new global::Nokia.Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            AudioSignalGenerateRequest STb = (AudioSignalGenerateRequest)subblock;

            
            // Size comes from NumberOfAudioPoints, not from the AudioPoints list; with 2 points it
            // is 12 + 8 * 2 = 28 bytes. The list must hold exactly that many entries: extra
            // entries write past the array end and throw IndexOutOfRangeException, while missing
            // ones leave trailing zero bytes.
            uint lengthCounter = (uint)(12 + 8 * STb.NumberOfAudioPoints);
            byte[] byte_arr = new byte[lengthCounter];
            int counter = 0;

            //0-1    0x1603 - uint16 SubBlockHeader.MessageID, padding[3]    SubBlockHeader.Filler1 SubBlockHeader.SubBlockType
            //NTA_AUDIO_SIGNAL_GENERATE_REQ   0x1603
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)0x1603);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)0x1603);
            //2-3    4    uint16 SubBlockHeader.Length
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)lengthCounter);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)lengthCounter);
            //4-5    1    uint16 SignalGenerateReq.Channel       NTA_AUDIO_NORMAL_SPEAKER - NTA_AUDIO_MULTI_USE_MIC (1-4)
            byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)STb.OutputChannel);
            byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)STb.OutputChannel);
            //6-7    0    uint16 SignalGenerateReq.GainControl.OutputGain (Gain value -150 – 24 dB as 0.0625 dB –steps)
            byte_arr[counter++] = HelperFunctions.MsOfWord(STb.OutputGain);
            byte_arr[counter++] = HelperFunctions.LsOfWord(STb.OutputGain);
            //8-9    0    uint16 SignalGenerateReq.GenerateReqTime
            byte_arr[counter++] = HelperFunctions.MsOfWord(STb.Time);
            byte_arr[counter++] = HelperFunctions.LsOfWord(STb.Time);
            //10-11  1    uint16 SignalGenerateReq.NumberOfAudioPoints
            byte_arr[counter++] = HelperFunctions.MsOfWord(STb.NumberOfAudioPoints);
            byte_arr[counter++] = HelperFunctions.LsOfWord(STb.NumberOfAudioPoints);

            // Each point takes 8 bytes starting at offset 12 + 8 * i: frequency, level and channel
            // as 16-bit words, then two pad bytes that keep every point on a four-byte boundary.
            foreach (AudioPoint at in STb.AudioPoints)
            {
                //12-13  1000   uint16 SignalGenerateReq.AudioPoint.Frequency
                byte_arr[counter++] = HelperFunctions.MsOfWord(at.AudioFrequency);
                byte_arr[counter++] = HelperFunctions.LsOfWord(at.AudioFrequency);
                //14-15  -20    uint16 SignalGenerateReq.AudioPoint.Level
                byte_arr[counter++] = HelperFunctions.MsOfWord(at.AudioLevel);
                byte_arr[counter++] = HelperFunctions.LsOfWord(at.AudioLevel);
                //16-17  2      uint16 SignalGenerateReq.AudioPoint.Channel
                byte_arr[counter++] = HelperFunctions.MsOfWord((ushort)at.Channel);
                byte_arr[counter++] = HelperFunctions.LsOfWord((ushort)at.Channel);
                //18-19  0      pad
                byte_arr[counter++] = 0x00;
                byte_arr[counter++] = 0x00;
            }
            // When the list size matches NumberOfAudioPoints, the counter here equals
            // lengthCounter and every byte has been written.
            return byte_arr;
        }
    }
}
