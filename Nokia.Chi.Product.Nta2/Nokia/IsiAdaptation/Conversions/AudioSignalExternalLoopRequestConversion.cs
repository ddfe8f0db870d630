/*
 * Serializes an external loop request subblock into a byte array sized from its audio point count.
 * A 16-byte header holds id word, length, input channel, output channel, output gain, time, two
 * zero bytes and the count. It is followed by eight bytes per point: frequency, level, channel and
 * a zero word. The count written to the header also drives the loop over AudioPoints, so that list
 * must hold at least that many entries.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioSignalExternalLoopRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            AudioSignalExternalLoopRequest request = (AudioSignalExternalLoopRequest)subblock;
            // Example: 2 points give 16 + 16 = 32 bytes. Each point is 8 bytes, so the total stays
            // a multiple of four.
            ushort messageLength = (ushort)( 16 + 8 * request.NumberOfAudioPoints);
            byte[] messageBytes = new byte[messageLength];
            uint index = 0;
            messageBytes[index++] = HelperFunctions.MsOfWord(0x1613);
            messageBytes[index++] = HelperFunctions.LsOfWord(0x1613);
            messageBytes[index++] = HelperFunctions.MsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.LsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.OutputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.OutputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.OutputGain);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.OutputGain);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.Time);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.Time);
            // A zero word at offsets 12 and 13 places the count at 14 and the first point at
            // offset 16.
            messageBytes[index++] = 0;
            messageBytes[index++] = 0;
            messageBytes[index++] = HelperFunctions.MsOfWord(request.NumberOfAudioPoints);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.NumberOfAudioPoints);
            for (int i = 0; i < request.NumberOfAudioPoints; i++)
            {
                messageBytes[index++] = HelperFunctions.MsOfWord(request.AudioPoints[i].AudioFrequency);
                messageBytes[index++] = HelperFunctions.LsOfWord(request.AudioPoints[i].AudioFrequency);
                messageBytes[index++] = HelperFunctions.MsOfWord(request.AudioPoints[i].AudioLevel);
                messageBytes[index++] = HelperFunctions.LsOfWord(request.AudioPoints[i].AudioLevel);
                messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.AudioPoints[i].Channel);
                messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.AudioPoints[i].Channel);
                // Each point's trailing zero word must still advance index, so the next point
                // starts eight bytes later.
                messageBytes[index++] = 0;
                messageBytes[index++] = 0;
            }

            return messageBytes;
        }
    }
}
