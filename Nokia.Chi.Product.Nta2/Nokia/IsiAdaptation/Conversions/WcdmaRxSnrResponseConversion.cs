/*
 * Parses an SNR response subblock into a WcdmaRXSnrResponse. The id (which must be 4265), length,
 * status, info, SNR, a second signed word and a word count sit at offsets 0 through 12. That many
 * unsigned data words follow from offset 14. All fields are read into locals, then copied onto a
 * new result.
 */
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.IO;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxSnrResponseConversion : INta2ResponseSubblockConverter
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
            // A wrong id is logged in hex and raises InvalidDataException.
            if (subblockId != 4265)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodInfo.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // The length word is read only to advance past it.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            short status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            short info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            short snr = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            // The word at offset 10 is held in the local rssi but stored below as IqDifference.
            short rssi = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            short dataLen = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]); i += 2;
            List<ushort> data = new List<ushort>();
            // Each data word takes 2 bytes, so a dataLen of 4 needs bytes 14-21. A count larger
            // than the buffer allows throws IndexOutOfRangeException.
            for(int j=0; j < dataLen; j++)
            {
                data.Add(HelperFunctions.UMsLsToWord(bytes[i],bytes[i+1]));
                i+=2;
            }

            WcdmaRXSnrResponse wcdmaRXSnrResponse = new WcdmaRXSnrResponse();
            (wcdmaRXSnrResponse as ResponseSubBlock).Status = (int)status;
            (wcdmaRXSnrResponse as ResponseSubBlock).Info = (int)info;
            wcdmaRXSnrResponse.SNR = snr;
            wcdmaRXSnrResponse.IqDifference = rssi;
            wcdmaRXSnrResponse.Data = data;

            return wcdmaRXSnrResponse;

        }

        #endregion

    }
}
