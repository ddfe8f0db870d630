/*
 * Builds the fixed 16-byte parameter block for a WCDMA RX RSSI request from a WcdmaRXRssiRequest
 * subblock. After the ID 0x100D and the length come band, channel, signal path, duration, IQ
 * selection and expected level, each as a 16-bit field split with MsOfWord then LsOfWord. Unlike
 * the GSM requests, the band enum's own value is written, with no renumbering.
 */
using System;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts WcdmaRXRssiRequest to Isi message
    /// </summary>
    public class WcdmaRXRssiRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on every ToIsiMessage call, so it holds only the latest call's trace source.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts the WcdmaRXRssiRequest to IsiMessage
        /// </summary>
        /// <param name="subblock">WcdmaRXRssiRequest to be converted.</param>
        /// <returns>Isi message parsed from WcdmaRXRssiRequest.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            
            // Collect parameters that are not specified in WcdmaRXRssiRequest
            UInt16 paramLength = 16; // Lenght of params in bytes

            byte[] values = new byte[paramLength];

            // This check runs before the cast, which would let null through. A subblock of another
            // type fails the cast with InvalidCastException.
            if (subblock == null)
            {
                throw new ArgumentNullException("wcdmaRXRssiRequest");
            }

            values[0] += HelperFunctions.MsOfWord((UInt16)0x100D); //paramID
            values[1] += HelperFunctions.LsOfWord((UInt16)0x100D);

            values[2] += HelperFunctions.MsOfWord(paramLength); //length
            values[3] += HelperFunctions.LsOfWord(paramLength);

            //Collect parameters from rxRssiRequest to array
            WcdmaRXRssiRequest wcdmaRxRssiRequest = (WcdmaRXRssiRequest)subblock;

            // The enum's underlying value is written directly, reinterpreted as UInt16.
            values[4] = HelperFunctions.MsOfWord((UInt16)wcdmaRxRssiRequest.RFBand);
            values[5] = HelperFunctions.LsOfWord((UInt16)wcdmaRxRssiRequest.RFBand);

            // Throws OverflowException for a channel outside 0 to 65535.
            UInt16 channel = Convert.ToUInt16(wcdmaRxRssiRequest.Channel);
            values[6] = HelperFunctions.MsOfWord(channel);
            values[7] = HelperFunctions.LsOfWord(channel);

            // Each cast to UInt16 runs unchecked by default and keeps the low 16 bits of the
            // value.
            values[8] = HelperFunctions.MsOfWord((UInt16)wcdmaRxRssiRequest.RFSignalPath);
            values[9] = HelperFunctions.LsOfWord((UInt16)wcdmaRxRssiRequest.RFSignalPath);

            values[10] = HelperFunctions.MsOfWord(wcdmaRxRssiRequest.Duration);
            values[11] = HelperFunctions.LsOfWord(wcdmaRxRssiRequest.Duration);

            values[12] = HelperFunctions.MsOfWord((UInt16)wcdmaRxRssiRequest.IQSelect);
            values[13] = HelperFunctions.LsOfWord((UInt16)wcdmaRxRssiRequest.IQSelect);

            values[14] = HelperFunctions.MsOfWord(wcdmaRxRssiRequest.ExpectedLevel);
            values[15] = HelperFunctions.LsOfWord(wcdmaRxRssiRequest.ExpectedLevel);

            return values;
        }
    }
}
