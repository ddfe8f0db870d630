/*
 * Serializes a multiple-mic measure request subblock into a byte array. The array holds a header
 * of id word and total length, then the input channel, time, two zero bytes and the frequency
 * count, followed by one two-byte word per frequency. A trailing zero word is added when needed so
 * the length is a multiple of four. The trace field is recreated at the start of every call, and
 * the instance keeps no other state between calls.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioMultipleMicMeasureRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Trace source, reassigned at the start of each conversion call rather than at
        /// construction.
        /// </summary>
        MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            AudioMultipleMicMeasureRequest request = (AudioMultipleMicMeasureRequest)subblock;
            // Twelve fixed bytes plus two per frequency. For example, 3 frequencies give 18, which
            // the next check pads to 20, while 2 frequencies give 16 unchanged.
            ushort messageLength = (ushort)(12 + 2 * request.NumberOfFrequencies);
            bool rest = false;
            // 12 + 2N is always even, so the remainder is 0 or 2, and adding two bytes reaches the
            // next multiple of four.
            if (messageLength % 4 > 0)
            {
                rest = true;
                messageLength++;
                messageLength++;
            }
            byte[] messageBytes = new byte[messageLength];
            int index = 0;
            messageBytes[index++] = HelperFunctions.MsOfWord(0x1615);
            messageBytes[index++] = HelperFunctions.LsOfWord(0x1615);
            messageBytes[index++] = HelperFunctions.MsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.LsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.Time);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.Time);

            messageBytes[index++] = 0;
            messageBytes[index++] = 0;
            messageBytes[index++] = HelperFunctions.MsOfWord(request.NumberOfFrequencies);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.NumberOfFrequencies);
            // The loop trusts NumberOfFrequencies, so Frequencies must hold at least that many
            // entries.
            for (int i = 0; i < request.NumberOfFrequencies; i++)
            {
                messageBytes[index++] = HelperFunctions.MsOfWord(request.Frequencies[i]);
                messageBytes[index++] = HelperFunctions.LsOfWord(request.Frequencies[i]);

            }
            if (rest)
            {
                messageBytes[index++] = 0;
                messageBytes[index] = 0;
            }

            return messageBytes;
        }
    }

}
