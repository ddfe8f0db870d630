/*
 * Serializes an RX gain calibration request subblock into an array whose length depends on
 * NumberOfPoints: an 8-byte head, then one 12-byte record per point. Each record holds a 32-bit
 * Time written as four bytes (HiByteOfDWord down to LoByteOfDWord), then RFBand, Channel,
 * RFSignalPath and Level as 16-bit words. NumberOfPoints, not the length of Points, decides how
 * many records are written. Missing points become zero-filled records, and points past the count
 * are ignored.
 */
using System;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Conversion for Cdma2k RX gain calibration request subblock
    /// </summary>
    public class Cdma2kRxGainCalibRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;

        /// <summary>
        /// ToIsiMessage
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            Cdma2kRXGainCalibRequest cdma2kRXGainCalibRequest = (Cdma2kRXGainCalibRequest)subblock;

            // Four Time bytes plus four 2-byte words make each point 12 bytes, so 3 points give 8
            // + 36 = 44. The sum is cast to ushort and must stay within it, which allows up to
            // 5460 points (8 + 12 × 5460 = 65528).
            ushort size = (ushort)(8 + (12 * cdma2kRXGainCalibRequest.NumberOfPoints));
            byte[] bytes = new byte[size];
            //SB header
            bytes[0] = HelperFunctions.MsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kRXGainCalib);
            bytes[1] = HelperFunctions.LsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kRXGainCalib);
            bytes[2] = HelperFunctions.MsOfWord(size);
            bytes[3] = HelperFunctions.LsOfWord(size);
            //content
            bytes[4] = 0x00;
            bytes[5] = 0x00;
            // Bytes 4 and 5 stay zero. The count written here is the same NumberOfPoints that
            // sized the array, so the declared count always matches the number of records that
            // follow.
            bytes[6] = HelperFunctions.MsOfWord(cdma2kRXGainCalibRequest.NumberOfPoints);
            bytes[7] = HelperFunctions.LsOfWord(cdma2kRXGainCalibRequest.NumberOfPoints);
            // pos walks the record area and finishes exactly at size, because each iteration
            // advances it by 12 in either branch.
            int pos = 8;
            //points
            for (int i = 0; i < cdma2kRXGainCalibRequest.NumberOfPoints; i++)
            {
                // Points.Count() is the LINQ extension and is evaluated on every iteration. A null
                // Points throws ArgumentNullException here.
                if (i < cdma2kRXGainCalibRequest.Points.Count())
                {
                    bytes[pos++] = HelperFunctions.HiByteOfDWord(cdma2kRXGainCalibRequest.Points[i].Time);
                    bytes[pos++] = HelperFunctions.HMidByteOfDWord(cdma2kRXGainCalibRequest.Points[i].Time);
                    bytes[pos++] = HelperFunctions.LMidByteOfDWord(cdma2kRXGainCalibRequest.Points[i].Time);
                    bytes[pos++] = HelperFunctions.LoByteOfDWord(cdma2kRXGainCalibRequest.Points[i].Time);

                    bytes[pos++] = HelperFunctions.MsOfWord((ushort)cdma2kRXGainCalibRequest.Points[i].RFBand);
                    bytes[pos++] = HelperFunctions.LsOfWord((ushort)cdma2kRXGainCalibRequest.Points[i].RFBand);
                    // Convert.ToUInt16 throws if a point's Channel cannot become a value from 0 to
                    // 65535.
                    ushort channel = Convert.ToUInt16(cdma2kRXGainCalibRequest.Points[i].Channel);
                    bytes[pos++] = HelperFunctions.MsOfWord(channel);
                    bytes[pos++] = HelperFunctions.LsOfWord(channel);
                    bytes[pos++] = HelperFunctions.MsOfWord((ushort)cdma2kRXGainCalibRequest.Points[i].RFSignalPath);
                    bytes[pos++] = HelperFunctions.LsOfWord((ushort)cdma2kRXGainCalibRequest.Points[i].RFSignalPath);

                    bytes[pos++] = HelperFunctions.MsOfWord(cdma2kRXGainCalibRequest.Points[i].Level);
                    bytes[pos++] = HelperFunctions.LsOfWord(cdma2kRXGainCalibRequest.Points[i].Level);
                }
                else
                {
                    // A point missing from Points still gets a 12-byte record of zeros, so the
                    // record area matches the declared count. For example, NumberOfPoints 3 with 2
                    // points leaves bytes 32 to 43 zero.
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                    bytes[pos++] = 0x00;
                }
            }
            return bytes;
        }
    }
}
