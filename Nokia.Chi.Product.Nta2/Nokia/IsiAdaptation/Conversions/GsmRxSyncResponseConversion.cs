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
    /// <summary>
    /// Parses an SB_GSM_RX_SYNC_RESP sub block into a GsmRXSyncResponse. Every field is a two-byte
    /// word, most significant byte first.
    /// </summary>
    public class GsmRxSyncResponseConversion : INta2ResponseSubblockConverter
    {
        /*
        RX Synchronize Response
        -----------------------
        Field Name  | Size in Bytes | Value/Description
        ----------- | ------------- | ----------------------------------------------------------------
        SB-ID       | 2             | SB_GSM_RX_SYNC_RESP
        T           | 2             | bits 0-4: len (total sub block byte length)
                    |               | bits 5-14: time
        Status      | 2             | bits 0-3: Status code
                    |               | bits 4-15: Info
        Slot        | 2             | bits 0-2: Timing slot
                    |               | bits 3-15: Reserved
        FOffset     | 4             | Average burst frequency offset from Channel
                    |               | center frequency (Hz). (2's complement)
        */
        //trace source
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            var methodBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // This is the byte offset of the next field and grows by two per word. The id, T,
            // status and info take bytes 0-7, the data count sits at 8-9, and data entries start
            // at 10.
            int position = 0;

            //check subblock id
            var subBlockId = HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;
            // The id is checked before anything else is read. Any other id is traced and rejected
            // with InvalidDataException.
            if (subBlockId != (ushort)GsmSubBlockSpecificId.SB_GSM_RX_SYNC_RESP)
            { 
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", 
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subBlockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            //Length and time offset
            var lenAndTimeOffset = HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]);
            //length = lenAndTime & 0b 0001 1111 (BIN) = 31
            //time   = lenAndTime >> 5            (DEC)
            position += 2;

            //Status
            var status = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;

            //Info
            var info = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;

            //Data array
            var dataArrayLength = HelperFunctions.MsLsToWord(bytes[position], bytes[position + 1]);
            position += 2;
            var isiOffset = new List<ushort>();
            // The count is read as a signed word, so zero or a negative count leaves Data empty.
            // An array shorter than 10 + 2 × count bytes makes the indexer throw
            // IndexOutOfRangeException.
            for (int i = 0; i < dataArrayLength; i++)
            {
                isiOffset.Add(HelperFunctions.UMsLsToWord(bytes[position], bytes[position + 1]));
                position += 2;
            }//end for i

            var response = new GsmRXSyncResponse();
            response.Status = status;
            response.Info = info;
            response.Data = isiOffset;
            return response;
        }
    }
}
