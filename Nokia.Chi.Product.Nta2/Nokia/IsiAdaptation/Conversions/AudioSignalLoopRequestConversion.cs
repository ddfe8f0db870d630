/*
 * Serializes an audio signal loop request subblock into a fixed 12-byte array of six two-byte
 * words: id, length, input channel, output channel, output gain and time.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioSignalLoopRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            AudioSignalLoopRequest request = (AudioSignalLoopRequest)subblock;
            // Six words fill exactly 12 bytes, a multiple of four, so no pad word follows the time
            // field.
            ushort messageLength = 12;
            byte[] messageBytes = new byte[messageLength];
            uint index = 0;
            // The id is given as a decimal literal here, unlike the hex literals in the other
            // converters.
            messageBytes[index++] = HelperFunctions.MsOfWord(5639);
            messageBytes[index++] = HelperFunctions.LsOfWord(5639);
            messageBytes[index++] = HelperFunctions.MsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.LsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.OutputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.OutputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.OutputGain);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.OutputGain);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.Time);
            // This write leaves index at 12, one past the array, but nothing is written after it.
            messageBytes[index++] = HelperFunctions.LsOfWord(request.Time);

            return messageBytes;
        }
    }
}
