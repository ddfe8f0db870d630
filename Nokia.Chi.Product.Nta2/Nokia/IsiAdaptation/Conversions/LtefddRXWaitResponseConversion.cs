/*
 * Parses an LTE FDD RX wait response, which has the same layout as the RSSI response. It verifies
 * the id, skips the length, then reads signed status and info, band, unsigned channel and a signed
 * RSSI value at bytes 12–13. The array must hold at least 14 bytes or indexing throws
 * IndexOutOfRangeException.
 */
using System;
using System.IO;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtefddRXWaitResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // For Tracing
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int index = 0;

            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            
            // A mismatched id is traced and raised as InvalidDataException before any response
            // object is created.
            if (subblockId != (ushort)MessageSubBlock_PS_LTEFDD_CAL_RESP.RX_WAIT_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Read only to advance index past the length word.
            UInt16 subblockLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            var responseSubBlock = new LtefddRXWaitResponse();
            responseSubBlock.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            responseSubBlock.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // Passing through ushort gives the enum the raw 0..65535 value rather than a
            // sign-extended negative.
            responseSubBlock.RFBand =
                (LteBand)(UInt16)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            responseSubBlock.LteChannel = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            
            // This is the final field, so index is not advanced and trailing bytes are ignored.
            responseSubBlock.RSSIValue = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            
            return responseSubBlock;
        }
    }
}
