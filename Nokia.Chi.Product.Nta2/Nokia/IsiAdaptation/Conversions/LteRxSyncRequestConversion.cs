/*
 * Serializes an LTE RX sync request into an ISI subblock whose size grows with the point count.
 * The block starts with a 12-byte head: id, length, a 4-byte timeout, a zero word and
 * NumberOfPoints. One 12-byte record follows per point, holding a 4-byte time and 2-byte band,
 * channel, signal path and level. If NumberOfPoints exceeds the Points collection, the missing
 * records are zero-filled so the block still has the declared size.
 */
using Nokia.Marvin.Utilities;
using System;
using System.Linq;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteRxSyncRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Overwritten with a new trace source on each call.
        /// </summary>
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase method = System.Reflection.MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            LteRXSyncRequest lteRxSyncrequest = (LteRXSyncRequest)subblock;

            // Example: 3 points give 12 + 12 × 3 = 48 bytes, with records starting at offsets 12,
            // 24 and 36.
            ushort length = (ushort)( 12 + 12 * lteRxSyncrequest.NumberOfPoints);

            byte[] bytes = new byte[length];
            bytes[0] = HelperFunctions.MsOfWord(0x10B0);           // set subblock id
            bytes[0 + 1] = HelperFunctions.LsOfWord(0x10B0);

            bytes[0 + 2] = HelperFunctions.MsOfWord(length);       // set length of subblock
            bytes[0 + 3] = HelperFunctions.LsOfWord(length);


            // The timeout is cast to uint and split into four bytes, HiByteOfDWord first and
            // LoByteOfDWord last.
            bytes[0 + 4] = HelperFunctions.HiByteOfDWord((uint)lteRxSyncrequest.Timeout);
            bytes[0 + 5] = HelperFunctions.HMidByteOfDWord((uint)lteRxSyncrequest.Timeout);
            bytes[0 + 6] = HelperFunctions.LMidByteOfDWord((uint)lteRxSyncrequest.Timeout);
            bytes[0 + 7] = HelperFunctions.LoByteOfDWord((uint)lteRxSyncrequest.Timeout);

            bytes[0 + 8] = 0;         // we are not using T_Detect. Nor is anyone seemingly
            bytes[0 + 9] = 0;

            bytes[0 + 10] = HelperFunctions.MsOfWord(lteRxSyncrequest.NumberOfPoints);
            bytes[0 + 11] = HelperFunctions.LsOfWord(lteRxSyncrequest.NumberOfPoints);

            // Both branches of the loop advance this cursor by exactly 12 per point, which keeps
            // the records in step with the length computed above.
            int nOffset = 12;

            for (int i = 0; i < lteRxSyncrequest.NumberOfPoints; ++i)
            {
                // not sure if the pointdata can have data or if there is just space for it
                // this if-else is here to prevent from adding NULL pointers to pointer array
                if (i < lteRxSyncrequest.Points.Count())
                {
                    bytes[nOffset++] = HelperFunctions.HiByteOfDWord(lteRxSyncrequest.Points[i].Time);
                    bytes[nOffset++] = HelperFunctions.HMidByteOfDWord(lteRxSyncrequest.Points[i].Time);
                    bytes[nOffset++] = HelperFunctions.LMidByteOfDWord(lteRxSyncrequest.Points[i].Time);
                    bytes[nOffset++] = HelperFunctions.LoByteOfDWord(lteRxSyncrequest.Points[i].Time);

                    bytes[nOffset++] = HelperFunctions.MsOfWord((ushort)lteRxSyncrequest.Points[i].RFBand);
                    bytes[nOffset++] = HelperFunctions.LsOfWord((ushort)lteRxSyncrequest.Points[i].RFBand);

                    // Written with explicit offsets and then advanced by 2, giving the same layout
                    // as the ++ writes around it. A negative channel makes Convert.ToUInt16 throw
                    // OverflowException.
                    bytes[nOffset] = HelperFunctions.MsOfWord(Convert.ToUInt16(lteRxSyncrequest.Points[i].Channel));
                    bytes[nOffset + 1] = HelperFunctions.LsOfWord(Convert.ToUInt16(lteRxSyncrequest.Points[i].Channel));
                    nOffset += 2;

                    bytes[nOffset++] = HelperFunctions.MsOfWord((ushort)lteRxSyncrequest.Points[i].RFSignalPath);
                    bytes[nOffset++] = HelperFunctions.LsOfWord((ushort)lteRxSyncrequest.Points[i].RFSignalPath);

                    bytes[nOffset++] = HelperFunctions.MsOfWord(lteRxSyncrequest.Points[i].Level);
                    bytes[nOffset++] = HelperFunctions.LsOfWord(lteRxSyncrequest.Points[i].Level);
                }
                else
                {
                    // All twelve nOffset++ index expressions are evaluated left to right before
                    // the zero is assigned down the chain. This zeroes twelve consecutive bytes
                    // and moves nOffset past the record.
                    bytes[nOffset++] = bytes[nOffset++] = bytes[nOffset++] = bytes[nOffset++] =
                    bytes[nOffset++] = bytes[nOffset++] =
                    bytes[nOffset++] = bytes[nOffset++] =
                    bytes[nOffset++] = bytes[nOffset++] = bytes[nOffset++] = bytes[nOffset++] = 0x0;
                }
            }


            return bytes;
        }
    }
}
