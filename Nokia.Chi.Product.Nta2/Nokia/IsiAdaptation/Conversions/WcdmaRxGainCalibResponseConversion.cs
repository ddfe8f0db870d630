/*
 * Parses a raw response subblock into a WcdmaRXGainCalibResponse. The offset steps through
 * two-byte fields: the id, which must match, then the length, which is skipped, then signed Status
 * and Info, a signed RSSI count, and that many unsigned RSSI words. The RSSI words are placed in
 * Data.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxGainCalibResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Recreated on each call; logs entry and any id mismatch.
        /// </summary>
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            var method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose(
                "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int offset = 0;
            // A null array throws NullReferenceException, and fewer than 2 bytes throws
            // IndexOutOfRangeException before the id can be compared.
            ushort subBlockId = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // A mismatched id is traced in hex and then rejected with InvalidDataException; no
            // later field is parsed.
            if (subBlockId != 0x10A5)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subBlockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // The length value is thrown away; parsing relies on the count field instead.
            HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            short Status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            short Info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // The buffer must hold 10 + 2 × count bytes; for 5 RSSIs that is 20, and anything
            // shorter throws IndexOutOfRangeException.
            short NumberOfRssis = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            var rssis = new List<ushort>();
            // A zero or negative count leaves Data empty; bytes after the last RSSI are not read.
            for (var i = 0; i < NumberOfRssis; ++i)
            {
                rssis.Add(HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]));
                offset += 2;
            }

            return new WcdmaRXGainCalibResponse() { Data = rssis, Status = Status, Info = Info };
        }
    }
}
