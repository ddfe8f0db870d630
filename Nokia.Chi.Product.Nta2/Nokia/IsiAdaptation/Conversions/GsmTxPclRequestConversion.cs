/*
 * Builds the fixed 32-byte message for a GSM TX PCL request from a GsmTXPclRequest. After block id
 * 0x1009 and the length, it writes the band as an index chosen by a switch. Channel, timeslot
 * activity, modulation, burst length and data type follow, and then one power control level word
 * per timeslot from TS_0 to TS_7. Every field is a two-byte word at a fixed offset, so the layout
 * does not depend on the request's contents.
 */
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;

    using global::Nokia.Marvin.Utilities;

    using global::Nokia.NtaBlockLibrary;

    /// <summary>
    /// This class will convert NTA subblocks to AB5300 NTA ISI messages
    /// </summary>
    public class GsmTxPclRequestConversion :
                     Nta2.IsiAdaptation.INta2SubblockConverter
    {
        /// <summary>
        /// Recreated at the start of every call and named after the declaring type's namespace;
        /// this method only writes one verbose entry to it.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// This method convert NTA2 blocks to AB5300 NTA isi message 
        /// </summary>
        /// <param name="subblock">An NTA subblock</param>
        /// <returns>Converted ISI message as bytes</returns>  
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var method = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // 32 bytes are a 16-byte header of eight words plus the eight PCL words at offsets 16
            // to 31. The same figure goes into the length field at bytes 2-3, so the two must
            // change together.
            UInt16 messageLength = 32;
            //Create a byte array with the size of the isi message
            var bytes = new byte[messageLength];
            //subblock id , "NTA_GSM_TX_PCL_REQ"
            //High byte of blockid
            bytes[0] += HelperFunctions.MsOfWord((ushort)0x1009);
            //Low byte of blockid
            bytes[1] += HelperFunctions.LsOfWord((ushort)0x1009);

            //Length of subblock
            bytes[2] += HelperFunctions.MsOfWord((ushort)(messageLength));
            bytes[3] += HelperFunctions.LsOfWord((ushort)(messageLength));

            //RFBand
            var gsmRxRssiRequest = (GsmTXPclRequest)subblock;

            // The cast above throws InvalidCastException for a subblock of another type, while a
            // null subblock passes the cast and is rejected here before any property is read.
            if (gsmRxRssiRequest == null)
            {
                throw new ArgumentNullException("gsmRxRssiRequest");
            }

            var rfBand = gsmRxRssiRequest.RFBand;

            // The band is not written as the enum's own value but mapped to a fixed index: GSM850
            // to 0, GSM900 to 1, GSM1800 to 2 and GSM1900 to 3, always with a zero first byte.
            switch (rfBand)
            {
                case NtaBlockLibrary.GsmBand.GSM850:
                    //RF_BAND_GSM_850_PCN = 0
                    bytes[4] = (byte)0;
                    bytes[5] = (byte)0;
                    break;
                case NtaBlockLibrary.GsmBand.GSM900:
                    //RF_BAND_GSM_900_PCN = 1
                    bytes[4] = (byte)0;
                    bytes[5] = (byte)1;
                    break;
                case NtaBlockLibrary.GsmBand.GSM1800:
                    //RF_BAND_GSM_1800_PCN = 2
                    bytes[4] = (byte)0;
                    bytes[5] = (byte)2;
                    break;
                case NtaBlockLibrary.GsmBand.GSM1900:
                    //RF_BAND_GSM_1900_PCN = 3
                    bytes[4] = (byte)0;
                    bytes[5] = (byte)3;
                    break;
                // Any other band writes nothing, so bytes 4-5 keep their initial zeros and carry
                // the same index as GSM850.
                default:
                    break;
            }

            //Channel
            var channel = Convert.ToUInt16(gsmRxRssiRequest.Channel);

            //INTERNALLYUSED
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            //TS_ACTIVITY
            bytes[8] = HelperFunctions.MsOfWord((ushort)gsmRxRssiRequest.TSActivityAsInt16);
            bytes[9] = HelperFunctions.LsOfWord((ushort)gsmRxRssiRequest.TSActivityAsInt16);

            //MODULATION
            bytes[10] = HelperFunctions.MsOfWord(gsmRxRssiRequest.Modulation);
            bytes[11] = HelperFunctions.LsOfWord(gsmRxRssiRequest.Modulation);
           
            //BURST_LENGTH (no units or enumerations)
            bytes[12] = HelperFunctions.MsOfWord(gsmRxRssiRequest.BurstLength);
            bytes[13] = HelperFunctions.LsOfWord(gsmRxRssiRequest.BurstLength);
            
            //DATA_TYPE
            bytes[14] = HelperFunctions.MsOfWord((ushort)gsmRxRssiRequest.DataType);
            bytes[15] = HelperFunctions.LsOfWord((ushort)gsmRxRssiRequest.DataType);
 
            // -- ** Following are fixed size PcL values table ** --
            //PCL_TS_0
            bytes[16] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_0_PCL);
            bytes[17] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_0_PCL);

            //PCL_TS_1
            bytes[18] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_1_PCL);
            bytes[19] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_1_PCL);

            //PCL_TS_2
            bytes[20] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_2_PCL);
            bytes[21] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_2_PCL);

            //PCL_TS_3
            bytes[22] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_3_PCL);
            bytes[23] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_3_PCL);
            
            //PCL_TS_4
            bytes[24] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_4_PCL);
            bytes[25] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_4_PCL);
            
            //PCL_TS_5
            bytes[26] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_5_PCL);
            bytes[27] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_5_PCL);
            
            //PCL_TS_6
            bytes[28] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_6_PCL);
            bytes[29] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_6_PCL);
            
            //PCL_TS_7
            bytes[30] = HelperFunctions.MsOfWord(gsmRxRssiRequest.TS_7_PCL);
            bytes[31] = HelperFunctions.LsOfWord(gsmRxRssiRequest.TS_7_PCL);

            // All eight PCL words are written whatever the timeslot activity holds, since the
            // slots are not checked against the mask.
            return bytes;
        }
    }
}
