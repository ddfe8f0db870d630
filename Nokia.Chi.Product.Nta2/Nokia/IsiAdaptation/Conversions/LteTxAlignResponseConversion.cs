/*
 * Parses a TX align response subblock into an LteTXAlignResponse, reading two-byte words in
 * sequence from the start of the array. The id must match or the call traces an error and throws
 * InvalidDataException. Length, status, info, a channel count and the channel list follow. The
 * list goes to the response constructor, and Status and Info are set afterwards.
 */
using Nokia.Marvin.Utilities;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteTxAlignResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Replaced with a fresh trace source on each call.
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
            if (subBlockID != 0x104C)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subBlockID);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }
            // consume length
            ushort length = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            short status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            short info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            // A count of zero or below skips the loop. For 3 channels the reads cover bytes 10
            // through 15, so the array needs at least 16 bytes or indexing throws
            // IndexOutOfRangeException.
            short numOfAlingedChannels = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            List<ushort> alignedChannels = new List<ushort>();
            for (int i = 0; i < numOfAlingedChannels; ++i)
            {
                alignedChannels.Add(HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]));
                offset += 2;
            }
            LteTXAlignResponse lteTXAlignResponse = new LteTXAlignResponse(alignedChannels);

            lteTXAlignResponse.Status = status;
            lteTXAlignResponse.Info = info;
            return lteTXAlignResponse;
        }
    }
}
