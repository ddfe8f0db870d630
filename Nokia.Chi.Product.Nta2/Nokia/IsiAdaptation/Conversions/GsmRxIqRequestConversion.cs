namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;

    using global::Nokia.Marvin.Utilities;

    using global::Nokia.NtaBlockLibrary;

    /// <summary>
    /// This class will convert NTA subblocks to AB5300 NTA ISI messages
    /// </summary>
    public class GsmRxIqRequestConversion :
                     Nta2.IsiAdaptation.INta2SubblockConverter
    {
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

            // The request has a fixed size of 16 bytes: eight big-endian words, id and length
            // included.
            UInt16 messageLength = 16;
            //Create a byte array with the size of the isi message
            var bytes = new byte[messageLength];
            //subblock id , "NTA_GSM_RX_IQ_REQ"
            //High byte of blockid
            bytes[0] += HelperFunctions.MsOfWord((ushort)0x1007);
            //Low byte of blockid
            bytes[1] += HelperFunctions.LsOfWord((ushort)0x1007);

            //Length of subblock
            bytes[2] += HelperFunctions.MsOfWord((ushort)(messageLength));
            bytes[3] += HelperFunctions.LsOfWord((ushort)(messageLength));

            //RFBand
            var gsmRxRssiRequest = (GsmRXIqRequest)subblock;

            // A null subblock passes the cast above as null and is rejected here; a subblock of
            // another type has already thrown InvalidCastException.
            if (gsmRxRssiRequest == null)
            {
                throw new ArgumentNullException("gsmRxRssiRequest");
            }

            var rfBand = gsmRxRssiRequest.RFBand;

            // Bands other than the four below leave bytes 4–5 at zero, the same encoding as
            // GSM850.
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
                default:
                    break;
            }

            //Channel
            var channel = Convert.ToUInt16(gsmRxRssiRequest.Channel);

            //INTERNALLYUSED
            bytes[6] = HelperFunctions.MsOfWord(channel);
            // Convert.ToUInt16 above throws OverflowException for a channel outside 0–65535.
            bytes[7] = HelperFunctions.LsOfWord(channel);

            //Carrier and diversity added together (carrier  << 1) + div
            bytes[8] = HelperFunctions.MsOfWord((ushort)gsmRxRssiRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)gsmRxRssiRequest.RFSignalPath);

            //TS_ACTIVITY
            bytes[10] = HelperFunctions.MsOfWord((ushort)gsmRxRssiRequest.TSActivityAsInt16);
            // Here RFSignalPath comes before TSActivity, the reverse of the RSSI request; keep
            // each message's own order.
            bytes[11] = HelperFunctions.LsOfWord((ushort)gsmRxRssiRequest.TSActivityAsInt16);

            //IQ_SELECT
            bytes[12] = HelperFunctions.MsOfWord((ushort)gsmRxRssiRequest.IQSelect);
            bytes[13] = HelperFunctions.LsOfWord((ushort)gsmRxRssiRequest.IQSelect);
           
            //EXPECTED
            bytes[14] = HelperFunctions.MsOfWord((ushort)gsmRxRssiRequest.ExpectedLevel);
            bytes[15] = HelperFunctions.LsOfWord((ushort)gsmRxRssiRequest.ExpectedLevel);


            return bytes;
        }
    }
}
