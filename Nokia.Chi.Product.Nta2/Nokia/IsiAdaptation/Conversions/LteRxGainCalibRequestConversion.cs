/*
 * Serializes an LTE RX gain calibration request subblock into a byte array for an ISI message.
 * ToIsiMessage casts the subblock and sizes the array from NumberOfPoints. It writes an eight-byte
 * header, then one twelve-byte record per requested point, zero-filling records that Points has no
 * entry for. The trace field is replaced on every call and only logs a verbose entry line.
 */
using System;
using System.Linq;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// LTE_RX_GAIN_CALIB_REQ message converter class
    /// </summary>
    public class LteRxGainCalibRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// SWBP traceing api
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// This method converts subblock to bytes.
        /// </summary>
        /// <param name="subblock">request subblock object</param>
        /// <returns>Byte array containing the content of the message.</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodBase = MethodBase.GetCurrentMethod();
            // A fresh trace source named after the declaring type's namespace replaces the field
            // on each call.
            this.trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // This is a direct cast, so a subblock of any other type throws InvalidCastException
            // before any byte is written.
            LteRXGainCalibRequest lteRXGainCalibRequest = (LteRXGainCalibRequest)subblock;
            // The array holds eight header bytes plus twelve per point: NumberOfPoints 3 gives 8 +
            // 36 = 44, and that same value goes into bytes 2–3 as the length.
            ushort lSize = (ushort)(8 + 12 * lteRXGainCalibRequest.NumberOfPoints);
            byte[] bts = new byte[lSize];
            bts[0] = HelperFunctions.MsOfWord(0x10B2);
            bts[1] = HelperFunctions.LsOfWord(0x10B2);
            bts[2] = HelperFunctions.MsOfWord(lSize);
            bts[3] = HelperFunctions.LsOfWord(lSize);
            bts[4] = 0;//filler
            bts[5] = 0;//filler
            // The count written is NumberOfPoints, not the size of Points, so it matches the
            // number of records the loop emits.
            bts[6] = HelperFunctions.MsOfWord(lteRXGainCalibRequest.NumberOfPoints);//numOfMeasurements;
            bts[7] = HelperFunctions.LsOfWord(lteRXGainCalibRequest.NumberOfPoints);

            int index = 8;
            for (int i = 0; i < lteRXGainCalibRequest.NumberOfPoints; i++)
            {
                // Requested points that the list does not hold are written as all-zero records
                // below, and list entries at or past NumberOfPoints are never read.
                if (i < lteRXGainCalibRequest.Points.Count())
                {
                    bts[index++] = HelperFunctions.HiByteOfDWord(lteRXGainCalibRequest.Points[i].Time);
                    bts[index++] = HelperFunctions.HMidByteOfDWord(lteRXGainCalibRequest.Points[i].Time);
                    bts[index++] = HelperFunctions.LMidByteOfDWord(lteRXGainCalibRequest.Points[i].Time);
                    bts[index++] = HelperFunctions.LoByteOfDWord(lteRXGainCalibRequest.Points[i].Time);

                    bts[index++] = HelperFunctions.MsOfWord((ushort)lteRXGainCalibRequest.Points[i].RFBand);
                    bts[index++] = HelperFunctions.LsOfWord((ushort)lteRXGainCalibRequest.Points[i].RFBand);
                    // Convert.ToUInt16 is used rather than a cast, so a channel outside 0–65535
                    // throws instead of wrapping.
                    ushort usChannel = System.Convert.ToUInt16(lteRXGainCalibRequest.Points[i].Channel);
                    bts[index++] = HelperFunctions.MsOfWord(usChannel);
                    bts[index++] = HelperFunctions.LsOfWord(usChannel);
                    bts[index++] = HelperFunctions.MsOfWord((ushort)lteRXGainCalibRequest.Points[i].RFSignalPath);
                    bts[index++] = HelperFunctions.LsOfWord((ushort)lteRXGainCalibRequest.Points[i].RFSignalPath);

                    // Level ends the record: 4 time + 2 band + 2 channel + 2 signal path + 2 level
                    // = 12 bytes, which matches the size formula.
                    bts[index++] = HelperFunctions.MsOfWord(lteRXGainCalibRequest.Points[i].Level);
                    bts[index++] = HelperFunctions.LsOfWord(lteRXGainCalibRequest.Points[i].Level);
                }
                else
                {
                    // The array starts zeroed, so these writes only advance index by twelve,
                    // keeping it in step with the loop count.
                    bts[index++] = 0;
                    bts[index++] = 0;
                    bts[index++] = 0;
                    bts[index++] = 0;

                    bts[index++] = 0;
                    bts[index++] = 0;
                    bts[index++] = 0;
                    bts[index++] = 0;
                    bts[index++] = 0;
                    bts[index++] = 0;

                    bts[index++] = 0;
                    bts[index++] = 0;
                }

            }
            return bts;
        }
    }
}
