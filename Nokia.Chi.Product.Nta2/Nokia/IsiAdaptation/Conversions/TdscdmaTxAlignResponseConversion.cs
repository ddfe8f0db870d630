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
    /// Class is responsible to transfer TX Alignment Response
    /// from binary presentation to TdscdmaTXAlignResponse object.
    /// </summary>
    public class TdscdmaTxAlignResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        /// <summary>
        /// convert the TX alignment response from isi message to TdscdmaTXAlignResponse object.
        /// </summary>
        /// <param name="bytes">isi message</param>
        /// <returns>TdscdmaTXAlignResponse object. The object contain Status, Info and an array list of ushort values </returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int nOffset = 0;

            // TDSCDMA_TX_ALIGN_RESP
            UInt16 uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            if (uint16Temp != 0x1048)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, uint16Temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sub block length. No varying subblocks received with response. Actual work done with values in NTA subblock (here padding is needed).
            uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;

            short status = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            short info = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;

            // The count is signed, so zero or 0x8000 and above yields an empty list. The buffer
            // must hold 10 + 2 * count bytes, e.g. 18 for 4 levels, or indexing throws.
            short txLevelsArraySize = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            List<UInt16> levels = new List<ushort>();
            for (int i = 0; i < txLevelsArraySize; ++i)
            {
                levels.Add(HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]));
                nOffset++;
            }
            TdscdmaTXAlignResponse subBlockResult = new TdscdmaTXAlignResponse(levels);
            subBlockResult.Status = status;
            subBlockResult.Info = info;
            return subBlockResult;
        }
    }
}
