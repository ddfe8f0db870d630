/*
 * Decodes a 0x1c04 response subblock into a GpsRXCnoResponse, reading Status, Info and CNO as two
 * byte words after the four byte header of id and length.
 */
using System;
using System.IO;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GpsRXCnoResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts messages to subblock.
        /// </summary>
        /// <param name="bytes">Device-Host messages</param>
        /// <returns>Subblock for Block-NTA</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            // A new trace source is created on every call.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            uint sb_inds = 0;
            // The id is read unsigned; any value other than 0x1c04 throws InvalidDataException
            // before any field is read.
            UInt16 sbId = HelperFunctions.UMsLsToWord(bytes[sb_inds], bytes[sb_inds + 1]);
            sb_inds = sb_inds + 2;
            if (sbId != 0x1c04)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, sbId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            // The length is read only to step past it; the field offsets are fixed.
            UInt16 subblockLength = HelperFunctions.UMsLsToWord(bytes[sb_inds], bytes[sb_inds + 1]);
            sb_inds = sb_inds + 2;

            GpsRXCnoResponse gps_RX_Cno_resp = new GpsRXCnoResponse();
            // Status, Info and CNO sit at offsets 4, 6 and 8, so the array must hold at least 10
            // bytes or indexing throws IndexOutOfRangeException.
            gps_RX_Cno_resp.Status = HelperFunctions.MsLsToWord(bytes[sb_inds], bytes[sb_inds + 1]);
            sb_inds = sb_inds + 2;
            gps_RX_Cno_resp.Info = HelperFunctions.MsLsToWord(bytes[sb_inds], bytes[sb_inds + 1]);
            sb_inds = sb_inds + 2;
            gps_RX_Cno_resp.CNO = HelperFunctions.MsLsToWord(bytes[sb_inds], bytes[sb_inds + 1]);

            return gps_RX_Cno_resp;
        }
    }
}
