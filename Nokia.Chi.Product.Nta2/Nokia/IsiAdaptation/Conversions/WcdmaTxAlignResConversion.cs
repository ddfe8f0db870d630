using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Converts Isi messages to the WcdmaTxAlignResponse format.
    /// Also makes sanity checks on the received bytes.
    /// </summary>
    public class WcdmaTxAlignResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts Isi to WcdmaTxAlignResponse
        /// </summary>
        /// <param name="bytes">Input bytes from Isi</param>
        /// <returns>WcdmaTxAlignResponse</returns>
        /// <exception cref="System.IO.InvalidDataException">
        /// Thrown if subblock id doesn't match to the TX_ALIGN_RESP
        /// </exception>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Only this id is accepted, and it is checked before anything else is read.
            const int TX_ALIGN_RESP_ID = 0x1044;
            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int indexer = 0;

            // Checks if the parameter ID is correct
            UInt16 parameterID = HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;
            if (parameterID != TX_ALIGN_RESP_ID)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, parameterID);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }

            // Bytes 2-3 are stepped over so that status starts at offset 4.
            HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            // Format into cws response object.
            Int16 status= HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            Int16 info = HelperFunctions.MsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            // Get number of reported result values
            UInt16 resultSize = HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]);
            indexer += 2;

            // Collect result values to results list
            List<UInt16> results = new List<UInt16>();

            // resultSize unsigned words follow from offset 10, so the input needs 10 + 2 *
            // resultSize bytes; for example, 3 results need 16. A count of zero gives an empty
            // list.
            for (int i = 0; i < resultSize; i++)
            {
                results.Add(HelperFunctions.UMsLsToWord(bytes[indexer], bytes[indexer + 1]));
                indexer += 2;
            }

            // Built last because the constructor takes the finished list. Status and Info, read
            // earlier, are set afterwards.
            WcdmaTXAlignResponse wcdmaResponse = new WcdmaTXAlignResponse(results);
            wcdmaResponse.Status = status;
            wcdmaResponse.Info = info;

            return wcdmaResponse;
        }
    }
}
