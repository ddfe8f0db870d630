/*
 * Turns a GSM RX align response buffer into a GsmRXAlignResponse by reading consecutive two-byte
 * words from offset 0. The first word must be block id 0x103E; otherwise the method traces an
 * error and throws InvalidDataException. The length word is read and dropped, status and info are
 * read as signed words, and then an unsigned count says how many unsigned values follow. Only that
 * count limits the reading, so any bytes after the last value are ignored.
 */
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    
    using global::Nokia.Marvin.Utilities;

    using global::Nokia.NtaBlockLibrary;
    
    
    /// <summary>
    /// This class will convert AB5300 NTA ISI messages to NTA subblocks 
    /// </summary>
    public class GsmRxAlignResponseConversion :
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
            // The trace source is rebuilt on every call, named after the declaring type's
            // namespace, and both the verbose entry and the error path below write to it.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int index = 0;
            UInt16 blockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            if (blockId != 0x103E)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, blockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            //Subblock length
            HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Status
            var status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Info
            var info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //IQ Value amount
            var amount = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            var values = new List<UInt16>();

            // Each value takes two bytes after the ten-byte header, so an amount of 3 reads bytes
            // 10-11, 12-13 and 14-15, and a buffer shorter than 10 + 2 × amount bytes makes the
            // indexing throw IndexOutOfRangeException.
            for (int i = 0; i < amount; i++)
            {
                values.Add(HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]));
                index += 2;
            }           

            var response = new GsmRXAlignResponse(status, info, values);
            return response;
        }
    }
}
