/*
 * Decodes a received sub-block into an RfCalibrationValuesStoreResponse. The bytes are read as
 * four consecutive two-byte words (id, length, status and info), and the offset moves on by two
 * after each. The id must be 0x1028. Status and info are read as signed Int16 values before the
 * response object is created and filled. Input shorter than 8 bytes makes the indexing throw
 * IndexOutOfRangeException.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Utilites;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.Reflection;
using Nokia.Marvin.Utilities;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class RfCalStoreResponseConversion : INta2ResponseSubblockConverter
    {

        /// <summary>
        /// This field is replaced on each call, so it reflects only the most recent
        /// ToResponseSublock call.
        /// </summary>
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int offset = 0;

            UInt16 sub_block_id = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            // Only id 0x1028 is accepted; any other value is traced and then thrown as
            // InvalidDataException.
            if (sub_block_id != 0x1028)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodInfo.GetCurrentMethod().DeclaringType.Name, sub_block_id);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            UInt16 sub_block_length = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            Int16 status = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;

            Int16 info = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]);

            RfCalibrationValuesStoreResponse rfResponce = new RfCalibrationValuesStoreResponse();
            rfResponce.Status = status;
            rfResponce.Info = info;

            return rfResponce;
        }

    }
}
