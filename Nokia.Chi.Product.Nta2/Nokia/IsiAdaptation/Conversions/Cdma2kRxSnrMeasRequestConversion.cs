/*
 * Serializes a Cdma2kRXSnrRequest into an outgoing subblock: a fixed 8-byte header followed by one
 * 12-byte record per point. The header holds the id 0x10C4, the total length, two zero bytes and
 * the point count. Each record holds the time as four bytes, then band, channel, signal path and
 * level as two bytes each. The request is read through its Cdma2kSubBlockPoints view throughout,
 * and NumberOfPoints, not the size of Points, sets the message size.
 */
using System;
using System.Linq;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kRxSnrMeasRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mb = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            Cdma2kRXSnrRequest rxSnrRequest = (Cdma2kRXSnrRequest)subblock;
            // Length covers the header and every record; for example, NumberOfPoints 3 gives 8 + 3
            // × 12 = 44 bytes, and that value is both the buffer size and the length field.
            ushort subblockLength = (ushort)(8 + (ushort)((Cdma2kSubBlockPoints)rxSnrRequest).NumberOfPoints * 12);
            byte[] isiMessage = new byte[subblockLength];

            isiMessage[0] = HelperFunctions.MsOfWord((ushort)0x10C4);
            isiMessage[1] = HelperFunctions.LsOfWord((ushort)0x10C4);
            isiMessage[2] = HelperFunctions.MsOfWord(subblockLength);
            isiMessage[3] = HelperFunctions.LsOfWord(subblockLength);
            // Bytes 4 and 5 between the length and the point count are always sent as zero.
            isiMessage[4] = 0;
            isiMessage[5] = 0;
            isiMessage[6] = HelperFunctions.MsOfWord((ushort)((Cdma2kSubBlockPoints)rxSnrRequest).NumberOfPoints);
            isiMessage[7] = HelperFunctions.LsOfWord((ushort)((Cdma2kSubBlockPoints)rxSnrRequest).NumberOfPoints);

            int offset = 8;
            // Runs NumberOfPoints times whatever Points holds, so offset ends exactly at 8 + 12 ×
            // NumberOfPoints, the array length.
            for (int i = 0; i < (int)((Cdma2kSubBlockPoints)rxSnrRequest).NumberOfPoints; i++)
            {
                // When Points has fewer entries than NumberOfPoints, each missing record is sent
                // as twelve zero bytes; entries beyond NumberOfPoints are never sent.
                if (i < ((Cdma2kSubBlockPoints)rxSnrRequest).Points.Count())
                {
                    // The 32-bit Time takes four bytes, written with the Hi, HMid, LMid and Lo
                    // DWord helpers in that order.
                    isiMessage[offset++] = HelperFunctions.HiByteOfDWord(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Time);
                    isiMessage[offset++] = HelperFunctions.HMidByteOfDWord(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Time);
                    isiMessage[offset++] = HelperFunctions.LMidByteOfDWord(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Time);
                    isiMessage[offset++] = HelperFunctions.LoByteOfDWord(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Time);
                    // Enum fields are cast through int to ushort, so only their low 16 bits reach
                    // the message.
                    isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)((int)((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].RFBand));
                    isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)((int)((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].RFBand));
                    // Convert.ToUInt16 throws OverflowException when Channel's value falls outside
                    // the ushort range, which aborts the whole message.
                    ushort channelNum = Convert.ToUInt16(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Channel);
                    isiMessage[offset++] = HelperFunctions.MsOfWord(channelNum);
                    isiMessage[offset++] = HelperFunctions.LsOfWord(channelNum);
                    isiMessage[offset++] = HelperFunctions.MsOfWord((ushort)((int)((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].RFSignalPath));
                    isiMessage[offset++] = HelperFunctions.LsOfWord((ushort)((int)((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].RFSignalPath));
                    isiMessage[offset++] = HelperFunctions.MsOfWord(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Level);
                    isiMessage[offset++] = HelperFunctions.LsOfWord(((Cdma2kSubBlockPoints)rxSnrRequest).Points[i].Level);
                }
                else
                {
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                    isiMessage[offset++] = 0;
                }
            }

            return isiMessage;
        }
    }
}
