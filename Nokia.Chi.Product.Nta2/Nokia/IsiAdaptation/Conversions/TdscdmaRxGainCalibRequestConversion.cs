/*
 * Builds the sub block for an RX gain calibration request with NumberOfPoints points. The array
 * holds 8 header bytes plus 12 bytes per point. It carries id 4248, the total length, two zero
 * bytes and the point count. Each point slot i is filled from Points[i] while the list has that
 * entry and zero-filled after that. The encoded size is fixed by NumberOfPoints alone, and any
 * points past that count are left out.
 */
using System;
using System.Linq;
using Nokia.Chi.TestCase.Nta2;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Connectivity.Messaging;
using System.IO;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxGainCalibRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);


            // The trace source is recreated per call from the declaring type's namespace and only
            // logs entry.
            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            TdScdmaRXGainCalibRequest cmd = (TdScdmaRXGainCalibRequest)subblock;

            //Subblock

            ushort length = (ushort)(8 + 12*cmd.NumberOfPoints);

            // Example: NumberOfPoints 2 gives 8 + 24 = 32 bytes. That total, header included, is
            // what the length field below records.
            byte[] bytes = new byte[length];
            // Sub block Id
            bytes[0] = HelperFunctions.MsOfWord(4248);
            bytes[1] = HelperFunctions.LsOfWord(4248);

            // Sub block length
            bytes[2] = HelperFunctions.MsOfWord(length);
            bytes[3] = HelperFunctions.LsOfWord(length);

            // Bytes 4 and 5 are zero. Bytes 6 and 7 repeat NumberOfPoints, the value that sized
            // the array.
            bytes[4] = 0;
            bytes[5] = 0;

            // Point count.
            bytes[6] = HelperFunctions.MsOfWord(cmd.NumberOfPoints);
            bytes[7] = HelperFunctions.LsOfWord(cmd.NumberOfPoints);

            // RX point definition
            int index = 8;

            // One pass per declared point. Each pass advances index by exactly 12, whichever
            // branch runs.
            for (ushort i = 0; i < cmd.NumberOfPoints; i++)
            {
                // Points.Count() is checked on every pass. With NumberOfPoints 4 and one entry in
                // Points, slot 0 is written from the list and slots 1 to 3 are zeros.
                if (i < cmd.Points.Count())
                {
                    // Time
                    bytes[index++] = HelperFunctions.HiByteOfDWord((UInt32)cmd.Points[i].Time);
                    bytes[index++] = HelperFunctions.HMidByteOfDWord((UInt32)cmd.Points[i].Time);
                    bytes[index++] = HelperFunctions.LMidByteOfDWord((UInt32)cmd.Points[i].Time);
                    bytes[index++] = HelperFunctions.LoByteOfDWord((UInt32)cmd.Points[i].Time);

                    // RF Band
                    bytes[index++] = HelperFunctions.MsOfWord((UInt16)cmd.Points[i].RFBand);
                    bytes[index++] = HelperFunctions.LsOfWord((UInt16)cmd.Points[i].RFBand);

                    // Channel
                    UInt16 channel = Convert.ToUInt16(cmd.Points[i].Channel);

                    // The channel was converted with Convert.ToUInt16, which throws
                    // OverflowException outside 0 to 65535 instead of truncating like the casts
                    // around it.
                    bytes[index++] = HelperFunctions.MsOfWord(channel);
                    bytes[index++] = HelperFunctions.LsOfWord(channel);

                    // Path
                    bytes[index++] = HelperFunctions.MsOfWord((UInt16)cmd.Points[i].RFSignalPath);
                    bytes[index++] = HelperFunctions.LsOfWord((UInt16)cmd.Points[i].RFSignalPath);


                    // Level
                    bytes[index++] = HelperFunctions.MsOfWord(cmd.Points[i].Level);
                    bytes[index++] = HelperFunctions.LsOfWord(cmd.Points[i].Level);
                }
                else
                {
                    // These writes only move index past the 12-byte slot; a freshly allocated
                    // array is already zero.
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                    bytes[index++] = 0;
                }
            }


            // index now equals the array length, 8 + 12 × NumberOfPoints.
            return bytes;
        }
    }
}
