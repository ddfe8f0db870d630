using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.IsiAdaptation.DataModel.Fields;
using Nokia.IsiAdaptation.DataModel.Frames;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Parses the RX gain calibration response subblock; every multi-byte field is read most
    /// significant byte first.
    /// </summary>
    public class GsmRxGainResponseConversion : INta2ResponseSubblockConverter
    {
        /*
        Rx Gain Calibration Response
        ----------------------------
        Field Name  | Size in Bytes | Value/Description
        ----------- | ------------- | ----------------------------------------------------------------------------------------
        SB-ID       | 2             | SB_GSM_RX_GAIN_CALIB_RESP
        T           | 2             | bits 0-5: byte length of a subblock including header
                    |               | bits 7-15: time offset
        Status      | 2             | bits 0-3: status code - invalid parameter value, access denied, abortion
                    |               | bits 4-15: Info, not used at the moment
        Size        | 2             | Array size
        GainCode    | Size * 2      | Gain codes of all RX path gain states. The order of codes are:
                    |               | index 0 ~ gain state 0
                    |               | index 1 ~ gain state 1
                    |               | index 2 ~ gain state 2
                    |               | index 3 ~ gain state 3
                    |               | The valid gain code range is 0x00–0xFF
        */
        //trace source
        private MarvinTraceSource trace;
        /// <summary>
        /// bytes must hold at least 10 + 2 * Size bytes, or indexing throws
        /// IndexOutOfRangeException; trailing bytes are ignored.
        /// </summary>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            var methodBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            int position = 0;

            //check subblock id
            var subBlockId = HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;
            // A different subblock id aborts the parse with InvalidDataException before any other
            // field is read.
            if (subBlockId != (ushort)GsmSubBlockSpecificId.SB_GSM_RX_GAIN_CALIB_RESP)
            { 
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", 
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subBlockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            //Length and time offset
            var lenAndTimeOffset = HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]);
            //length = lenAndTime & 0b 0011 1111 (BIN) = 63
            //time   = lenAndTime >> 6            (DEC)
            position += 2;

            //Status
            var status = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;

            //Info
            var info = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;

            //GainCode - RX gain values of all RX path gain states
            var dataArrayLength = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            // Size is a signed word, so a value of 0x8000 or more gives a negative count and an
            // empty Data list.
            position += 2;
            var isiOffset = new List<ushort>();
            // Codes keep wire order, so index n holds the code for gain state n; e.g. Size 4 reads
            // bytes 10–17.
            for (int i = 0; i < dataArrayLength; i++)
            {
                isiOffset.Add(HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]));
                position += 2;
            }//end for i

            var response = new GsmRXGainCalibResponse();
            response.Status = status;
            response.Info = info;
            response.Data = isiOffset;
            return response;
        }
    }
}
