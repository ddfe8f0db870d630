/*
 * Parses the reply to an LTE TDD TX dBm request from a byte array into an LtetddTXDbmResponse. The
 * method reads six 16-bit words at a running offset: id, length, status, info, band and channel.
 * If the id is not 0x10FB, the method logs it and throws InvalidDataException. Otherwise it fills
 * and returns the response, keeping the channel as an unsigned number.
 */
using System.Reflection;
using System.IO;

using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddTXDbmResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Word offsets are 0 id, 2 length, 4 status, 6 info, 8 band and 10 channel. Input
            // shorter than 12 bytes throws IndexOutOfRangeException, and longer input is not read
            // past 12.
            int offset = 0;
            // Subblock-id
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            if (subblockId != 0x10FB)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                  MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            // Subblock length
            ushort subblockLength = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            LtetddTXDbmResponse retVal = new LtetddTXDbmResponse();

            retVal.Status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            retVal.Info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // The band word is read signed and passed through ushort before it becomes an LteBand.
            retVal.RFBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            // The channel is read with the unsigned helper, so a word such as 0x9C40 stays 40000.
            // The offset is not advanced here because nothing follows.
            retVal.LteChannel = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);

            return retVal;
        }

        #endregion

    }
}
