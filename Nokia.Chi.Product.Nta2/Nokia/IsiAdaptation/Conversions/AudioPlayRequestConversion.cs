/*
 * Serializes an audio play request subblock into a fixed 16-byte array. The fields in order are id
 * word, length, output channel, output gain, time, audio channel and file location, followed by a
 * closing zero word. Cast fields are written as their ushort value, and the trace field is
 * recreated on each call.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioPlayRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // A subblock of any other type makes this cast throw InvalidCastException.
            AudioPlayRequest request = (AudioPlayRequest)subblock;
            // Seven two-byte words (14 bytes) plus the two-byte zero pad make 16, a multiple of
            // four.
            ushort messageLength = 16;
            byte[] messageBytes = new byte[messageLength];
            uint index = 0;
            messageBytes[index++] = HelperFunctions.MsOfWord(0x1609);
            messageBytes[index++] = HelperFunctions.LsOfWord(0x1609);
            messageBytes[index++] = HelperFunctions.MsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.LsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.OutputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.OutputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.OutputGain);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.OutputGain);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.Time);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.Time);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.AudioChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.AudioChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.FileLocation);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.FileLocation);
            messageBytes[index++] = 0;
            // The last write uses index without incrementing, since offset 15 is the final byte.
            messageBytes[index] = 0;
            return messageBytes;
        }
    }
}
