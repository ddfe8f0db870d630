/*
 * Serializes a Cdma2kRXWaitRequest into a fixed 16-byte subblock with subblock id 4175. The header
 * sits at offsets 0-3, band, channel and signal path at 4-9, trigger level at 10-11 and timeout at
 * 12-13. Two zero bytes at 14-15 keep the length at 16. Each 16-bit value is written as two bytes,
 * MsOfWord's result first.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using System.Threading;
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kRxWaitRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on each call from the declaring type's namespace.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            ushort subblockLength = (ushort)(16);

            byte[] subblockIsiContent = new byte[subblockLength];

            subblockIsiContent[0] += HelperFunctions.MsOfWord((ushort)4175);
            subblockIsiContent[1] += HelperFunctions.LsOfWord((ushort)4175);
            subblockIsiContent[2] += HelperFunctions.MsOfWord((ushort)subblockLength);
            subblockIsiContent[3] += HelperFunctions.LsOfWord((ushort)subblockLength);

            Cdma2kRXWaitRequest reqSub = subblock as Cdma2kRXWaitRequest;

            // A null subblock and a subblock of another type both end here with
            // ArgumentNullException.
            if (reqSub == null)
            {
                throw new ArgumentNullException("cdma2kRXWaitRequest");
            }
            #region Convert the parameter

            subblockIsiContent[4] = HelperFunctions.MsOfWord((ushort)reqSub.RFBand);
            subblockIsiContent[5] = HelperFunctions.LsOfWord((ushort)reqSub.RFBand);
            // Throws rather than truncating when the channel does not fit 0..65535.
            ushort chan = Convert.ToUInt16(reqSub.Channel);
            subblockIsiContent[6] = HelperFunctions.MsOfWord(chan);
            subblockIsiContent[7] = HelperFunctions.LsOfWord(chan);
            subblockIsiContent[8] = HelperFunctions.MsOfWord((ushort)reqSub.RFSignalPath);
            subblockIsiContent[9] = HelperFunctions.LsOfWord((ushort)reqSub.RFSignalPath);

            subblockIsiContent[10] = HelperFunctions.MsOfWord(reqSub.TriggerLevel);
            subblockIsiContent[11] = HelperFunctions.LsOfWord(reqSub.TriggerLevel);
            subblockIsiContent[12] = HelperFunctions.MsOfWord(reqSub.Timeout);
            subblockIsiContent[13] = HelperFunctions.LsOfWord(reqSub.Timeout);

            // The array is already zero, so these stores only make the padding explicit; the
            // length field still counts these two bytes.
            subblockIsiContent[14] = 0;
            subblockIsiContent[15] = 0;

            #endregion

            return subblockIsiContent;
        }
    }
}
