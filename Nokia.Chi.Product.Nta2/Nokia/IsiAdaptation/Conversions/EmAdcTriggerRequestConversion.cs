/*
 * Serialises an ADC trigger request into a fixed sixteen-byte array. The fields are id 0x1401,
 * length, logical channel, charge mode, a four-byte trigger level, timeout and two reserved zero
 * bytes.
 */
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class EmAdcTriggerRequestConversion: INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            EmAdcTriggerRequest request = (EmAdcTriggerRequest)subblock;

            // Fixed size: 2+2+2+2+4+2+2 = 16. Adding a field means changing this value, which is
            // also written as the length word.
            ushort subblockLength = 16;

            byte[] isiMessage = new byte[subblockLength];

            var offset = 0;

            isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)0x1401);
            isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)0x1401);

            isiMessage[offset++] = HelperFunctions.MsOfWord(subblockLength);
            isiMessage[offset++] = HelperFunctions.LsOfWord(subblockLength);

            isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)request.LogicalChannel);
            isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)request.LogicalChannel);

            isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)request.ChargeMode);
            isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)request.ChargeMode);

            // The trigger level is sent as four bytes of its uint form, from HiByteOfDWord down to
            // LoByteOfDWord, filling bytes 8 to 11.
            isiMessage[offset++] = HelperFunctions.HiByteOfDWord((uint)request.TriggerLevel);
            isiMessage[offset++] = HelperFunctions.HMidByteOfDWord((uint)request.TriggerLevel);
            isiMessage[offset++] = HelperFunctions.LMidByteOfDWord((uint)request.TriggerLevel);
            isiMessage[offset++] = HelperFunctions.LoByteOfDWord((uint)request.TriggerLevel);

            isiMessage[offset++] = HelperFunctions.MsOfWord(request.Timeout);
            isiMessage[offset++] = HelperFunctions.LsOfWord(request.Timeout);

            // reserved 2 bytes
            isiMessage[offset++] = 0;
            // Index 15 is the last byte, so offset is not advanced here.
            isiMessage[offset] = 0;

            return isiMessage;
        }
    }
}
