/*
 * Parses a received Cdma2kRXSnrResponse subblock. After checking the id word and skipping the
 * length word, it reads status, info, SNR, IQ difference and a point count as signed 16-bit words.
 * It then reads that many unsigned words into Data. Fields are taken strictly in sequence with a
 * running offset, so their order has to match the incoming layout.
 */
using System.Collections.Generic;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity;
using System.IO;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kRxSnrMeasResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase mb = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int sbOffset = 0;
            ushort temp = HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            // Only id 0x10C5 is accepted; anything else is traced and raises InvalidDataException.
            if (temp != 0x10C5)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name,temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sublblock length
            HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            short status = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            short info = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            // SNR and IQ difference sit between info and the count, so point data starts at offset
            // 14 here rather than at 10.
            short snr = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            short iqDiff = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            short pointsCount = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            List<ushort> results = new List<ushort>();
            // A zero or negative count leaves Data empty. Otherwise 14 + 2 × count bytes are
            // needed; for example, 2 points end at offset 17.
            for (int i = 0; i < pointsCount; i++)
            {
                results.Add(HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]));
                sbOffset += 2;
            }

            // The variable keeps a gain-related name but holds the SNR response returned to the
            // caller.
            var rxGainResponse = new Cdma2kRXSnrResponse();
            rxGainResponse.Status = status;
            rxGainResponse.Info = info;
            rxGainResponse.SNR = snr;
            rxGainResponse.IQDifference = iqDiff;
            rxGainResponse.Data = results;
            return rxGainResponse;
        }
    }
}
