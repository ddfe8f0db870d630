using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// struct WlanRXRssiReq
    /// Description: Measurement request for Rssi (Received Signal Strength Indication) reading. 
    /// {
	///	    word sb_id; 
    ///     word sb_length; 
    ///     word sb_alignment; 
    ///     char band;         // 1 = 2.4GHz, 2 = 5GHz, 3 = 10GHz 
    ///     word channel; 
    ///     word measurement_interval; 
    /// }; 
    /// </summary>
    public class WlanRXRssiRequestConversion : INta2SubblockConverter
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
            NtaBlockLibrary.WlanRXRssiRequest wlanReadRssiBEB = (NtaBlockLibrary.WlanRXRssiRequest)subblock;

            // The array is sized from this value, so the length field always equals the byte
            // count, header included. The reply id is 0x1A04.
            ushort subblock_length = 12 ;
            byte[] msg = new byte[subblock_length];
            int indx = 0;
          
            msg[indx++] = HelperFunctions.MsOfWord((ushort)0x1A03); 
            msg[indx++] = HelperFunctions.LsOfWord((ushort)0x1A03);
            msg[indx++] = HelperFunctions.MsOfWord(subblock_length); 
            msg[indx++] = HelperFunctions.LsOfWord(subblock_length); 
            // Band and channel each go out as a full two-byte word. Offsets: 4-5 band, 6-7
            // channel, 8-9 time, 10-11 zero.
            msg[indx++] = HelperFunctions.MsOfWord((UInt16)wlanReadRssiBEB.WlanBand);
            msg[indx++] = HelperFunctions.LsOfWord((UInt16)wlanReadRssiBEB.WlanBand); 
            msg[indx++] = HelperFunctions.MsOfWord((UInt16)wlanReadRssiBEB.Channel );
            msg[indx++] = HelperFunctions.LsOfWord((UInt16)wlanReadRssiBEB.Channel);
            msg[indx++] = HelperFunctions.MsOfWord(wlanReadRssiBEB.Time); 
            msg[indx++] = HelperFunctions.LsOfWord(wlanReadRssiBEB.Time);
            msg[indx++] = 0x00 ; // alignment padding 2 bytes
            msg[indx] = 0x00 ;

            return msg;
        }
    }
}
