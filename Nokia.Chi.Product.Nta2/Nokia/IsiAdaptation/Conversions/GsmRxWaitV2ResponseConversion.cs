/*
 * Parses the reply to a wait V2 request from a byte array into a GsmRXWaitV2Response. Seven 16-bit
 * words are read in order (id, length, status, info, band, channel and RSSI value), with the
 * offset advancing 2 bytes per word. If the id is not 0x1061, the method traces an error and
 * throws InvalidDataException before it creates any object.
 */
using System.IO;
using System.Reflection;

using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GsmRxWaitV2ResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Word offsets are 0 id, 2 length, 4 status, 6 info, 8 band, 10 channel and 12 RSSI.
            // Input under 14 bytes throws IndexOutOfRangeException, and any further bytes are not
            // read.
            int offset = 0;
            // Subblock-id
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            if (subblockId != 0x1061)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                  MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            GsmRXWaitV2Response retVal = new GsmRXWaitV2Response();
            // Subblock length
            ushort subblockLength = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            retVal.Status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            retVal.Info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // The signed word is routed through ushort before it becomes a GsmBand.
            retVal.RFBand = (GsmBand)(ushort)HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            // The channel stays numeric after the ushort cast, so a word of 60 is stored as 60.
            retVal.Channel = (ushort)HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            retVal.RSSIValue = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            return retVal;
        }

        #endregion
    }
}
