using System;
using System.Linq;
using System.IO;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts Isi messages to the WcdmaTxDacResponse format.
    /// Also makes sanity checks on the received bytes.
    /// </summary>
    public class WcdmaTxDacResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Reassigned at the start of every conversion call.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts Isi to WcdmaTxDacResponse
        /// </summary>
        /// <param name="bytes">Input bytes from Isi</param>
        /// <returns>WcdmaTxDacResponse</returns>
        /// <exception cref="System.IO.InvalidDataException">
        /// Thrown if subblock id doesn't match to the TX DAC response
        /// </exception>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int indexer = 0;

            //checks if the parameter ID is correct
            UInt16 parameterID = HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;
            // Any id other than 0x1016 is logged and rejected before a response object is created.
            if (parameterID != 0x1016)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, parameterID);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }

            // Bytes 2-3 are stepped over so that status starts at offset 4.
            HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            //Format into cws response object.
            WcdmaTXDacResponse wcdmaResponse = new WcdmaTXDacResponse();
            wcdmaResponse.Status = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            wcdmaResponse.Info = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            // Cast through UInt16 so the enum receives the raw 16-bit pattern, not a negative
            // number.
            wcdmaResponse.RFBand = (WcdmaBand)(UInt16)HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            // This is the last field, at offsets 10-11. The input needs at least 12 bytes, or
            // array indexing throws IndexOutOfRangeException.
            wcdmaResponse.Channel = HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);

            return wcdmaResponse;
        }
    }
}
