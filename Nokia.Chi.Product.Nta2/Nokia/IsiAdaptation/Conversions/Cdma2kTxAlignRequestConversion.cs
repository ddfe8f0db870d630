/*
 * Serializes a TX align request subblock into a fixed 12-byte array. A 4-byte header with the id
 * and length is followed by RFBand, Channel, Duration and ConfigPattern, each as a MsOfWord byte
 * then a LsOfWord byte. The trace source is rebuilt and logs at verbose level on every call.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Conversion for Cdma2k TX align request subblock
    /// </summary>
    public class Cdma2kTxAlignRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;

        /// <summary>
        /// ToIsiMessage
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // The cast throws InvalidCastException for another subblock type. A null subblock
            // passes the cast and then fails with NullReferenceException when RFBand is read.
            Cdma2kTXAlignRequest cdma2kTXAlignRequest = (Cdma2kTXAlignRequest)subblock;

            // The length is fixed at 4 header bytes plus 4 words of 2 bytes each, giving 12. This
            // value also goes into bytes 2 and 3.
            ushort size = 12;
            byte[] bytes = new byte[size];
            //SB header
            bytes[0] = HelperFunctions.MsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kTXAlign);
            bytes[1] = HelperFunctions.LsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kTXAlign);
            bytes[2] = HelperFunctions.MsOfWord(size);
            bytes[3] = HelperFunctions.LsOfWord(size);
            //content
            bytes[4] = HelperFunctions.MsOfWord((ushort)cdma2kTXAlignRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)cdma2kTXAlignRequest.RFBand);
            // Convert.ToUInt16 throws if Channel cannot become a value from 0 to 65535.
            ushort channel = Convert.ToUInt16(cdma2kTXAlignRequest.Channel);
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);
            bytes[8] = HelperFunctions.MsOfWord(cdma2kTXAlignRequest.Duration);
            bytes[9] = HelperFunctions.LsOfWord(cdma2kTXAlignRequest.Duration);
            bytes[10] = HelperFunctions.MsOfWord(cdma2kTXAlignRequest.ConfigPattern);
            bytes[11] = HelperFunctions.LsOfWord(cdma2kTXAlignRequest.ConfigPattern);
            return bytes;
        }
    }
}
