/*
 * Parses an AFC calibration response subblock into a WcdmaRXAfcCalibResponse. The id (which must
 * be 4259) and length come first, then status, info, frequency error, RSSI and a word count at
 * offsets 4 through 12. That many unsigned data words follow from offset 14. Values are collected
 * into locals and copied onto the result only after the whole buffer has been read.
 */
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.IO;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxAfcResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        #region INta2ResponseSubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int i = 0;
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            if (subblockId != 4259)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodInfo.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // The length word is read only to advance past it and is not checked.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            short status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            short info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;

            #region AFC and RSSI handling

            short frequencyError = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            short rssi = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;

            #endregion
            // dataLen counts 2-byte words: a value of 2 reads bytes 14-17, so the buffer needs at
            // least 18 bytes. A zero or negative count reads none.
            short dataLen = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            List<ushort> data = new List<ushort>();
            for (int j = 0; j < dataLen; j++)
            {
                data.Add(HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]));
                i += 2;
            }

            WcdmaRXAfcCalibResponse wcdmaRXAfcCalibResponse = new WcdmaRXAfcCalibResponse();
            (wcdmaRXAfcCalibResponse as ResponseSubBlock).Status = (int)status;
            (wcdmaRXAfcCalibResponse as ResponseSubBlock).Info = (int)info;
            // Status and info go through the ResponseSubBlock base; the frequency error and RSSI
            // keep their signed values.
            wcdmaRXAfcCalibResponse.FrequencyError = frequencyError;
            wcdmaRXAfcCalibResponse.RSSI_dBm = rssi;
            wcdmaRXAfcCalibResponse.Data = data;

            return wcdmaRXAfcCalibResponse;

        }

        #endregion

    }
}
