/*
 * Parses a TX DAC response subblock into an LtefddTXDacResponse holding status, info, RF band and
 * LTE channel. It reads big-endian words at fixed positions: id at 0, length at 2, status at 4,
 * info at 6, band at 8 and channel at 10, so at least 12 bytes are needed.
 */
using System;
using System.IO;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtefddTXDacResponseConversion : INta2ResponseSubblockConverter
    {
        #region INta2ResponseSubblockConverter Members

        MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int bytesPointerOffset = 0;

            // subBlockId
            UInt16 subblockId = HelperFunctions.UMsLsToWord(bytes[bytesPointerOffset], bytes[bytesPointerOffset + 1]);
            bytesPointerOffset += 2;
            // Any id other than the DAC response constant is traced in hex and rejected with
            // InvalidDataException.
            if (subblockId != (UInt16)TXS_ISI_Constants.TXS_DAC_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // subBlock length / dummy
            UInt16 length = HelperFunctions.UMsLsToWord(bytes[bytesPointerOffset], bytes[bytesPointerOffset + 1]);
            bytesPointerOffset += 2;

            LtefddTXDacResponse lteSubblock = new LtefddTXDacResponse();

            // status
            lteSubblock.Status = (int)HelperFunctions.MsLsToWord(bytes[bytesPointerOffset], bytes[bytesPointerOffset + 1]);
            bytesPointerOffset += 2;

            // info
            lteSubblock.Info = (int)HelperFunctions.MsLsToWord(bytes[bytesPointerOffset], bytes[bytesPointerOffset + 1]);
            bytesPointerOffset += 2;

            // The band word is read as signed, then cast to ushort to restore its raw bit pattern
            // before it is converted to LteBand.
            lteSubblock.RFBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[bytesPointerOffset], bytes[bytesPointerOffset + 1]);
            bytesPointerOffset += 2;

            // Channel is the last field and is read unsigned; the offset is not advanced after it.
            lteSubblock.LteChannel = HelperFunctions.UMsLsToWord(bytes[bytesPointerOffset], bytes[bytesPointerOffset + 1]);

            return lteSubblock;
        }

        #endregion
    }
}
