/*
 * Serializes an LTE FDD RX align request into a fixed 16-byte array of eight 16-bit words, each
 * written most significant byte first at a fixed offset. The words are subblock id, length (always
 * 16), band, channel, signal path, expected level, duration and config pattern.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtefddRXAlignRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Recreated on every call and used only for the entry trace line.
        /// </summary>
        private MarvinTraceSource trace;
        /// <summary>
        /// Interface function for converting NTA2.0 specific subblock to ISI
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // For Tracing
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // A subblock of another type throws InvalidCastException here.
            var request = (LtefddRXAlignRequest)subblock;

            ushort packageLength = 16;
            byte[] isiRaw = new byte[packageLength];

            isiRaw[0] = HelperFunctions.MsOfWord((ushort)MessageSubBlock_PS_LTEFDD_CAL_REQ.RX_ALIGN_REQ);
            isiRaw[1] = HelperFunctions.LsOfWord((ushort)MessageSubBlock_PS_LTEFDD_CAL_REQ.RX_ALIGN_REQ);

            // The array is freshly zeroed, so += stores the same value as plain assignment would.
            isiRaw[2] += HelperFunctions.MsOfWord(packageLength);
            isiRaw[3] += HelperFunctions.LsOfWord(packageLength);

            isiRaw[4] = HelperFunctions.MsOfWord((ushort)request.RFBand);
            isiRaw[5] = HelperFunctions.LsOfWord((ushort)request.RFBand);

            // Convert.ToUInt16 throws OverflowException for a channel outside 0..65535 instead of
            // wrapping it.
            ushort channel = Convert.ToUInt16(request.Channel);
            isiRaw[6] = HelperFunctions.MsOfWord(channel);
            isiRaw[7] = HelperFunctions.LsOfWord(channel);
            
            isiRaw[8] = HelperFunctions.MsOfWord((ushort)request.RFSignalPath);
            isiRaw[9] = HelperFunctions.LsOfWord((ushort)request.RFSignalPath);
            // The fixed offsets must stay in step with packageLength, so adding a field means
            // enlarging both the array and the length word together.
            isiRaw[10] = HelperFunctions.MsOfWord((ushort)request.ExpectedLevel);
            isiRaw[11] = HelperFunctions.LsOfWord((ushort)request.ExpectedLevel);
            isiRaw[12] = HelperFunctions.MsOfWord((ushort)request.Duration);
            isiRaw[13] = HelperFunctions.LsOfWord((ushort)request.Duration);
            isiRaw[14] = HelperFunctions.MsOfWord((ushort)request.ConfigPattern);
            isiRaw[15] = HelperFunctions.LsOfWord((ushort)request.ConfigPattern);

            return isiRaw;
        }
    }
}
