/*
 * Serializes a WcdmaRXSyncRequest into a 12-byte header plus NumberOfPoints 12-byte point records.
 * The header holds the subblock id, the length, a four-byte Timeout, two padding bytes and the
 * point count, so records start at offset 12 rather than 8. As in the calibration encoders,
 * NumberOfPoints drives the loop: missing entries in Points become zero records and extra entries
 * are skipped.
 */
using System;
using System.Linq;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxSyncRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Rebuilt on each call from the declaring type's namespace; only the entry message uses
        /// it.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose(
                "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // A non-matching runtime type throws InvalidCastException; a null subblock throws
            // NullReferenceException when NumberOfPoints is read.
            var subblockRxGainCalibRequest = (WcdmaRXSyncRequest)subblock;
            // 12 + 12 × N, so 2 points give 36. The ushort cast wraps past 65535; 5461 points give
            // 65544, which becomes 8, and the padding write at index 8 throws
            // IndexOutOfRangeException.
            ushort MESSAGE_SIZE = (ushort)(12 + 12 * subblockRxGainCalibRequest.NumberOfPoints);
            var isimessage = new byte[MESSAGE_SIZE];

            //Subblock ID
            isimessage[0] = HelperFunctions.MsOfWord((ushort)0x10A0);
            isimessage[1] = HelperFunctions.LsOfWord((ushort)0x10A0);

            //Subblock length
            isimessage[2] = HelperFunctions.MsOfWord(MESSAGE_SIZE);
            isimessage[3] = HelperFunctions.LsOfWord(MESSAGE_SIZE);

            //timeout
            isimessage[4] = HelperFunctions.HiByteOfDWord((uint)subblockRxGainCalibRequest.Timeout);
            isimessage[5] = HelperFunctions.HMidByteOfDWord((uint)subblockRxGainCalibRequest.Timeout);
            isimessage[6] = HelperFunctions.LMidByteOfDWord((uint)subblockRxGainCalibRequest.Timeout);
            isimessage[7] = HelperFunctions.LoByteOfDWord((uint)subblockRxGainCalibRequest.Timeout);

            //Padding
            isimessage[8] = 0x00;
            isimessage[9] = 0x00;

            //Number Of points
            isimessage[10] = HelperFunctions.MsOfWord(subblockRxGainCalibRequest.NumberOfPoints);
            isimessage[11] = HelperFunctions.LsOfWord(subblockRxGainCalibRequest.NumberOfPoints);

            //Points (num of points * 12 bytes)
            int i = 12;
            // With NumberOfPoints = 2 and one Point, the real record fills 12..23 and a zero
            // record fills 24..35. Points.Count() is evaluated on each pass.
            for (
                var j = 0;
                j < subblockRxGainCalibRequest.NumberOfPoints;
                j++)
            {
                //if points is not empty
                if (j < subblockRxGainCalibRequest.Points.Count())
                {
                    //Time
                    isimessage[i++] = HelperFunctions.HiByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);
                    isimessage[i++] = HelperFunctions.HMidByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);
                    isimessage[i++] = HelperFunctions.LMidByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);
                    isimessage[i++] = HelperFunctions.LoByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);

                    //RFBand
                    isimessage[i++] = HelperFunctions.MsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFBand);
                    isimessage[i++] = HelperFunctions.LsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFBand);

                    //RFChannel
                    var rfChannel = Convert.ToUInt16(subblockRxGainCalibRequest.Points[j].Channel);
                    // Convert.ToUInt16 throws OverflowException for a numeric channel outside
                    // 0..65535, aborting the whole message.
                    isimessage[i++] = HelperFunctions.MsOfWord(rfChannel);
                    isimessage[i++] = HelperFunctions.LsOfWord(rfChannel);

                    //RFSignalPath
                    isimessage[i++] = HelperFunctions.MsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFSignalPath);
                    isimessage[i++] = HelperFunctions.LsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFSignalPath);

                    //Level
                    isimessage[i++] = HelperFunctions.MsOfWord(subblockRxGainCalibRequest.Points[j].Level);
                    // Each branch advances i by 12, so record j always starts at 12 + 12 × j.
                    isimessage[i++] = HelperFunctions.LsOfWord(subblockRxGainCalibRequest.Points[j].Level);
                }
                else //points are all empty
                {
                    //fullfill with empty points
                    //Time
                    isimessage[i++] = 0x00;
                    // The array is zeroed on creation; these writes mainly advance i across the
                    // 12-byte record.
                    isimessage[i++] = 0x00;
                    isimessage[i++] = 0x00;
                    isimessage[i++] = 0x00;

                    //RFBand
                    isimessage[i++] = 0x00;
                    isimessage[i++] = 0x00;

                    //Channel
                    isimessage[i++] = 0x00;
                    isimessage[i++] = 0x00;

                    //RFSignalPath
                    isimessage[i++] = 0x00;
                    isimessage[i++] = 0x00;

                    //Level
                    isimessage[i++] = 0x00;
                    isimessage[i++] = 0x00;
                }
            }
            // When the size did not wrap, i equals MESSAGE_SIZE here.
            return isimessage;
        }
    }
}
