/*
 * Serializes an RX trigger request subblock into a fixed 16-byte array. The fields in order are id
 * word, length, input channel and timeout, then the trigger point's frequency, level and channel,
 * and a closing zero word. The trigger point is read from the request's AudioPointTrigger, so that
 * must be non-null before the call.
 */
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioRXTriggerRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            AudioRXTriggerRequest request = (AudioRXTriggerRequest)subblock;
            // Seven two-byte words plus two zero bytes give 16. The array is allocated at exactly
            // this size, so every write lands in range.
            ushort messageLength = 16;
            byte[] messageBytes = new byte[messageLength];
            uint index = 0;
            messageBytes[index++] = HelperFunctions.MsOfWord(0x1601);
            messageBytes[index++] = HelperFunctions.LsOfWord(0x1601);
            messageBytes[index++] = HelperFunctions.MsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.LsOfWord(messageLength);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.InputChannel);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.Timeout);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.Timeout);
            // The trigger point is flattened inline here, occupying offsets 8 to 13.
            messageBytes[index++] = HelperFunctions.MsOfWord(request.AudioPointTrigger.AudioFrequency);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.AudioPointTrigger.AudioFrequency);
            messageBytes[index++] = HelperFunctions.MsOfWord(request.AudioPointTrigger.AudioLevel);
            messageBytes[index++] = HelperFunctions.LsOfWord(request.AudioPointTrigger.AudioLevel);
            messageBytes[index++] = HelperFunctions.MsOfWord((ushort)request.AudioPointTrigger.Channel);
            messageBytes[index++] = HelperFunctions.LsOfWord((ushort)request.AudioPointTrigger.Channel);
            // Pad word at offsets 14 and 15. The final write does not advance index.
            messageBytes[index++] = 0;
            messageBytes[index] = 0;

            return messageBytes;
        }
    }
}
