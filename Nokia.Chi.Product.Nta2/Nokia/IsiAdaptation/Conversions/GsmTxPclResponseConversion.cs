/*
 * Turns a GSM TX PCL response into a GsmTXPclResponse. The leading word must be block id 0x100A;
 * any other id is traced as an error and ends in InvalidDataException. After skipping the length
 * word, status and info are read as signed words. The band is read signed, then cast through
 * UInt16 to GsmBand, and the channel is read unsigned. Bytes past offset 11 are never touched.
 */
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;
    using System.IO;

    
    using global::Nokia.Marvin.Utilities;

    using global::Nokia.NtaBlockLibrary;
    
    
    /// <summary>
    /// This class will convert AB5300 NTA ISI messages to NTA subblocks 
    /// </summary>
    public class GsmTxPclResponseConversion :
                    Nta2.IsiAdaptation.INta2ResponseSubblockConverter
    {
        
        
        private MarvinTraceSource trace;

        /// <summary>
        /// This method convert AB5300 NTA isi message to NTA2 blocks
        /// </summary>
        /// <param name="bytes">AB5300 NTA isi message as bytes</param>
        /// <returns>NTA subblock</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            var method = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            
            int index = 0;
            UInt16 blockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            if (blockId != 0x100A)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, blockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            //Subblockd length
            HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // This type is also filled through its properties after an empty construction, in the
            // same way as the TX DAC response.
            var gsmTxPclResponse = new GsmTXPclResponse();

            //Status
            gsmTxPclResponse.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Info
            gsmTxPclResponse.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //RFBand
            gsmTxPclResponse.RFBand = (GsmBand)(UInt16)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Channel
            gsmTxPclResponse.Channel = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
          
            // No index step follows the channel, since it is the last field read. A buffer under
            // 12 bytes long throws IndexOutOfRangeException during indexing.
            return gsmTxPclResponse;
        }
    }
}
