/*
 * Builds the byte image of an RX frequency compensation calibration request subblock for an ISI
 * message. ToIsiMessage writes an 8-byte header (subblock ID, total length, two zero bytes, point
 * count) and then one 12-byte record per declared point. Zero records pad the output when the
 * request holds fewer points than it declares, so the array size and the header's length field
 * both equal 8 + 12 × NumberOfPoints.
 */
using System;
using System.Linq;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.IsiAdaptation.DataModel.Fields;
using Nokia.IsiAdaptation.DataModel.Frames;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GsmRxFreqCompCalibRequestConversion : INta2SubblockConverter
    {
        /*
        RX Frequency Compensation Calibration Request
        ---------------------------------------------
        Field Name  | Size in Bytes | Value/Description
        ----------- | ------------- | ---------------------------
        SB-ID       | 2             | SB_GSM_RX_FREQ_COMP_CALIB_REQ
        Len         | 2             | subblock length
        Reserved1   | 2             | Must be set to zero
        NPoints     | 1             | Number of points in the structure
        Points
        Filler      | 3             | Must be set to zero
        Points      | NPoints * 12  | Point array
        */

        //trace source
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var methodBase = MethodBase.GetCurrentMethod();
            // The trace field is replaced on every call and here only logs a verbose entry
            // message.
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // The cast throws InvalidCastException for any other subblock type, so only this
            // request type may be routed here.
            var rxFreq = (GsmRXFreqCompCalibRequest)subblock;
            //subblock length = SB-ID(2) + T(2) + R(2) + NP(1) + F(3) + Points(12 * NumberOfPoints)
            var length = (ushort)(8 + 12 * rxFreq.NumberOfPoints);
            // Example: NumberOfPoints = 3 gives 8 + 36 = 44 bytes, while NumberOfPoints = 0 yields
            // the bare 8-byte header and the loop below never runs.
            var isiBytes = new byte[length];
            isiBytes[0] = HelperFunctions.MsOfWord((ushort)GsmSubBlockSpecificId.SB_GSM_RX_FREQ_COMP_CALIB_REQ);
            isiBytes[1] = HelperFunctions.LsOfWord((ushort)GsmSubBlockSpecificId.SB_GSM_RX_FREQ_COMP_CALIB_REQ);
            isiBytes[2] = HelperFunctions.MsOfWord(length);
            isiBytes[3] = HelperFunctions.LsOfWord(length);
            //reserved1
            isiBytes[4] = 0;
            isiBytes[5] = 0;
            // The point count takes a full 16-bit word in bytes 6–7, Ms byte first.
            isiBytes[6] = HelperFunctions.MsOfWord(rxFreq.NumberOfPoints);
            isiBytes[7] = HelperFunctions.LsOfWord(rxFreq.NumberOfPoints);
            int i = 8;
            // NumberOfPoints, not the size of Points, fixes how many records are written, and
            // entries past that count are ignored.
            for (int num = 0; num < rxFreq.NumberOfPoints; num++)
            {
                // Each record is Time in four bytes from high to low, then RFBand, Channel,
                // RFSignalPath and Level in two bytes each, Ms byte first. Convert.ToUInt16 throws
                // OverflowException for a numeric Channel outside 0–65535.
                if (num < rxFreq.Points.Count())
                {
                    //time
                    isiBytes[i++] = HelperFunctions.HiByteOfDWord(rxFreq.Points[num].Time);
                    isiBytes[i++] = HelperFunctions.HMidByteOfDWord(rxFreq.Points[num].Time);
                    isiBytes[i++] = HelperFunctions.LMidByteOfDWord(rxFreq.Points[num].Time);
                    isiBytes[i++] = HelperFunctions.LoByteOfDWord(rxFreq.Points[num].Time);
                    //rfBand
                    isiBytes[i++] = HelperFunctions.MsOfWord((ushort)rxFreq.Points[num].RFBand);
                    isiBytes[i++] = HelperFunctions.LsOfWord((ushort)rxFreq.Points[num].RFBand);
                    //channel
                    var word = Convert.ToUInt16(rxFreq.Points[num].Channel);
                    isiBytes[i++] = HelperFunctions.MsOfWord(word);
                    isiBytes[i++] = HelperFunctions.LsOfWord(word);
                    //rfPath
                    isiBytes[i++] = HelperFunctions.MsOfWord((ushort)rxFreq.Points[num].RFSignalPath);
                    isiBytes[i++] = HelperFunctions.LsOfWord((ushort)rxFreq.Points[num].RFSignalPath);
                    //level
                    isiBytes[i++] = HelperFunctions.MsOfWord(rxFreq.Points[num].Level);
                    isiBytes[i++] = HelperFunctions.LsOfWord(rxFreq.Points[num].Level);
                }
                else
                {
                    //fill zeroes instead a Point
                    isiBytes[i++] = 0;
                    // A missing point becomes twelve zero bytes, which keeps record n at offset 8
                    // + 12 × n. Example: NumberOfPoints = 2 with one entry fills bytes 8–19 from
                    // it and bytes 20–31 with zeros.
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                    isiBytes[i++] = 0;
                }
            }//end for num
            return isiBytes;
        }
    }
}
