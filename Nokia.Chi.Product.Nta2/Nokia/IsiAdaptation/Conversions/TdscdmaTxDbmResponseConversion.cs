/*
 * Parses a TDSCDMA TX DBM response subblock into a TdScdmaTXDbmResponse, using the same layout as
 * the DAC response but with id 0x101E. The id and length words come first, then the status, info,
 * band and channel words at offsets 4, 6, 8 and 10, so at least 12 bytes must be present.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to generate TdScdmaTXDbmResponse NTA subblock class from isi message.
    /// </summary>
    public class TdscdmaTxDbmResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int nOffset = 0;

            // TDSCDMA_TX_DBM_RESP
            UInt16 uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            // A wrong id is traced as an error and raised as InvalidDataException before any field
            // is read.
            if (uint16Temp != 0x101E)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, uint16Temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sub block length. No varying subblocks received with response. Actual work done with values in NTA subblock (here padding is needed).
            uint16Temp = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            // The length word is only skipped; the field positions are fixed whatever its value.
            nOffset++;

            var subBlockResult = new TdScdmaTXDbmResponse();
            subBlockResult.Status = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            subBlockResult.Info = HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            // The signed word is cast to UInt16 before conversion to TdScdmaBand.
            subBlockResult.RFBand = (TdScdmaBand)(UInt16)HelperFunctions.MsLsToWord(bytes[nOffset], bytes[++nOffset]);
            nOffset++;
            // Like every paired read, this takes bytes[nOffset] and then bytes[nOffset + 1],
            // because C# evaluates arguments left to right.
            subBlockResult.Channel = HelperFunctions.UMsLsToWord(bytes[nOffset], bytes[++nOffset]);
            return subBlockResult;
        }
    }
}
