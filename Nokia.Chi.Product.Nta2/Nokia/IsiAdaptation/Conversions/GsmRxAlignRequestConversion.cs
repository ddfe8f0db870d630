namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;

    using global::Nokia.Marvin.Utilities;
    using global::Nokia.NtaBlockLibrary;

    /// <summary>
    /// This class will convert NTA subblocks to AB5300 NTA ISI messages
    /// </summary>
    public class GsmRxAlignRequestConversion :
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
            // The trace source is rebuilt on every call and named after this class's namespace, so
            // the field only holds the latest call's source.
            var method = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // Eight 16-bit words, high byte first: id, length, band, channel, signal path,
            // expected level, duration and config pattern, so 8 × 2 = 16 bytes. The length field
            // holds all 16, counting the id and length words too.
            UInt16 messageLength = 16;
            //Create a byte array with the size of the isi message
            var bytes = new byte[messageLength];
            //subblock id , "NTA_GSM_RX_ALIGN_REQ"
            //High byte of blockid
            bytes[0] += HelperFunctions.MsOfWord((ushort)0x103D);
            //Low byte of blockid
            bytes[1] += HelperFunctions.LsOfWord((ushort)0x103D);

            //Length of subblock
            bytes[2] += HelperFunctions.MsOfWord((ushort)(messageLength));
            bytes[3] += HelperFunctions.LsOfWord((ushort)(messageLength));

            //RFBand
            var gsmRxAlignRequest = (GsmRXAlignRequest)subblock;

            // A null subblock gets through the cast and is rejected here. A subblock of another
            // type has already failed the cast with InvalidCastException.
            if (gsmRxAlignRequest == null)
            {
                throw new ArgumentNullException("lteRxAlignRequest");
            }

            // Only the channel goes through Convert.ToUInt16, which throws OverflowException
            // outside 0 to 65535. The other fields are plain casts.
            var rfBand = gsmRxAlignRequest.RFBand;
            bytes[4] = HelperFunctions.MsOfWord((ushort)rfBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)rfBand);
            
            //Channel
            var channel = Convert.ToUInt16(gsmRxAlignRequest.Channel);

            //INTERNALLYUSED
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            //Carrier and diversity added together (carrier  << 1) + div
            bytes[8] = HelperFunctions.MsOfWord((ushort)gsmRxAlignRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)gsmRxAlignRequest.RFSignalPath);

            //EXPECTED
            bytes[10] = HelperFunctions.MsOfWord((ushort)gsmRxAlignRequest.ExpectedLevel);
            bytes[11] = HelperFunctions.LsOfWord((ushort)gsmRxAlignRequest.ExpectedLevel);

            //DURATION
            bytes[12] = HelperFunctions.MsOfWord((ushort)gsmRxAlignRequest.Duration);
            bytes[13] = HelperFunctions.LsOfWord((ushort)gsmRxAlignRequest.Duration);

            //CONFIG_PATTERN
            bytes[14] = HelperFunctions.MsOfWord((ushort)gsmRxAlignRequest.ConfigPattern);
            bytes[15] = HelperFunctions.LsOfWord((ushort)gsmRxAlignRequest.ConfigPattern);

            return bytes;
        }
    }
}
