/*
 * Serializes a WcdmaRXSnrRequest into a subblock with id 4264, sized 8 + 12 × NumberOfPoints
 * bytes. The header holds the id, the length, two zero bytes and the point count, followed by one
 * 12-byte record per point. Each record holds a 4-byte time, then band, channel, signal path and
 * level as 16-bit words. NumberOfPoints decides how many records are written, not the number of
 * entries in Points.
 */
using System;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaRxSnrRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            WcdmaRXSnrRequest wcdmaRXSnrRequest = subblock as WcdmaRXSnrRequest;

            // Three points give 8 + 36 = 44 bytes, with records at offsets 8, 20 and 32. Totals
            // above 65535 do not fit the 16-bit length field.
            ushort subblockLength = (ushort)(8 + 12 * wcdmaRXSnrRequest.NumberOfPoints);
            byte[] subblockIsiContent = new byte[subblockLength];

            subblockIsiContent[0] = HelperFunctions.MsOfWord((ushort)4264);
            subblockIsiContent[1] = HelperFunctions.LsOfWord((ushort)4264);
            subblockIsiContent[2] = HelperFunctions.MsOfWord(subblockLength);
            subblockIsiContent[3] = HelperFunctions.LsOfWord(subblockLength);
            subblockIsiContent[4] = 0;
            subblockIsiContent[5] = 0;
            subblockIsiContent[6] = HelperFunctions.MsOfWord(wcdmaRXSnrRequest.NumberOfPoints);
            subblockIsiContent[7] = HelperFunctions.LsOfWord(wcdmaRXSnrRequest.NumberOfPoints);

            int i = 8;
            for (int j = 0; j < wcdmaRXSnrRequest.NumberOfPoints; j++)
            {
                // When Points is shorter than NumberOfPoints, missing records are zero-filled:
                // with three points requested and two supplied, the third record (bytes 32-43) is
                // all zeros. Entries beyond NumberOfPoints are never written.
                if (j<wcdmaRXSnrRequest.Points.Count())
                {
                    // The time is split into four bytes, from HiByteOfDWord's result down to
                    // LoByteOfDWord's.
                    subblockIsiContent[i++] = HelperFunctions.HiByteOfDWord(wcdmaRXSnrRequest.Points[j].Time);
                    subblockIsiContent[i++] = HelperFunctions.HMidByteOfDWord(wcdmaRXSnrRequest.Points[j].Time);
                    subblockIsiContent[i++] = HelperFunctions.LMidByteOfDWord(wcdmaRXSnrRequest.Points[j].Time);
                    subblockIsiContent[i++] = HelperFunctions.LoByteOfDWord(wcdmaRXSnrRequest.Points[j].Time);

                    subblockIsiContent[i++] = HelperFunctions.MsOfWord((ushort)wcdmaRXSnrRequest.Points[j].RFBand);
                    subblockIsiContent[i++] = HelperFunctions.LsOfWord((ushort)wcdmaRXSnrRequest.Points[j].RFBand);
                    // Convert.ToUInt16 throws when a point's channel does not fit 0..65535.
                    ushort chan = Convert.ToUInt16(wcdmaRXSnrRequest.Points[j].Channel);
                    subblockIsiContent[i++] = HelperFunctions.MsOfWord(chan);
                    subblockIsiContent[i++] = HelperFunctions.LsOfWord(chan);
                    subblockIsiContent[i++] = HelperFunctions.MsOfWord((ushort)wcdmaRXSnrRequest.Points[j].RFSignalPath);
                    subblockIsiContent[i++] = HelperFunctions.LsOfWord((ushort)wcdmaRXSnrRequest.Points[j].RFSignalPath);

                    subblockIsiContent[i++] = HelperFunctions.MsOfWord(wcdmaRXSnrRequest.Points[j].Level);
                    subblockIsiContent[i++] = HelperFunctions.LsOfWord(wcdmaRXSnrRequest.Points[j].Level);
                    // Skips the zero-fill below, which runs only for missing points.
                    continue;
                }

                // The new array is already zero; these stores advance i by 12 so later records
                // stay at their offsets.
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;

                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
                subblockIsiContent[i++] = 0x00;
            }
            return subblockIsiContent;
        }

        #endregion

    }
}
