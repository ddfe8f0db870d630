using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    //struct WlanRXTriggerReq
    //Description: Long time measurement request for Rssi (Received Signal Strength Indication) reading triggered by timeout and rssi level. 
    //{
	   // word sb_id; 
    //    word sb_length; 
    //    word sb_alignment; 
    //    char band;     // 1 = 2.4GHz, 2 = 5GHz, 3 = 10GHz 
    //    word channel; 
    //    word trigger_level; 
    //    word timeout; 
    //}; 

    public class WlanRXTriggerRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        
        /// <summary>
        /// Converts NtaBlock ISI subblock to IsiMessage
        /// </summary>
        /// <param name="subblock">DPC object of type NtaBlockLibrary.SubBlock</param>
        /// <returns></returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            this.trace = new Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // A different SubBlock type throws InvalidCastException. A null fails on the first
            // field access.
            NtaBlockLibrary.WlanRXTriggerRequest wlanRXTriggerBEB = (NtaBlockLibrary.WlanRXTriggerRequest)subblock;
            // This value is both the array size and, cast to Int16, the length field. 12 fits in
            // 16 bits, so header and array agree.
            UInt32 subblock_length = 12;
            byte[] msg = new byte[subblock_length];
            int indx = 0;

            // Request id 0x1A01. Offsets: 4-5 band, 6-7 channel, 8-9 trigger level, 10-11 timeout,
            // each written as a two-byte word.
            msg[indx++] = HelperFunctions.MsOfWord((ushort)0x1A01);
            msg[indx++] = HelperFunctions.LsOfWord((ushort)0x1A01);
            msg[indx++] = HelperFunctions.MsOfWord((Int16)subblock_length);
            msg[indx++] = HelperFunctions.LsOfWord((Int16)subblock_length);
            // Band, channel and timeout are narrowed to Int16 before splitting. In an unchecked
            // context, only the low 16 bits of each value reach the two bytes written.
            msg[indx++] = HelperFunctions.MsOfWord((Int16)wlanRXTriggerBEB.WlanBand);
            msg[indx++] = HelperFunctions.LsOfWord((Int16)wlanRXTriggerBEB.WlanBand);
            msg[indx++] = HelperFunctions.MsOfWord((Int16)wlanRXTriggerBEB.Channel);
            msg[indx++] = HelperFunctions.LsOfWord((Int16)wlanRXTriggerBEB.Channel);
            msg[indx++] = HelperFunctions.MsOfWord(wlanRXTriggerBEB.TriggerLevel);
            msg[indx++] = HelperFunctions.LsOfWord(wlanRXTriggerBEB.TriggerLevel);
            msg[indx++] = HelperFunctions.MsOfWord((Int16)wlanRXTriggerBEB.Timeout);
            msg[indx] = HelperFunctions.LsOfWord((Int16)wlanRXTriggerBEB.Timeout);
            return msg;
        }
    }
}
