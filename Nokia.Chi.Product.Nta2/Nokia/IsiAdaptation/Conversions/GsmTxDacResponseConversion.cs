/*
 * Turns a GSM TX DAC response into a GsmTXDacResponse. The first word must be block id 0x100C;
 * otherwise the method traces an error and throws InvalidDataException. It skips the length word,
 * then fills status, info, band and channel from the words at offsets 4, 6, 8 and 10. Only these
 * first 12 bytes are read, and anything after them is ignored.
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
    public class GsmTxDacResponseConversion :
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
            if (blockId != 0x100C)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, blockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            //Subblockd length
            HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // The response starts empty and is filled through its properties, unlike the RX align
            // and RX IQ parsers, which pass their values to a constructor.
            var gsmTxDacResponse = new GsmTXDacResponse();

            //Status
            gsmTxDacResponse.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Info
            gsmTxDacResponse.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //RFBand
            gsmTxDacResponse.RFBand = (GsmBand)(UInt16)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Channel
            gsmTxDacResponse.Channel = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
          
            // The channel read is not followed by an index step because nothing else is parsed. A
            // buffer shorter than 12 bytes makes the indexing throw IndexOutOfRangeException.
            return gsmTxDacResponse;
        }
    }
}
