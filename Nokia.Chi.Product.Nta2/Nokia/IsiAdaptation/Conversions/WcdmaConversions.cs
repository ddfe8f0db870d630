/*
 * Converts WCDMA subblocks in both directions: a BER response and a wait-V2 response are parsed
 * from bytes, and a wait-V2 request is serialised into a fixed sixteen-byte array. Both parsers
 * read id, length, status, info, band, channel and one measured value, each a two-byte word at a
 * fixed position. Each parser rejects an unexpected leading id by tracing it and throwing
 * InvalidDataException.
 */
using System;
using System.IO;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Reads a fourteen-byte subblock: id, length, status, info, RF band, channel and BER value at
    /// offsets 0, 2, 4, 6, 8, 10 and 12.
    /// </summary>
    public class WcdmaRxBerResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {

            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int pos = 0;
            ushort subId = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            if (subId != (ushort)SubBlockId.RxWCDMA_Measure_Ber_Response)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            WcdmaRXBerResponse wcdmaRXBerSubBlock = new WcdmaRXBerResponse();
            var subBlockLen = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            // The cast to ushort keeps the low 16 bits of what MsLsToWord returns, so a value of
            // -1 would become 65535.
            wcdmaRXBerSubBlock.Status = (ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            wcdmaRXBerSubBlock.Info = (ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            // The band word is cast to WcdmaBand with no range check, so an unknown number still
            // yields an enum value with no named member.
            wcdmaRXBerSubBlock.RFBand = (WcdmaBand)(ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            ushort ch = (ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); wcdmaRXBerSubBlock.Channel = ch; pos += 2;
            wcdmaRXBerSubBlock.Ber = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;

            return wcdmaRXBerSubBlock;
        }
    }
    /// <summary>
    /// Unlike the other request converters here, this one writes at fixed indexes, so inserting a
    /// field means renumbering every later index.
    /// </summary>
    public class WcdmaRxWaitV2RequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace = null;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            WcdmaRXWaitV2Request wcdmaRxWaitSubBlock = (WcdmaRXWaitV2Request)subblock;


            // Eight words and no reserved bytes: id 0x1062, length, band, channel, signal path,
            // trigger level, trigger mode and timeout make 16 bytes.
            ushort subblockLen = 16; //In bytes  
            byte[] isiMessage = new byte[subblockLen];

            isiMessage[0] = HelperFunctions.MsOfWord((ushort)0x1062);
            isiMessage[1] = HelperFunctions.LsOfWord((ushort)0x1062);

            isiMessage[2] = HelperFunctions.MsOfWord(subblockLen);
            isiMessage[3] = HelperFunctions.LsOfWord(subblockLen);

            isiMessage[4] = HelperFunctions.MsOfWord((ushort)(wcdmaRxWaitSubBlock.RFBand));
            isiMessage[5] = HelperFunctions.LsOfWord((ushort)(wcdmaRxWaitSubBlock.RFBand));

            // Convert.ToUInt16 checks range, so a numeric Channel outside 0 to 65535 raises
            // OverflowException. The plain casts on the other fields instead keep only the low 16
            // bits.
            ushort ch = Convert.ToUInt16(wcdmaRxWaitSubBlock.Channel);

            isiMessage[6] = HelperFunctions.MsOfWord(ch);
            isiMessage[7] = HelperFunctions.LsOfWord(ch);

            isiMessage[8] = HelperFunctions.MsOfWord((ushort)wcdmaRxWaitSubBlock.RFSignalPath);
            isiMessage[9] = HelperFunctions.LsOfWord((ushort)wcdmaRxWaitSubBlock.RFSignalPath);

            isiMessage[10] = HelperFunctions.MsOfWord((ushort)wcdmaRxWaitSubBlock.TriggerLevel);
            isiMessage[11] = HelperFunctions.LsOfWord((ushort)wcdmaRxWaitSubBlock.TriggerLevel);

            isiMessage[12] = HelperFunctions.MsOfWord((ushort)wcdmaRxWaitSubBlock.TriggerMode);
            isiMessage[13] = HelperFunctions.LsOfWord((ushort)wcdmaRxWaitSubBlock.TriggerMode);

            isiMessage[14] = HelperFunctions.MsOfWord(wcdmaRxWaitSubBlock.Timeout);
            isiMessage[15] = HelperFunctions.LsOfWord(wcdmaRxWaitSubBlock.Timeout);

            return isiMessage;
        }
    }

    
    /// <summary>
    /// Parses the wait-V2 response. The layout matches the BER response except that the word at
    /// offset 12 is the RSSI value, so at least fourteen bytes are required.
    /// </summary>
    public class WcdmaRxWaitV2ResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace = null;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase mBase = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mBase.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int pos = 0;
            ushort subId = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            if (subId != (ushort)SubBlockId.RxWCDMA_Wait_V2_Response)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            WcdmaRXWaitV2Response wcdmaRxWait2Subblock = new WcdmaRXWaitV2Response();
            var subBlockLen = HelperFunctions.UMsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            wcdmaRxWait2Subblock.Status = (ushort) HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            wcdmaRxWait2Subblock.Info = (ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            // As in the BER parser, the band is cast straight to WcdmaBand, and channel is cast to
            // ushort before being stored.
            wcdmaRxWait2Subblock.RFBand = (WcdmaBand)(ushort) HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;
            ushort ch = (ushort)HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); wcdmaRxWait2Subblock.Channel = ch; pos += 2;
            wcdmaRxWait2Subblock.RSSIValue = HelperFunctions.MsLsToWord(bytes[pos], bytes[pos + 1]); pos += 2;

            return wcdmaRxWait2Subblock;
        }
    }
}
