/*
 * Parses one response subblock from a byte array into an ALSWaitResponse. It first reads and
 * checks the two-byte id, then skips the two-byte length word, then reads Status, Info and
 * LastSample in that order from fixed offsets. A mismatched id is logged and raised as
 * InvalidDataException before any payload byte is read.
 */
using System;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ALSWaitResponseConversion : INta2ResponseSubblockConverter
    {

        /// <summary>
        /// Reassigned at the start of every ToResponseSublock call, so it only holds the trace
        /// source of the latest call.
        /// </summary>
        MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Initialize trace
            MethodBase methodInfo = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);

            // Log trace
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            #region Get value bytes

            UInt32 byteCount = 0;

            // sb id
            UInt16 SBID = HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;

            if (SBID != (UInt16)SubBlockId.ALS_WAIT_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, SBID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // sb len
            Convert.ToInt32(HelperFunctions.UMsLsToWord(bytes[byteCount], bytes[byteCount + 1]));
            byteCount += 2;

            #endregion

            ALSWaitResponse sub = new ALSWaitResponse();

            #region Set values to sub block
            // Payload layout after the 4-byte header is Status at offsets 4-5, Info at 6-7 and
            // LastSample at 8-11. An array shorter than 12 bytes makes the indexing throw
            // IndexOutOfRangeException.
            sub.Status = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.Info = (int)HelperFunctions.MsLsToWord(bytes[byteCount], bytes[byteCount + 1]);
            byteCount += 2;
            sub.LastSample = (UInt32)HelperFunctions.fourBytesToInt32(
                bytes[byteCount], bytes[byteCount + 1], bytes[byteCount + 2], bytes[byteCount + 3]);
            #endregion

            return sub;

        }

    }
}
