using System.Collections.Generic;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Parses the GSM RX SNR response subblock with id 0x1093: a 4-byte header, five signed words,
    /// then iq_count unsigned power words. The array must hold at least 14 + 2 × iq_count bytes.
    /// </summary>
    public class GsmRxSnrMeasResponseConversion : INta2ResponseSubblockConverter
    {
        // Trace source to record the logged events.
        private MarvinTraceSource trace;

        /// <summary>
        /// Function parses the ISI response message bytes to NTA response subblock object.
        /// </summary>
        /// <param name="bytes">
        /// The ISI response message as an array containing the bytes.
        /// </param>
        /// <returns>
        /// A response subblock parsed into an object.
        /// </returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Trace source to the current class.
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int b_index = 0;
            ushort profile_id = HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            // Checking the id first stops a different subblock from being read with this layout.
            if (profile_id != 0x1093)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, profile_id);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            // The length is not checked, and the loop bound comes from iq_count alone.
            HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]); // LENGTH
            b_index += 2;
            short status = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            short info = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            short snr = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            short iq_difference = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            short iq_count = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;

            // Parse the maximum allowed amount of power data
            List<ushort> power_data = new List<ushort>();
            // A zero or negative iq_count leaves the list empty rather than failing. With iq_count
            // 3, the loop reads offsets 14 to 19.
            for (int i = 0; i < iq_count; i++)
            {
                power_data.Add(HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]));
                b_index += 2;
            }

            // Every field is read before the response is built, so a short array throws without
            // returning a partial object.
            GsmRXSnrResponse gsmRXSnrResponse = new GsmRXSnrResponse();
            gsmRXSnrResponse.Status = status;
            gsmRXSnrResponse.Info = info;
            gsmRXSnrResponse.Snr = snr;
            gsmRXSnrResponse.IqDifference = iq_difference;
            gsmRXSnrResponse.Data = power_data;
            return gsmRXSnrResponse;
        }
    }
}
