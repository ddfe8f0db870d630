/*
 * Serializes a MobileTVRXTriggerRequest into the fixed 12-byte subblock 0x2101, registered under
 * SubBlockType.MobileTVRXTriggerRequest. MobileTVRXTriggerResponseConversion parses the 0x2102
 * reply. Bytes 4 to 7 hold Frequency, bytes 8 and 9 hold TriggerLevel, and bytes 10 and 11 hold
 * Timeout, each written in order through a running index.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class MobileTVRXTriggerRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;

        /// <summary>
        /// Converts NtaBlock ISI subblock to IsiMessage
        /// </summary>
        /// <param name="subblock">Object of type NtaBlockLibrary.SubBlock</param>
        /// <returns></returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            this.trace = new Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // Passing any other subblock type makes this cast throw InvalidCastException.
            NtaBlockLibrary.MobileTVRXTriggerRequest mobileReadTriggerBEB = (NtaBlockLibrary.MobileTVRXTriggerRequest) subblock;
            // 12 counts the header too: 2 id + 2 length + 4 Frequency + 2 TriggerLevel + 2
            // Timeout. Change it together with the array size.
            ushort subblock_length = 12;

            byte[] msg = new byte[12];
            int indx = 0;

            msg[indx++] = HelperFunctions.MsOfWord((ushort)0x2101);
            msg[indx++] = HelperFunctions.LsOfWord((ushort)0x2101);
            msg[indx++] = HelperFunctions.MsOfWord(subblock_length);
            msg[indx++] = HelperFunctions.LsOfWord(subblock_length);
            msg[indx++] = HelperFunctions.HiByteOfDWord((uint)mobileReadTriggerBEB.Frequency);
            msg[indx++] = HelperFunctions.HMidByteOfDWord((uint)mobileReadTriggerBEB.Frequency);
            msg[indx++] = HelperFunctions.LMidByteOfDWord((uint)mobileReadTriggerBEB.Frequency);
            msg[indx++] = HelperFunctions.LoByteOfDWord((uint)mobileReadTriggerBEB.Frequency);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadTriggerBEB.TriggerLevel);
            msg[indx++] = HelperFunctions.LsOfWord(mobileReadTriggerBEB.TriggerLevel);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadTriggerBEB.Timeout);
            // Offset 11 is the final byte, so this write leaves indx unchanged.
            msg[indx] = HelperFunctions.LsOfWord(mobileReadTriggerBEB.Timeout);
            return msg;
        }
    }
}
