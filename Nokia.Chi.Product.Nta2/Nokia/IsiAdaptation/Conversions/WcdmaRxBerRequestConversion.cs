/*
 * Serializes a WcdmaRXBerRequest subblock into a fixed 20-byte ISI subblock: the two-byte ID
 * 0x106C, a two-byte length, then eight two-byte request fields. Each word is split with MsOfWord
 * and LsOfWord, the MsOfWord byte first, so the nth field (counting from zero) goes to offsets
 * 4+2n and 5+2n. Between calls the class keeps only its trace source, which is created afresh on
 * each call.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions {
    public class WcdmaRxBerRequestConversion : INta2SubblockConverter {

        MarvinTraceSource trace;

        /// <summary>
        /// A SubBlock of any other type throws InvalidCastException at the cast; a null subblock
        /// gets through the cast and throws NullReferenceException at the first field read.
        /// </summary>
        public byte[] ToIsiMessage(global::Nokia.NtaBlockLibrary.SubBlock subblock) {

            trace = new MarvinTraceSource(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.",
                                MethodInfo.GetCurrentMethod().DeclaringType.Name);
            WcdmaRXBerRequest req;
            req = (WcdmaRXBerRequest)subblock;

            // Four header bytes and eight two-byte fields give 20. That figure is the array length
            // and is also written into the header's length word.
            ushort subblockSize = 4 + 2 + 2 + 2 + 2 + 2 + 2 + 2 + 2;
            byte[] isiMessage = new byte[subblockSize];
            isiMessage[0] = HelperFunctions.MsOfWord((ushort)0x106C);
            isiMessage[1] = HelperFunctions.LsOfWord((ushort)0x106C);
            // The array is zero-filled when created, so += here gives the same byte as =.
            isiMessage[2] += HelperFunctions.MsOfWord((ushort)subblockSize);
            isiMessage[3] += HelperFunctions.LsOfWord((ushort)subblockSize);

            isiMessage[4] = HelperFunctions.MsOfWord((ushort)req.RFBand);
            isiMessage[5] = HelperFunctions.LsOfWord((ushort)req.RFBand);

            // Convert.ToUInt16 throws OverflowException, rather than truncating, for a channel
            // outside 0 to 65535.
            ushort channel = System.Convert.ToUInt16(req.Channel);
            isiMessage[6] = HelperFunctions.MsOfWord(channel);
            isiMessage[7] = HelperFunctions.LsOfWord(channel);

            isiMessage[8] = HelperFunctions.MsOfWord(((ushort)req.RFSignalPath));
            isiMessage[9] = HelperFunctions.LsOfWord(((ushort)req.RFSignalPath));

            // ExpectedLevel through Duration go in without a cast, so their types must already be
            // accepted by MsOfWord and LsOfWord.
            isiMessage[10] = HelperFunctions.MsOfWord((req.ExpectedLevel));
            isiMessage[11] = HelperFunctions.LsOfWord((req.ExpectedLevel));

            isiMessage[12] = HelperFunctions.MsOfWord((req.AmountOfBits));
            isiMessage[13] = HelperFunctions.LsOfWord((req.AmountOfBits));

            isiMessage[14] = HelperFunctions.MsOfWord((req.Sequence));
            isiMessage[15] = HelperFunctions.LsOfWord((req.Sequence));

            isiMessage[16] = HelperFunctions.MsOfWord((req.Duration));
            isiMessage[17] = HelperFunctions.LsOfWord((req.Duration));

            isiMessage[18] = HelperFunctions.MsOfWord(((ushort)req.ConfigPattern));
            isiMessage[19] = HelperFunctions.LsOfWord(((ushort)req.ConfigPattern));

            // ConfigPattern took offsets 18 and 19, so all 20 bytes are set.
            return isiMessage;
        }
    }
}
