/*
 * Builds the fixed 44-byte ISI request subblock 0x10FA from an LtetddTXDbmRequest. The header and
 * the first nine words match the DAC request layout up to modulation. Instead of sample blocks, it
 * carries one power word per subframe, Sf0Power to Sf9Power, followed by two zero spare bytes.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Connectivity.IsiMessaging;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddTXDbmRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // 4 header bytes, nine setting words (18 bytes), ten power words (20 bytes) and 2
            // spare bytes add up to 44.
            ushort totalByteLength = 44;
            byte[] bytes = new byte[totalByteLength];

            // The header uses plain assignment; on the zeroed array this matches the += used by
            // the other request builders.
            bytes[0] = HelperFunctions.MsOfWord(0x10FA);
            bytes[1] = HelperFunctions.LsOfWord(0x10FA);
            bytes[2] = HelperFunctions.MsOfWord(totalByteLength);
            bytes[3] = HelperFunctions.LsOfWord(totalByteLength);

            // Another subblock type throws InvalidCastException here; null passes the cast and is
            // caught below with ArgumentNullException.
            LtetddTXDbmRequest ltetddTxdbmRequest = (LtetddTXDbmRequest)subblock;

            if (ltetddTxdbmRequest == null)
            {
                throw new ArgumentNullException("LtetddTxDbmRequest");
            }

            // The band goes through int to ushort before being split into two bytes.
            bytes[4] = HelperFunctions.MsOfWord((ushort)(int)ltetddTxdbmRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)(int)ltetddTxdbmRequest.RFBand);

            // Convert.ToUInt16 throws OverflowException when the channel does not fit 16 unsigned
            // bits.
            ushort channel = Convert.ToUInt16(ltetddTxdbmRequest.Channel);

            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord((ushort)(int)ltetddTxdbmRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)(int)ltetddTxdbmRequest.RFSignalPath);

            // The activity mask comes before bandwidth here, the same order as the DAC request but
            // not the RSSI request.
            bytes[10] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.RadioFrameActivityAsInt16);
            bytes[11] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.RadioFrameActivityAsInt16);

            bytes[12] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Bandwidth);
            bytes[13] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Bandwidth);

            bytes[14] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.ResourceBlocks);
            bytes[15] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.ResourceBlocks);

            bytes[16] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.ResourceBlockStartIndex);
            bytes[17] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.ResourceBlockStartIndex);

            bytes[18] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.CyclicPrefix);
            bytes[19] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.CyclicPrefix);

            bytes[20] = HelperFunctions.MsOfWord((ushort)(int)ltetddTxdbmRequest.Modulation);
            bytes[21] = HelperFunctions.LsOfWord((ushort)(int)ltetddTxdbmRequest.Modulation);

            // Powers run contiguously from byte 22, with subframe n at 22 + 2 * n, so Sf9Power
            // lands at bytes 40-41.
            bytes[22] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf0Power);
            bytes[23] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf0Power);

            bytes[24] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf1Power);
            bytes[25] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf1Power);

            bytes[26] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf2Power);
            bytes[27] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf2Power);

            bytes[28] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf3Power);
            bytes[29] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf3Power);

            bytes[30] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf4Power);
            bytes[31] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf4Power);

            bytes[32] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf5Power);
            bytes[33] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf5Power);

            bytes[34] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf6Power);
            bytes[35] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf6Power);

            bytes[36] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf7Power);
            bytes[37] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf7Power);

            bytes[38] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf8Power);
            bytes[39] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf8Power);

            bytes[40] = HelperFunctions.MsOfWord(ltetddTxdbmRequest.Sf9Power);
            bytes[41] = HelperFunctions.LsOfWord(ltetddTxdbmRequest.Sf9Power);

            //spares
            bytes[42] = 0;
            // The array is already zero, so both spare stores only write the padding values out
            // explicitly.
            bytes[43] = 0;

            return bytes;
        }
    }
}
