/*
 * Parses an LTE TDD RX align response subblock into an LtetddRXAlignResponse holding status, info
 * and a list of data words. A running offset reads big-endian words in order: id, length, status,
 * info and a signed count, then count data words starting at byte 10.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddRXAlignResponseConversion : INta2ResponseSubblockConverter
    {
        #region INta2ResponseSubblockConverter Members

        MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int startOffset = 0;

            // subBlockId
            UInt16 subblockId = HelperFunctions.UMsLsToWord(bytes[startOffset], bytes[startOffset + 1]);
            startOffset += 2;
            // The id must equal the TDD RX align response constant; otherwise it is traced in hex
            // and InvalidDataException is thrown.
            if (subblockId != ((UInt16)Lte_TDD_ISI_Constants.CMU200_TDDCH_RXALIGN_RESP))
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            // subBlock length / dummy
            UInt16 length = HelperFunctions.UMsLsToWord(bytes[startOffset], bytes[startOffset + 1]);
            startOffset += 2;

            // status
            Int16 status = HelperFunctions.MsLsToWord(bytes[startOffset], bytes[startOffset + 1]);
            startOffset += 2;

            // info
            Int16 info = HelperFunctions.MsLsToWord(bytes[startOffset], bytes[startOffset + 1]);
            startOffset += 2;

            // count
            Int16 count = HelperFunctions.MsLsToWord(bytes[startOffset], bytes[startOffset + 1]);
            startOffset += 2;

            //lte RXAlignResponse subblock
            LtetddRXAlignResponse lteSubblock = new LtetddRXAlignResponse();
            lteSubblock.Status = (int)status;
            lteSubblock.Info = (int)info;

            // data
            lteSubblock.Data = new List<UInt16>();
            for (int j = 0; j < count;j++)
            {
                lteSubblock.Data.Add(HelperFunctions.UMsLsToWord(bytes[startOffset], bytes[startOffset + 1]));
                startOffset += 2;
            }

            return lteSubblock;
        }

        #endregion
    }
}
