using Nokia.Marvin.Utilities;
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;

    

    using global::Nokia.NtaBlockLibrary;

    /// <summary>
    /// This class will convert NTA subblocks to AB5300 NTA ISI messages
    /// </summary>
    public class GsmTxAlignRequestConversion :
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

            // A null subblock gets through this cast and is rejected below. A subblock of another
            // type fails here with InvalidCastException.
            var gsmTXAlignRequest = (GsmTXAlignRequest)subblock;
            // Six 16-bit words, high byte first: id, length, band, channel, duration and config
            // pattern. The length field holds the full 12 bytes, counting the id and length words.
            UInt16 messageLength = 12;
            //Create a byte array with the size of the isi message
            var bytes = new byte[messageLength];
            //subblock id , "NTA_GSM_TX_ALIGN_REQ"
            bytes[0] = HelperFunctions.MsOfWord((ushort)0x103F);
            bytes[1] = HelperFunctions.LsOfWord((ushort)0x103F);

            //Length of subblock
            bytes[2] = HelperFunctions.MsOfWord((ushort)(messageLength));
            bytes[3] = HelperFunctions.LsOfWord((ushort)(messageLength));

            //RFBand

            if (gsmTXAlignRequest == null)
            {
                throw new ArgumentNullException("gsmTXAlignRequest");
            }

            // Only the channel goes through Convert.ToUInt16, which throws OverflowException
            // outside 0 to 65535. Band, duration and pattern are plain casts.
            bytes[4] = HelperFunctions.MsOfWord((ushort)gsmTXAlignRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)gsmTXAlignRequest.RFBand);

            //Channel
            var channel = Convert.ToUInt16(gsmTXAlignRequest.Channel);

            //INTERNALLYUSED
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            //DURATION
            bytes[8] = HelperFunctions.MsOfWord((ushort)gsmTXAlignRequest.Duration);
            bytes[9] = HelperFunctions.LsOfWord((ushort)gsmTXAlignRequest.Duration);

            //CONFIG_PATTERN
            bytes[10] = HelperFunctions.MsOfWord((ushort)gsmTXAlignRequest.ConfigPattern);
            bytes[11] = HelperFunctions.LsOfWord((ushort)gsmTXAlignRequest.ConfigPattern);

            return bytes;
        }        
    }
}
