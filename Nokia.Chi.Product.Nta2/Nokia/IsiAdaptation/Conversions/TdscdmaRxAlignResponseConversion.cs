/*
 * Parses a TDSCDMA RX align response subblock into a TdScdmaRXAlignResponse. It checks the id word
 * 0x1046 and skips the length word. It then reads status, info, a signed count and that many
 * unsigned level words, at offsets 4, 6, 8 and 10 onward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.IO;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to generate TdscdmaRxAlignResponse NTA subblock class from isi message.
    /// </summary>
    public class TdscdmaRxAlignResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int nOffset = 0;

            // TDSCDMA_RX_ALIGN_RESP
            UInt16 uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            // C# evaluates arguments left to right, so each paired read takes bytes[n] and then
            // bytes[n+1] and leaves nOffset on the second byte; this increment moves it to the
            // next field.
            nOffset++;
            if (uint16Temp != 0x1046)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, uint16Temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sub block length. No varying subblocks received with response. Actual work done with values in NTA subblock (here padding is needed).
            uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            int nStatus = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            int nInfo = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            // A count of zero or less gives an empty list. A count of 3 reads bytes 10 to 15, and
            // a buffer shorter than 10 + 2 × count throws IndexOutOfRangeException.
            short nArrSize = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            List<ushort> arrActualLevelValues = new List<ushort>();
            for (int i = 0; i < nArrSize; i++)
            {
                arrActualLevelValues.Add(HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]));
                nOffset++;
            }

            TdScdmaRXAlignResponse subBlockResult = new TdScdmaRXAlignResponse(nStatus, nInfo, arrActualLevelValues);
            return subBlockResult;
        }
    }
}
