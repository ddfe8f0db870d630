using System;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Builds a GSM RX SNR request subblock with id 0x1092. An 8-byte header is followed by one
    /// 12-byte record per point, sized by NumberOfPoints rather than by the Points list.
    /// </summary>
    public class GsmRxSnrMeasRequestConversion : INta2SubblockConverter
    {
        // Trace source to record the logged events.
        private MarvinTraceSource trace;

        /// <summary>
        /// Function parses an input NTA subblock object to ISI subblock.
        /// </summary>
        /// <param name="subblock">
        /// NTA subblock to be parsed to ISI subblock.
        /// </param>
        /// <returns>
        /// An ISI subblock in a form of an array containing the bytes.
        /// </returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // There is no null check, so a null subblock fails with NullReferenceException when
            // the length is computed. Another subblock type throws InvalidCastException.
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            GsmRXSnrRequest gsmRXSnrRequest = (GsmRXSnrRequest)subblock;

            // Length
            ushort length = (ushort)(8 + (12 * gsmRXSnrRequest.NumberOfPoints)); // Notice: GsmSubBlockPoints is different class also with NumberOf Points

            // For example, 3 points give 8 + 36 = 44 bytes. Above 5460 points the sum passes 65535
            // and the cast wraps: 5461 gives 65540, stored as 4, so writing the header throws
            // IndexOutOfRangeException.
            byte[] b = new byte[length];
            b[0] = HelperFunctions.MsOfWord((ushort)0x1092); //Subblock Id
            b[1] = HelperFunctions.LsOfWord((ushort)0x1092);
            b[2] = HelperFunctions.MsOfWord(length);
            b[3] = HelperFunctions.LsOfWord(length);
            // Status and info take one byte each here, not two, which keeps the point count at
            // offsets 6 and 7.
            b[4] = 0; //Status
            b[5] = 0; //Info
            b[6] = HelperFunctions.MsOfWord(gsmRXSnrRequest.NumberOfPoints);
            b[7] = HelperFunctions.LsOfWord(gsmRXSnrRequest.NumberOfPoints);

            int b_index = 8;
            // Each record holds time (4 bytes, high byte first), then band, channel, signal path
            // and level (2 bytes each), so b_index ends exactly at length.
            for (int i = 0; i < gsmRXSnrRequest.NumberOfPoints; i++)
            {
                // Points beyond NumberOfPoints are never sent, and missing ones become zero
                // records. A null Points list makes Count throw ArgumentNullException once any
                // point is requested.
                if (i < gsmRXSnrRequest.Points.Count<GsmRXPoint>())
                {
                    b[b_index++] = HelperFunctions.HiByteOfDWord(gsmRXSnrRequest.Points[i].Time);
                    b[b_index++] = HelperFunctions.HMidByteOfDWord(gsmRXSnrRequest.Points[i].Time);
                    b[b_index++] = HelperFunctions.LMidByteOfDWord(gsmRXSnrRequest.Points[i].Time);
                    b[b_index++] = HelperFunctions.LoByteOfDWord(gsmRXSnrRequest.Points[i].Time);
                    b[b_index++] = HelperFunctions.MsOfWord((ushort)gsmRXSnrRequest.Points[i].RFBand);
                    b[b_index++] = HelperFunctions.LsOfWord((ushort)gsmRXSnrRequest.Points[i].RFBand);
                    // Convert.ToUInt16 throws OverflowException for a channel outside 0 to 65535.
                    ushort ch = Convert.ToUInt16(gsmRXSnrRequest.Points[i].Channel);
                    b[b_index++] = HelperFunctions.MsOfWord(ch);
                    b[b_index++] = HelperFunctions.LsOfWord(ch);
                    b[b_index++] = HelperFunctions.MsOfWord((ushort)gsmRXSnrRequest.Points[i].RFSignalPath);
                    b[b_index++] = HelperFunctions.LsOfWord((ushort)gsmRXSnrRequest.Points[i].RFSignalPath);
                    b[b_index++] = HelperFunctions.MsOfWord(gsmRXSnrRequest.Points[i].Level);
                    b[b_index++] = HelperFunctions.LsOfWord(gsmRXSnrRequest.Points[i].Level);
                }else
                {
                    // Sent an empty command, to make sure this subblock not included within request.
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                    b[b_index++] = 0;
                }               
            }
            return b;
        }
    }
}
