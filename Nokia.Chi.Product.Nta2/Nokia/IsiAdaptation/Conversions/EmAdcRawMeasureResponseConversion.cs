/*
 * Parses an ADC raw-measure response subblock from a byte array into an EmAdcRawMeasureResponse.
 * The first word must match the expected subblock id; otherwise an error is traced and
 * InvalidDataException is thrown. After the id come length, status, info, two reserved bytes and
 * the reading count, then one eight-byte record per reading.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class EmAdcRawMeasureResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            /* declaration and default init */
            UInt32 offset = 0;             
            var subId =  HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset+1]);
            offset += 2;
            if (subId != (ushort)SubBlockId.RxEM_ADC_RawMeasure_Response)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }


            var subBlockLen = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]);
            offset += 2;
            var status = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]); offset += 2;
            var info = HelperFunctions.UMsLsToWord(bytes[offset], bytes[offset + 1]); offset += 2;
            //reserved
            offset += 2;
            
            // Readings start at offset 12, and the loop is driven only by this count. The array
            // must therefore hold at least 12 + 8 * numOfReadings bytes: 3 readings need 36, and a
            // shorter array throws IndexOutOfRangeException. A count of zero yields an empty
            // reading list.
            var numOfReadings = HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]); offset += 2;

            //Response message
            var adcReadings = new List<EmAdcReading>();
            for (int i = 0; i < numOfReadings; i++)
            {
                EmAdcReading reading = new EmAdcReading();
                // Each record is a channel word, two reserved bytes, then a four-byte result, so
                // reading i begins at 12 + 8 * i. The second advance skips the reserved pair.
                reading.ADCLogicalChannel = (EmAdcLogicalChannel)(ushort)HelperFunctions.MsLsToWord(bytes[offset], bytes[offset + 1]); offset +=2; offset += 2; // 2 bytes reserved
                reading.AdcResult = HelperFunctions.fourBytesToInt32(bytes[offset], bytes[offset + 1], bytes[offset + 2], bytes[offset + 3]);
                adcReadings.Add(reading);
                offset += 4;
            }

            //SubBlock
            var responseResult = new EmAdcRawMeasureResponse(adcReadings);
            responseResult.Status = status;
            responseResult.Info = info;

            return responseResult;
        }
    }
}
