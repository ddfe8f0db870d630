using System;
using System.Collections.Generic;
using System.IO;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class represents the RX Sync Response in adaptation area -> transfer Response subblock from binary view to object.
    /// </summary>
    public class TdscdmaRxSyncResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        /// <summary>
        /// convert the binary view to rx sync response object.
        /// </summary>
        /// <param name="bytes">Byte message</param>
        /// <returns>returned message - RX Sync Response Object</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int nOffset = 0;

            // TDSCDMA_RX_SYNC_RESP
            UInt16 uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            if (uint16Temp != 0x1095)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, uint16Temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sub block length. No varying subblocks received with response. Actual work done with values in NTA subblock (here padding is needed).
            uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;

            Int16 statuse = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            Int16 info = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;

            // The count is signed, so zero or 0x8000 and above leaves Data empty. Otherwise the
            // buffer needs 10 + 2 * count bytes, e.g. 14 for 2 levels, or indexing throws.
            Int16 levelsArraySize = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            List<UInt16> levels = new List<ushort>();
            for (int i = 0; i < levelsArraySize; i++)
            {
                levels.Add(HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]));
                nOffset++;
            }

            TdScdmaRXSyncResponse SynResponse = new TdScdmaRXSyncResponse();
            SynResponse.Status = statuse;
            SynResponse.Info = info;
            SynResponse.Data = levels;

            return SynResponse;


        }
    }
}
