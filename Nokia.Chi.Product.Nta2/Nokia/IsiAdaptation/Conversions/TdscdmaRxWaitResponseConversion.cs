/*
 * Parses a received TdScdmaRXWaitResponse subblock. It checks the id word, skips the length word,
 * then reads status, info, band, channel and one RSSI value into a new response object. The layout
 * is fixed and no count is read, so the input must hold at least 14 bytes, or indexing throws
 * IndexOutOfRangeException.
 */
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity;
using Nokia.NtaBlockLibrary;
using System.IO;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxWaitResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        // Converting a response from phone into something the application will know how to use.
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase mb = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // SUBBLOCK OFFSET INITIALIZATION
            int sbOffset = 0;

            // Subblock ID should be back as expected - Otherwise throw an exception.
            ushort temp = HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            // Only id 0x101A is accepted; other ids are traced and raise InvalidDataException.
            if (temp != 0x101A)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name,temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sublblock length
            HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;

            // Building response sublock
            // First to Status & Info
            TdScdmaRXWaitResponse rxWaitResponse = new TdScdmaRXWaitResponse();
            // Status and Info are read as signed 16-bit words and widened to int.
            rxWaitResponse.Status = (int)HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            rxWaitResponse.Info = (int)HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;

            // Now - the parameters...
            rxWaitResponse.RFBand = (TdScdmaBand)(ushort)HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            // Channel uses the unsigned reader, so its full 0 to 65535 range survives.
            rxWaitResponse.Channel = HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            // The RSSI value is signed and is the last field, so the offset is not advanced after
            // it.
            rxWaitResponse.RSSIValue = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);

            return rxWaitResponse;
        }
    }
}
