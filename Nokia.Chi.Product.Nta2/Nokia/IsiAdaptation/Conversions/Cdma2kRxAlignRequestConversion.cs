/*
 * Serializes an RX align request subblock into a fixed 16-byte array. The first 4 bytes are a
 * header holding the subblock id and the total length. Six 16-bit fields follow, each written as a
 * MsOfWord byte and then a LsOfWord byte. The trace source is rebuilt on every call and logs the
 * call at verbose level before the array is built.
 */
using System;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Conversion for Cdma2k RX align request subblock
    /// </summary>
    public class Cdma2kRxAlignRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced with a new trace source on each ToIsiMessage call; the instance keeps no other
        /// state between calls.
        /// </summary>
        private MarvinTraceSource trace = null;

        /// <summary>
        /// ToIsiMessage
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // The length is fixed because every content field is one 16-bit word: 4 header bytes
            // plus 6 fields of 2 bytes each gives 16. The same value is also written into bytes 2
            // and 3.
            ushort size = 16;
            byte[] bytes = new byte[size];
            //SB header
            bytes[0] += HelperFunctions.MsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kRXAlign);
            // The += on bytes 0 to 3 adds to a freshly allocated, all-zero array, so each byte
            // ends up holding just the helper's result.
            bytes[1] += HelperFunctions.LsOfWord((ushort)NtaSubblockIds.NTA_SB_ID_Cdma2kRXAlign);
            bytes[2] += HelperFunctions.MsOfWord(size);
            bytes[3] += HelperFunctions.LsOfWord(size);

            //content
            Cdma2kRXAlignRequest cdma2kRXAlignRequest = (Cdma2kRXAlignRequest)subblock;
            // The cast above throws InvalidCastException for a subblock of another type, so this
            // check only catches a null subblock. By this point the header bytes are already
            // filled.
            if (cdma2kRXAlignRequest == null)
            {
                throw new System.ArgumentNullException("cdma2kRXAlignRequest");
            }

            Cdma2kBand band = cdma2kRXAlignRequest.RFBand; ;
            bytes[4] = HelperFunctions.MsOfWord((ushort)band);
            bytes[5] = HelperFunctions.LsOfWord((ushort)band);
            // Convert.ToUInt16 throws if Channel cannot be turned into a value from 0 to 65535, so
            // a bad channel aborts the whole conversion.
            ushort channel = Convert.ToUInt16(cdma2kRXAlignRequest.Channel);
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);
            bytes[8] = HelperFunctions.MsOfWord((ushort)cdma2kRXAlignRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)cdma2kRXAlignRequest.RFSignalPath);
            // ExpectedLevel, Duration and ConfigPattern are passed straight to the word helpers,
            // with no cast, into bytes 10 to 15.
            bytes[10] = HelperFunctions.MsOfWord(cdma2kRXAlignRequest.ExpectedLevel);
            bytes[11] = HelperFunctions.LsOfWord(cdma2kRXAlignRequest.ExpectedLevel);
            bytes[12] = HelperFunctions.MsOfWord(cdma2kRXAlignRequest.Duration);
            bytes[13] = HelperFunctions.LsOfWord(cdma2kRXAlignRequest.Duration);
            bytes[14] = HelperFunctions.MsOfWord(cdma2kRXAlignRequest.ConfigPattern);
            bytes[15] = HelperFunctions.LsOfWord(cdma2kRXAlignRequest.ConfigPattern);

            return bytes;
        }
    }
}
