/*
 * Builds the fixed 16-byte parameter block for a GSM RX RSSI request from a GsmRXRssiRequest
 * subblock. Bytes 0–3 hold the parameter ID 0x1003 and the block length. Bytes 4–15 hold six
 * 16-bit fields in order: band, channel, timeslot activity, signal path, IQ selection and expected
 * level. Each field is split with MsOfWord first and LsOfWord second.
 */
using System;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Marvin.Utilities;
using HelperFunctions = Nokia.Chi.HelperFunctions;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts GsmRxRssiRequest to Isi message
    /// </summary>
    public class GsmRxRssiRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on every ToIsiMessage call, so it holds only the trace source of the latest
        /// call.
        /// </summary>
        private MarvinTraceSource trace;
        /// <summary>
        /// Converts the GsmRXRssiRequest to IsiMessage
        /// </summary>
        /// <param name="subblock">GsmRXRssiRequest to be converted.</param>
        /// <returns>Isi message parsed from GsmRXRssiRequest.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // The length counts the four header bytes too, so it equals the size of the array it
            // is written into.
            UInt16 parameterLength = 16;

            byte[] values = new byte[parameterLength];

            // The new array starts zeroed, so += here acts as plain assignment.
            values[0] += HelperFunctions.MsOfWord((UInt16)0x1003); //paramID
            values[1] += HelperFunctions.LsOfWord((UInt16)0x1003);

            values[2] += HelperFunctions.MsOfWord(parameterLength); //length
            values[3] += HelperFunctions.LsOfWord(parameterLength);

            //Collect parameters from rxRssiRequest to array
            GsmRXRssiRequest gsmRxRssiRequest = (GsmRXRssiRequest)subblock;

            // A null reference passes the cast above, so this check is what rejects it. A subblock
            // of another type has already thrown InvalidCastException at the cast.
            if (gsmRxRssiRequest == null)
            {
                throw new ArgumentNullException("gsmRxRssiRequest");
            }

            // The band is renumbered rather than written as its enum value: GSM850 gives 0, GSM900
            // 1, GSM1800 2 and GSM1900 3. Any other band leaves bytes 4–5 zero, the same as
            // GSM850.
            switch (gsmRxRssiRequest.RFBand)
            {
                case GsmBand.GSM850:
                    values[4] = HelperFunctions.MsOfWord((UInt16)0);
                    values[5] = HelperFunctions.LsOfWord((UInt16)0);
                    break;

                case GsmBand.GSM900:
                    values[4] = HelperFunctions.MsOfWord((UInt16)0);
                    values[5] = HelperFunctions.LsOfWord((UInt16)1);
                    break;

                case GsmBand.GSM1800:
                    values[4] = HelperFunctions.MsOfWord((UInt16)0);
                    values[5] = HelperFunctions.LsOfWord((UInt16)2);
                    break;

                case GsmBand.GSM1900:
                    values[4] = HelperFunctions.MsOfWord((UInt16)0);
                    values[5] = HelperFunctions.LsOfWord((UInt16)3);
                    break;
            }

            // Convert.ToUInt16 throws OverflowException for a channel outside 0 to 65535 instead
            // of truncating it.
            UInt16 channel = Convert.ToUInt16(gsmRxRssiRequest.Channel);
            values[6] = HelperFunctions.MsOfWord(channel);
            values[7] = HelperFunctions.LsOfWord(channel);

            // The cast to UInt16 runs unchecked by default and keeps the low 16 bits, so a value
            // of -1 would be sent as 0xFFFF.
            values[8] = HelperFunctions.MsOfWord((UInt16)gsmRxRssiRequest.TSActivityAsInt16);
            values[9] = HelperFunctions.LsOfWord((UInt16)gsmRxRssiRequest.TSActivityAsInt16);

            values[10] = HelperFunctions.MsOfWord((UInt16)gsmRxRssiRequest.RFSignalPath);
            values[11] = HelperFunctions.LsOfWord((UInt16)gsmRxRssiRequest.RFSignalPath);

            values[12] = HelperFunctions.MsOfWord((UInt16)gsmRxRssiRequest.IQSelect);
            values[13] = HelperFunctions.LsOfWord((UInt16)gsmRxRssiRequest.IQSelect);

            values[14] = HelperFunctions.MsOfWord(gsmRxRssiRequest.ExpectedLevel);
            values[15] = HelperFunctions.LsOfWord(gsmRxRssiRequest.ExpectedLevel);

            return values;
        }
    }
}
