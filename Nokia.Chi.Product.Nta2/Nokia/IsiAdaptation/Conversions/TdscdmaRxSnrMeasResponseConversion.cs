/*
 * Parses the RX SNR measurement response sub block into a TdScdmaRXSnrResponse. ToResponseSublock
 * reads two-byte fields from offset 0: id, length, status, info, SNR, IQ difference and a data
 * count. It then reads that many unsigned words starting at offset 14. An id other than 4253 is
 * traced and thrown as InvalidDataException. Otherwise status, info, SNR, IQ difference and the
 * word list go into the response.
 */
using System;
using System.Collections.Generic;
using Nokia.Chi.TestCase.Nta2;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Connectivity.Messaging;
using System.IO;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxSnrMeasResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);


            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            int index = 0;

            // The id is checked before any other field is decoded, so a wrong block yields no
            // response object.
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            if (subblockId != 4253)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            UInt16 subblockLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            short status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            short info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // SNR and IQ difference are read as signed 16-bit values, so either can be negative.
            short snr = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            short iqDifference = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // The count is signed, so a negative value skips the loop and leaves Data empty.
            short numOfAirInterfaceData = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            List<ushort> dataList = new List<ushort>();

            // Example: a count of 2 reads words at offsets 14 and 16, so bytes must hold at least
            // 18 bytes, or indexing throws IndexOutOfRangeException.
            for (int i = 0; i < numOfAirInterfaceData; i++)
            {
                dataList.Add(HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]));
                index += 2;
            }

            // The response is built only after every field has been read, so a read that throws
            // leaves no partly filled object.
            TdScdmaRXSnrResponse response = new TdScdmaRXSnrResponse();

            response.Status = status;
            response.Info = info;
            response.SNR = snr;
            response.IqDifference = iqDifference;
            response.Data = dataList;

            return response;
        }
    }
}
