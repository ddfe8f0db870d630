/*
 * Parses a TX dBm response into an LteTXDbmResponse, reading two-byte words from byte 0. The id
 * comes first; if it does not match, the call traces an error and throws InvalidDataException.
 * Length, status, info, RF band and LTE channel follow. The array needs at least 12 bytes, or
 * indexing throws IndexOutOfRangeException.
 */
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteTxDbmResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Replaced with a new trace source on every call.
        /// </summary>
        private MarvinTraceSource trace = null;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            int offset = 0;
            // check that answer subblock is correct and consume it
            ushort subBlockID = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            if(subBlockID != 0x1038)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subBlockID);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }
            // consume length
            ushort length = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            LteTXDbmResponse lteTXDbmResponse = new LteTXDbmResponse();
            lteTXDbmResponse.Status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            lteTXDbmResponse.Info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // The signed read is cast through ushort, keeping the raw 16-bit pattern for the band:
            // 0xFFFF becomes 65535.
            lteTXDbmResponse.RFBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            lteTXDbmResponse.LteChannel = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);

            return lteTXDbmResponse;
        }
    }
}
