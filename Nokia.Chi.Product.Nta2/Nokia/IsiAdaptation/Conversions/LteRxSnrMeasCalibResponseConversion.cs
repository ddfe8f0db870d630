/*
 * Turns an LTE RX SNR measurement response byte array into an LteRXSnrResponse. ToResponseSublock
 * checks the first word against a fixed id, then reads status, info, SNR and IQ difference. An
 * optional count follows, then that many error words, which are stored as Data. A mismatched id is
 * traced and thrown as InvalidDataException.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// LTE_RX_SNR_MEAS_RESP message converter class
    /// </summary>
    public class LteRxSnrMeasCalibResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// SWBP trace api
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// this method converts bytes to subblock
        /// </summary>
        /// <param name="bytes">number(s) which indicate(s) message content.</param>
        /// <returns>resposible subblock</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int index = 0;
            // Twelve header bytes are read without a length check, so any shorter array throws on
            // indexing.
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index = index + 2;
            // Only 0x10B5 is accepted here, and parsing stops on any other id.
            if (subblockId != 0x10B5)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            ushort messageLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index = index + 2;

            // Status and info are signed shorts, while the id uses the unsigned helper.
            short status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index = index + 2;
            short info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index = index + 2;
            // SNR at bytes 8–9 and the difference at bytes 10–11 are read as signed values, like
            // status and info.
            short snr = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index = index + 2;
            short diff = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index = index + 2;
            
            //get non-mandatory
            short noOfFrequencyChannels = 0;
            // The optional count starts at byte 12, so it is read only when the array holds at
            // least 14 bytes, and a 12-byte array gives an empty Data list.
            if (bytes.Length >= index + 2)
            {
                noOfFrequencyChannels = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
                index = index + 2;
            }

            System.Collections.Generic.List<ushort> errors = new List<ushort>();
            // Error words follow the count from byte 14: a count of 3 reads bytes 14–19, and a
            // negative count reads nothing.
            for (int i = 0; i < noOfFrequencyChannels; i++)
            {
                errors.Add(HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]));
                index = index + 2;
            }

            LteRXSnrResponse lteRxSyncResponse = new LteRXSnrResponse();
            lteRxSyncResponse.Status = status;
            lteRxSyncResponse.Info = info;
            lteRxSyncResponse.SNR = snr;
            lteRxSyncResponse.IQDifference = diff;
            lteRxSyncResponse.Data = errors;
            return lteRxSyncResponse;
        }//end convert
    }//end class
}//end namespace
