/*
 * Turns an RX synchronize request subblock into ISI message bytes. The 8-byte header carries the
 * subblock ID, total length, the request's Timeout and the point count. It is followed by
 * NumberOfPoints records of 12 bytes, taken from Points or zero-filled. Unlike the calibration
 * requests, bytes 4–5 here are not zeros but the timeout value.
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
    public class GsmRxSyncRequestConversion : INta2SubblockConverter
    {
        /*
        RX Synchronize Request
        ----------------------
        Field Name  | Size in Bytes | Value/Description
        ----------- | ------------- | --------------------------------------------------------
        SB-ID       | 2             | SB_GSM_RX_SYNC_REQ
        Len         | 2             | subblock length (bytes)
        Timeout     | 2             | Timeout setting for L1 response. Default value is 0xFFFF.
        NPoints     | 1             | Number of points in the structure Points
        Filler      | 3             | Filler, must be set to 0
        Points      | NPoints*12    | Array of Points
        */

        //trace source
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            var methodBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // Passing a subblock that is not a GsmRXSyncRequest makes this cast throw
            // InvalidCastException.
            var rxSync = (GsmRXSyncRequest)subblock;
            //subblock length = SB-ID(2) + T(2) + Timeout(2) + NP(1) + F(3) + Points(12 * NumberOfPoints)
            var length = (ushort)(8 + 12 * rxSync.NumberOfPoints);
            // Example: two points give 8 + 2 × 12 = 32 bytes, and that 32 is also what bytes 2–3
            // report.
            var isiBytes = new byte[length];
            isiBytes[0] = HelperFunctions.MsOfWord((ushort)GsmSubBlockSpecificId.SB_GSM_RX_SYNC_REQ);
            isiBytes[1] = HelperFunctions.LsOfWord((ushort)GsmSubBlockSpecificId.SB_GSM_RX_SYNC_REQ);
            isiBytes[2] = HelperFunctions.MsOfWord(length);
            isiBytes[3] = HelperFunctions.LsOfWord(length);
            // Timeout is copied as given, Ms byte first; no default is substituted here.
            isiBytes[4] = HelperFunctions.MsOfWord(rxSync.Timeout);
            isiBytes[5] = HelperFunctions.LsOfWord(rxSync.Timeout);
            isiBytes[6] = HelperFunctions.MsOfWord(rxSync.NumberOfPoints);
            isiBytes[7] = HelperFunctions.LsOfWord(rxSync.NumberOfPoints);
            int i = 8;
            // The declared count drives the loop, so Points may hold more or fewer entries than
            // are encoded.
            for (int num = 0; num < rxSync.NumberOfPoints; num++)
            {
                // A present point is written as Time (four bytes, high first), then RFBand,
                // Channel, RFSignalPath and Level as words. Convert.ToUInt16 fails with
                // OverflowException for a numeric Channel beyond 16 bits.
                if (num < rxSync.Points.Count())
                {
                    //time
                    isiBytes[i++] = HelperFunctions.HiByteOfDWord(rxSync.Points[num].Time);
                    isiBytes[i++] = HelperFunctions.HMidByteOfDWord(rxSync.Points[num].Time);
                    isiBytes[i++] = HelperFunctions.LMidByteOfDWord(rxSync.Points[num].Time);
                    isiBytes[i++] = HelperFunctions.LoByteOfDWord(rxSync.Points[num].Time);
                    //rfBand
                    isiBytes[i++] = HelperFunctions.MsOfWord((ushort)rxSync.Points[num].RFBand);
                    isiBytes[i++] = HelperFunctions.LsOfWord((ushort)rxSync.Points[num].RFBand);
                    //channel
                    var word = Convert.ToUInt16(rxSync.Points[num].Channel);
                    isiBytes[i++] = HelperFunctions.MsOfWord(word);
                    isiBytes[i++] = HelperFunctions.LsOfWord(word);
                    //rfPath
                    isiBytes[i++] = HelperFunctions.MsOfWord((ushort)rxSync.Points[num].RFSignalPath);
                    isiBytes[i++] = HelperFunctions.LsOfWord((ushort)rxSync.Points[num].RFSignalPath);
                    //level
                    isiBytes[i++] = HelperFunctions.MsOfWord(rxSync.Points[num].Level);
                    isiBytes[i++] = HelperFunctions.LsOfWord(rxSync.Points[num].Level);
                }
                else
                {
                    //fill zeroes instead a Point
                    isiBytes[i++] = 0;
                    // Absent points are padded with twelve zero bytes so the buffer is always
                    // filled to its full length.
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
            // The returned array is exactly length bytes, because 8 header bytes plus 12 per pass
            // fill it completely.
            return isiBytes;
        }
    }
}
