/*
 * Parses the variable-length reply to an LTE TDD TX align request into an LtetddTXAlignResponse.
 * After checking that the id is 0x10FF and stepping over the length word, the method reads status,
 * info and a count. It then reads that many unsigned 16-bit values into a list. The response is
 * built from the list first, and status and info are set on it afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddTXAlignResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // The fixed part is five words at offsets 0, 2, 4, 6 and 8, and the values start at
            // offset 10.
            int offset = 0;
            // Subblock-id
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            // Any other id is traced and rejected with InvalidDataException before anything else
            // is read.
            if (subblockId != 0x10FF)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                  MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            // Subblock length
            ushort subblockLength = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            short status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            short info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            // The count is read as a signed word, and a zero or negative count leaves the list
            // empty.
            short numberOfValues = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            List<ushort> values = new List<ushort>();
            // Each value takes 2 bytes, so a count of 3 reads offsets 10, 12 and 14 and needs 16
            // bytes in all. A count larger than the data provides throws IndexOutOfRangeException.
            for (int i = 0; i < numberOfValues; i++)
            {
                ushort val = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
                offset += 2;
                values.Add(val);
            }


            // The list is passed to the constructor, and status and info are assigned only after
            // the object exists.
            LtetddTXAlignResponse retVal = new LtetddTXAlignResponse(values);
            retVal.Status = status;
            retVal.Info = info;

            return retVal;
        }

        #endregion

    }
}
