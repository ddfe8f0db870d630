/*
 * Serializes a WcdmaRXGainCalibRequest into an 8-byte header (subblock id, length, padding, point
 * count) plus NumberOfPoints 12-byte records. NumberOfPoints controls the loop: missing entries in
 * Points are written as zero records, and entries past NumberOfPoints are left out. This keeps the
 * length field equal to the array size for every message that is returned.
 */
using System;
using System.Linq;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxGainCalibRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced on every call with a trace source named after the declaring type's namespace.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose(
                "{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // A wrong runtime type throws InvalidCastException; a null subblock fails with
            // NullReferenceException on the NumberOfPoints read below.
            var subblockRxGainCalibRequest = (WcdmaRXGainCalibRequest)subblock;
            // 8 + 12 × N, so 2 points give 32. The ushort cast wraps past 65535; 5461 points
            // produce 65540, which becomes 4, and the write at index 4 throws
            // IndexOutOfRangeException.
            ushort MESSAGE_SIZE = (ushort)(8 + 12 * subblockRxGainCalibRequest.NumberOfPoints);
            var Isimessage = new byte[MESSAGE_SIZE];

            //Subblock ID
            Isimessage[0] = HelperFunctions.MsOfWord((ushort)0x10A4);
            Isimessage[1] = HelperFunctions.LsOfWord((ushort)0x10A4);

            //Subblock length
            Isimessage[2] = HelperFunctions.MsOfWord(MESSAGE_SIZE);
            Isimessage[3] = HelperFunctions.LsOfWord(MESSAGE_SIZE);

            //Padding
            Isimessage[4] = 0x00;
            Isimessage[5] = 0x00;

            //Number Of points
            Isimessage[6] = HelperFunctions.MsOfWord(subblockRxGainCalibRequest.NumberOfPoints);
            Isimessage[7] = HelperFunctions.LsOfWord(subblockRxGainCalibRequest.NumberOfPoints);

            //Points (num of points * 12 bytes)
            int i = 8;
            // For NumberOfPoints = 2 and an empty Points, both records at 8..19 and 20..31 take
            // the zero branch. Count() is re-run on each iteration.
            for (
                var j = 0;
                j < subblockRxGainCalibRequest.NumberOfPoints;
                j++)
            {
                //if points is not empty
                if (j < subblockRxGainCalibRequest.Points.Count())
                {
                    //Time
                    Isimessage[i++] = HelperFunctions.HiByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);
                    // The four Time bytes go out in the order HiByte, HMid, LMid, LoByte.
                    Isimessage[i++] = HelperFunctions.HMidByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);
                    Isimessage[i++] = HelperFunctions.LMidByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);
                    Isimessage[i++] = HelperFunctions.LoByteOfDWord(subblockRxGainCalibRequest.Points[j].Time);

                    //RFBand
                    Isimessage[i++] = HelperFunctions.MsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFBand);
                    Isimessage[i++] = HelperFunctions.LsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFBand);

                    //Channel
                    var rfChannel = Convert.ToUInt16(subblockRxGainCalibRequest.Points[j].Channel);
                    // Convert.ToUInt16 throws OverflowException for a numeric channel outside
                    // 0..65535, so the message is never returned.
                    Isimessage[i++] = HelperFunctions.MsOfWord(rfChannel);
                    Isimessage[i++] = HelperFunctions.LsOfWord(rfChannel);

                    //RFSignalPath
                    Isimessage[i++] = HelperFunctions.MsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFSignalPath);
                    Isimessage[i++] = HelperFunctions.LsOfWord((ushort)subblockRxGainCalibRequest.Points[j].RFSignalPath);

                    //Level
                    Isimessage[i++] = HelperFunctions.MsOfWord(subblockRxGainCalibRequest.Points[j].Level);
                    // Both branches move i forward by 12, keeping record j at offset 8 + 12 × j.
                    Isimessage[i++] = HelperFunctions.LsOfWord(subblockRxGainCalibRequest.Points[j].Level);
                }
                else //points are all empty
                {
                    //fullfill with empty points
                    //Time
                    Isimessage[i++] = 0x00;
                    // The array is already zero-filled; these writes mainly keep i stepping
                    // through a full 12-byte record.
                    Isimessage[i++] = 0x00;
                    Isimessage[i++] = 0x00;
                    Isimessage[i++] = 0x00;

                    //RFBand
                    Isimessage[i++] = 0x00;
                    Isimessage[i++] = 0x00;

                    //Channel
                    Isimessage[i++] = 0x00;
                    Isimessage[i++] = 0x00;

                    //RFSignalPath
                    Isimessage[i++] = 0x00;
                    Isimessage[i++] = 0x00;

                    //Level
                    Isimessage[i++] = 0x00;
                    Isimessage[i++] = 0x00;
                }
            }
            // Without size wraparound, i equals MESSAGE_SIZE at this point.
            return Isimessage;
        }
    }
}
