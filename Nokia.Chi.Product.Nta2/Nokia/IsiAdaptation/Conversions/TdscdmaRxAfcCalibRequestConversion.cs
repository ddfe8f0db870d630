/*
 * Builds the 20-byte sub block for a single-point RX AFC calibration request. ToIsiMessage casts
 * the incoming SubBlock to TdScdmaRXAfcCalibRequest. It writes the sub block id 4246 and the total
 * length as two-byte fields, then a four-byte header word, then one 12-byte point. The point holds
 * time (4 bytes), RF band, channel, signal path and level (2 bytes each). Each two-byte field is
 * split by MsOfWord and then LsOfWord and stored in that order.
 */
using System;
using Nokia.Chi.TestCase.Nta2;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Connectivity.Messaging;
using System.IO;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;


namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxAfcCalibRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = System.Reflection.MethodBase.GetCurrentMethod();
            // A new trace source, named after this class's namespace, is made on every call, so
            // the field keeps nothing between calls; it is used only to log entry.
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);


            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            // A SubBlock of any other type makes this cast throw InvalidCastException before
            // anything is written.
            TdScdmaRXAfcCalibRequest cmd = (TdScdmaRXAfcCalibRequest)subblock;

            //Subblock

            ushort length = 8 + 12;

            // The size is 8 header bytes plus one 12-byte point, which gives 20; the length field
            // below stores this whole size, header included.
            byte[] bytes = new byte[length];
            // Sub block Id
            bytes[0] = HelperFunctions.MsOfWord(4246);
            bytes[1] = HelperFunctions.LsOfWord(4246);

            // Sub block length
            bytes[2] = HelperFunctions.MsOfWord(length);
            bytes[3] = HelperFunctions.LsOfWord(length);

            // Bytes 4 to 7 are fixed at 0, 0, 0, 1. The multi-point requests keep their point
            // count in bytes 6 and 7, so this slot holds a count of one.
            bytes[4] = 0;
            bytes[5] = 0;
            bytes[6] = 0;
            bytes[7] = 1;

            // RX point definition
            int index = 8;

            // Time
            bytes[index++] = HelperFunctions.HiByteOfDWord((UInt32)cmd.Point.Time);
            bytes[index++] = HelperFunctions.HMidByteOfDWord((UInt32)cmd.Point.Time);
            bytes[index++] = HelperFunctions.LMidByteOfDWord((UInt32)cmd.Point.Time);
            bytes[index++] = HelperFunctions.LoByteOfDWord((UInt32)cmd.Point.Time);

            // RF Band
            bytes[index++] = HelperFunctions.MsOfWord((UInt16)cmd.Point.RFBand);
            bytes[index++] = HelperFunctions.LsOfWord((UInt16)cmd.Point.RFBand);

            // Channel
            UInt16 channel = Convert.ToUInt16(cmd.Point.Channel);

            // Convert.ToUInt16 throws OverflowException for a Channel outside 0 to 65535. The
            // plain (UInt16) casts used for band and path keep only the low 16 bits in the default
            // unchecked context.
            bytes[index++] = HelperFunctions.MsOfWord(channel);
            bytes[index++] = HelperFunctions.LsOfWord(channel);

            // Path
            bytes[index++] = HelperFunctions.MsOfWord((UInt16)cmd.Point.RFSignalPath);
            bytes[index++] = HelperFunctions.LsOfWord((UInt16)cmd.Point.RFSignalPath);


            // Level
            bytes[index++] = HelperFunctions.MsOfWord(cmd.Point.Level);
            bytes[index++] = HelperFunctions.LsOfWord(cmd.Point.Level);


            // index has reached 20 here (8 header bytes plus 4+2+2+2+2 point bytes), so every byte
            // of the array has been set.
            return bytes;
        }
    }
}
