/*
 * Turns an LtetddTXAlignRequest subblock into a fixed 12-byte message made of six 16-bit words,
 * each written as an MsOfWord byte followed by an LsOfWord byte. Word 0 is the id 0x10FE and word
 * 1 is the total length. Band, channel, duration and config pattern fill words 2 to 5.
 */
using System;
using System.Reflection;

using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddTXAlignRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Each call replaces this with a new trace source, so it holds the source made by the
        /// latest call.
        /// </summary>
        private MarvinTraceSource trace;

        #region INta2SubblockConverter Members

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Any other SubBlock type throws InvalidCastException at this cast.
            LtetddTXAlignRequest request = (LtetddTXAlignRequest)subblock;

            // 6 words times 2 bytes gives 12, and this total includes the id and length words.
            ushort length = 12;  // 12 bytes for header & subblock header & subblockdata
            byte[] bytes = new byte[length];
            bytes[0] = HelperFunctions.MsOfWord((ushort)0x10FE); // LTETDD_TX_ALIGN_REQ 0x10FE
            bytes[1] = HelperFunctions.LsOfWord((ushort)0x10FE); // LTETDD_TX_ALIGN_REQ 0x10FE

            // The array starts zeroed, so += stores the same value assignment would.
            bytes[2] += HelperFunctions.MsOfWord(length);
            bytes[3] += HelperFunctions.LsOfWord(length);

            bytes[4] = HelperFunctions.MsOfWord((ushort)request.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)request.RFBand);

            // A channel that cannot become 0..65535 makes Convert.ToUInt16 throw, and no message
            // is returned.
            ushort channel = Convert.ToUInt16(request.Channel);
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord(request.Duration);
            bytes[9] = HelperFunctions.LsOfWord(request.Duration);

            bytes[10] = HelperFunctions.MsOfWord(request.ConfigPattern);
            bytes[11] = HelperFunctions.LsOfWord(request.ConfigPattern);

            return bytes;
        }

        #endregion
    }
}
