using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.IsiAdaptation.DataModel.Fields;
using Nokia.IsiAdaptation.DataModel.Frames;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GsmRxAfcResponseConversion : INta2ResponseSubblockConverter
    {
        /*
        RX AFC Calibration Response
        ---------------------------
        Field Name  | Size in Bytes | Value/Description
        ----------- | ------------- | ---------------------------------------------------------
        SB-ID       | 2             | SB_GSM_RX_AFC_CALIB_RESP
        T           | 2             | bits 0-5: len (total sub block byte length)
                    |               | bits 7-15: time
        Status      | 2             | bits 0-3: Status code errors - invalid parameter value,
                    |               | access denied, abortion
                    |               | bits 4-15: Info, not used at the moment
        AFCCode     | 2             | Automatic Frequency Control code, range 0x00–0xFFF
        */
        //trace source
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            var methodBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int position = 0;

            //check subblock id
            var subBlockId = HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;
            if (subBlockId != (ushort)GsmSubBlockSpecificId.SB_GSM_RX_AFC_CALIB_RESP)
            { 
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", 
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subBlockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            //Length and time offset
            var lenAndTimeOffset = HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]);
            //length = lenAndTime & 0b 0011 1111 (BIN) = 63
            //time   = L >> 6     (DEC)
            position += 2;

            //Status
            var status = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;

            //Info
            var info = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;

            //Data - Average burst frequency offset from Channel
            var dataArrayLength = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;
            var isiOffset = new List<ushort>();
            for (int i = 0; i < dataArrayLength; i++)
            {
                isiOffset.Add(HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]));
                position += 2;
            }//end for i

            var response = new GsmRXAfcCalibResponse();
            response.Status = status;
            response.Info = info;
            response.Data = isiOffset;
            return response;
        }
    }
}
