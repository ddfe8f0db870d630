/*
 * Turns a GsmRXBerRequest subblock into a fixed 24-byte message made of twelve 16-bit words, each
 * split into an MsOfWord byte and then an LsOfWord byte. Word 0 is the id 0x106A and word 1 is the
 * total length. The fields follow as band, channel, signal path, expected level, modulation, MCS,
 * bit count, sequence, duration and config pattern. This is the same order as the CDMA FER
 * request, with modulation and MCS inserted as words 5 and 6, so every later field sits 4 bytes
 * further on.
 */
using System;
using System.Reflection;

using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class GsmRxBerRequestConversion : INta2SubblockConverter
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

            // Any other SubBlock type throws InvalidCastException here, before the array is built.
            GsmRXBerRequest request = (GsmRXBerRequest) subblock;

            // 12 words times 2 bytes gives 24, and this total includes the id and length words.
            ushort length = 24;  // 24 bytes for header & subblock header & subblockdata
            byte[] bytes = new byte[length];
            bytes[0] = HelperFunctions.MsOfWord(0x106A); // TSI_RX_BER_REQ 0x106A
            bytes[1] = HelperFunctions.LsOfWord(0x106A); // TSI_RX_BER_REQ 0x106A

            // The new array is zeroed, so += stores the same bytes as assignment.
            bytes[2] += HelperFunctions.MsOfWord(length);
            bytes[3] += HelperFunctions.LsOfWord(length);

            bytes[4] = HelperFunctions.MsOfWord((ushort) request.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort) request.RFBand);

            // Convert.ToUInt16 throws for a channel that cannot become 0..65535, so no message is
            // produced.
            ushort channel = Convert.ToUInt16(request.Channel);
            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord((ushort) request.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort) request.RFSignalPath);

            bytes[10] = HelperFunctions.MsOfWord(request.ExpectedLevel);
            bytes[11] = HelperFunctions.LsOfWord(request.ExpectedLevel);

            // Modulation goes on the wire as its ushort value, in the same word size as every
            // other field.
            bytes[12] = HelperFunctions.MsOfWord((ushort) request.Modulation);
            bytes[13] = HelperFunctions.LsOfWord((ushort) request.Modulation);

            bytes[14] = HelperFunctions.MsOfWord(request.MCS);
            bytes[15] = HelperFunctions.LsOfWord(request.MCS);

            bytes[16] = HelperFunctions.MsOfWord(request.AmountOfBits);
            bytes[17] = HelperFunctions.LsOfWord(request.AmountOfBits);

            // Bit count, sequence, duration and config pattern land at offsets 16, 18, 20 and 22.
            bytes[18] = HelperFunctions.MsOfWord(request.Sequence);
            bytes[19] = HelperFunctions.LsOfWord(request.Sequence);

            bytes[20] = HelperFunctions.MsOfWord(request.Duration);
            bytes[21] = HelperFunctions.LsOfWord(request.Duration);

            bytes[22] = HelperFunctions.MsOfWord(request.ConfigPattern);
            bytes[23] = HelperFunctions.LsOfWord(request.ConfigPattern);

            return bytes;
        }

        #endregion
    }
}
