/*
 * Parses a TX align response subblock into a Cdma2kTXAlignResponse. It reads, two bytes at a time,
 * the id, two bytes it passes over, signed status and info, a signed point count, and then one
 * unsigned word per point. A wrong id is traced as an error and rejected with InvalidDataException
 * before the rest is read.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    ///<summary>
    /// Conversion for Cdma2k TX align response subblock
    /// </summary>
    public class Cdma2kTxAlignResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Assigned a new trace source on every call; nothing else is kept between calls.
        /// </summary>
        private MarvinTraceSource trace = null;

        /// <summary>
        /// ToResponseSublock
        /// </summary>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            int pos;
            ushort subblockId;
            ushort reserved;

            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            pos = 0;
            subblockId = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;
            // Rejecting a foreign id first stops bytes of another subblock from being decoded with
            // this layout.
            if (subblockId != (ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kTXAlignResp)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            reserved = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;

            short status = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;
            short info = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;

            // The count is signed, so zero or a negative value produces an empty list.
            short numberOfPoints = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]);
            pos += 2;

            List<ushort> receivedPowerLevels = new List<ushort>();
            // Words are read from offset 10 onward. A count of 4 reads offsets 10, 12, 14 and 16
            // and needs at least 18 bytes, or IndexOutOfRangeException is thrown.
            for (int i = 0; i < numberOfPoints; i++)
            {
                receivedPowerLevels.Add(HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]));
                pos += 2;
            }

            // Unlike the RX responses, the list is handed to the constructor instead of being set
            // through a Data property. Status and info are assigned afterwards.
            Cdma2kTXAlignResponse cdma2kTXAlignResponse = new Cdma2kTXAlignResponse(receivedPowerLevels);
            cdma2kTXAlignResponse.Status = status;
            cdma2kTXAlignResponse.Info = info;
            return cdma2kTXAlignResponse;
        }
    }
}
