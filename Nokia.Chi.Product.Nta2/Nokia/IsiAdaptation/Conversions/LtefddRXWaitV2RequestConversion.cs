/*
 * Serializes an LtefddRXWaitV2Request subblock into a fixed 20-byte ISI subblock: the two-byte ID
 * 0x1066, a two-byte length, then eight two-byte fields. The fields are, in order, band, channel,
 * signal path, bandwidth, IQ select, trigger level, trigger mode and timeout. Each word is split
 * with MsOfWord and LsOfWord, MsOfWord byte first, so the nth field (from zero) lands at offsets
 * 4+2n and 5+2n. Between calls the class keeps only its trace source, which is rebuilt on every
 * call.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions {
    public class LtefddRXWaitV2RequestConversion : INta2SubblockConverter {

        MarvinTraceSource trace;

        /// <summary>
        /// Any other SubBlock type makes the cast throw InvalidCastException; a null subblock fails
        /// at the first field read with NullReferenceException.
        /// </summary>
        public byte[] ToIsiMessage(global::Nokia.NtaBlockLibrary.SubBlock subblock) {

            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",
                                MethodInfo.GetCurrentMethod().DeclaringType.Name);
            LtefddRXWaitV2Request req;
            req = (LtefddRXWaitV2Request)subblock;

            // The header takes 4 bytes and the eight fields take 2 each, so 4 + 16 = 20. This
            // value sizes the array and is also written as the length.
            ushort subblockSize = 4 + 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2;
            byte[] isiMessage = new byte[subblockSize];
            isiMessage[0] = HelperFunctions.MsOfWord((ushort)0x1066);
            isiMessage[1] = HelperFunctions.LsOfWord((ushort)0x1066);
            // The array starts zero-filled, so += stores the same byte that = would.
            isiMessage[2] += HelperFunctions.MsOfWord((ushort)subblockSize);
            isiMessage[3] += HelperFunctions.LsOfWord((ushort)subblockSize);

            isiMessage[4] = HelperFunctions.MsOfWord((ushort)req.RFBand);
            isiMessage[5] = HelperFunctions.LsOfWord((ushort)req.RFBand);

            // Convert.ToUInt16 throws OverflowException when the channel lies outside 0 to 65535,
            // instead of truncating it.
            ushort channel = System.Convert.ToUInt16(req.Channel);
            isiMessage[6] = HelperFunctions.MsOfWord(channel);
            isiMessage[7] = HelperFunctions.LsOfWord(channel);

            isiMessage[8] = HelperFunctions.MsOfWord(((ushort)req.RFSignalPath));
            isiMessage[9] = HelperFunctions.LsOfWord(((ushort)req.RFSignalPath));

            // Bandwidth and every field after it go through a (ushort) cast before being split,
            // just as band and signal path do.
            isiMessage[10] = HelperFunctions.MsOfWord(((ushort)req.Bandwidth));
            isiMessage[11] = HelperFunctions.LsOfWord(((ushort)req.Bandwidth));

            isiMessage[12] = HelperFunctions.MsOfWord(((ushort)req.IQSelect));
            isiMessage[13] = HelperFunctions.LsOfWord(((ushort)req.IQSelect));

            isiMessage[14] = HelperFunctions.MsOfWord(((ushort)req.TriggerLevel));
            isiMessage[15] = HelperFunctions.LsOfWord(((ushort)req.TriggerLevel));

            isiMessage[16] = HelperFunctions.MsOfWord(((ushort)req.TriggerMode));
            isiMessage[17] = HelperFunctions.LsOfWord(((ushort)req.TriggerMode));

            isiMessage[18] = HelperFunctions.MsOfWord(((ushort)req.Timeout));
            isiMessage[19] = HelperFunctions.LsOfWord(((ushort)req.Timeout));

            // Timeout fills offsets 18 and 19, which completes all 20 bytes.
            return isiMessage;
        }
    }
}
