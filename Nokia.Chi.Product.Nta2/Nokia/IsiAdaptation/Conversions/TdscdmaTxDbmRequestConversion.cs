/*
 * Serializes a TdScdmaTXDbmRequest into a fixed 32-byte ISI subblock with id 0x101D. Fourteen
 * 2-byte fields follow the 4-byte header: band, channel, timeslot activity, modulation, scramble
 * code, spreading factor, sync UL id and the seven timeslot powers Ts0 to Ts6. Together they fill
 * offsets 0x04 through 0x1F. Each field is written with MsOfWord first and LsOfWord second.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to generate isi message from TxDbmRequest NTA subblock class.
    /// </summary>
    public class TdscdmaTxDbmRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced on every call and used only for the entry trace.
        /// </summary>
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // 0x1E + 2 = 32, which is also the value written into the length word.
            const UInt16 NByteLength = (0x001E) + 0x02;
            byte[] NbReceiveInfo = new byte[NByteLength];

            // TDSCDMA_TX_DBM_REQ = 0x101D
            NbReceiveInfo[0x00] += HelperFunctions.MsOfWord((UInt16)0x101D);
            // The buffer starts zeroed, so the += in these header writes acts as plain assignment.
            NbReceiveInfo[0x01] += HelperFunctions.LsOfWord((UInt16)0x101D);

            // length of the subblock 0x001E + 0x02 bytes for padding
            NbReceiveInfo[0x02] += HelperFunctions.MsOfWord(NByteLength);
            NbReceiveInfo[0x03] += HelperFunctions.LsOfWord(NByteLength);

            // Null input or a subblock of another type gives null here and throws
            // ArgumentNullException; the header bytes written above are discarded with the buffer.
            TdScdmaTXDbmRequest TxDbmRequest = subblock as TdScdmaTXDbmRequest;
            if (TxDbmRequest == null)
            {
                throw new ArgumentNullException("lteTxDbmRequest");
            }

            NbReceiveInfo[0x04] = HelperFunctions.MsOfWord((UInt16)TxDbmRequest.RFBand);
            NbReceiveInfo[0x05] = HelperFunctions.LsOfWord((UInt16)TxDbmRequest.RFBand);
            // Convert.ToUInt16 range-checks the channel, throwing rather than wrapping for values
            // outside 0..65535.
            UInt16 uint16Channel = Convert.ToUInt16(TxDbmRequest.Channel);
            NbReceiveInfo[0x06] = HelperFunctions.MsOfWord(uint16Channel);
            NbReceiveInfo[0x07] = HelperFunctions.LsOfWord(uint16Channel);
            NbReceiveInfo[0x08] = HelperFunctions.MsOfWord(TxDbmRequest.TSActivityAsInt16);
            NbReceiveInfo[0x09] = HelperFunctions.LsOfWord(TxDbmRequest.TSActivityAsInt16);
            NbReceiveInfo[0x0a] = HelperFunctions.MsOfWord((UInt16)TxDbmRequest.Modulation);
            NbReceiveInfo[0x0b] = HelperFunctions.LsOfWord((UInt16)TxDbmRequest.Modulation);
            NbReceiveInfo[0x0c] = HelperFunctions.MsOfWord(TxDbmRequest.ScrambleCode);
            NbReceiveInfo[0x0d] = HelperFunctions.LsOfWord(TxDbmRequest.ScrambleCode);
            NbReceiveInfo[0x0e] = HelperFunctions.MsOfWord(TxDbmRequest.SpreadingFactor);
            NbReceiveInfo[0x0f] = HelperFunctions.LsOfWord(TxDbmRequest.SpreadingFactor);
            NbReceiveInfo[0x10] = HelperFunctions.MsOfWord(TxDbmRequest.SyncUlId);
            NbReceiveInfo[0x11] = HelperFunctions.LsOfWord(TxDbmRequest.SyncUlId);
            // Ts0Power to Ts6Power occupy offsets 0x12 to 0x1F in timeslot order, so the last
            // power ends exactly at the final byte of the buffer.
            NbReceiveInfo[0x12] = HelperFunctions.MsOfWord(TxDbmRequest.Ts0Power);
            NbReceiveInfo[0x13] = HelperFunctions.LsOfWord(TxDbmRequest.Ts0Power);
            NbReceiveInfo[0x14] = HelperFunctions.MsOfWord(TxDbmRequest.Ts1Power);
            NbReceiveInfo[0x15] = HelperFunctions.LsOfWord(TxDbmRequest.Ts1Power);
            NbReceiveInfo[0x16] = HelperFunctions.MsOfWord(TxDbmRequest.Ts2Power);
            NbReceiveInfo[0x17] = HelperFunctions.LsOfWord(TxDbmRequest.Ts2Power);
            NbReceiveInfo[0x18] = HelperFunctions.MsOfWord(TxDbmRequest.Ts3Power);
            NbReceiveInfo[0x19] = HelperFunctions.LsOfWord(TxDbmRequest.Ts3Power);
            NbReceiveInfo[0x1a] = HelperFunctions.MsOfWord(TxDbmRequest.Ts4Power);
            NbReceiveInfo[0x1b] = HelperFunctions.LsOfWord(TxDbmRequest.Ts4Power);
            NbReceiveInfo[0x1c] = HelperFunctions.MsOfWord(TxDbmRequest.Ts5Power);
            NbReceiveInfo[0x1d] = HelperFunctions.LsOfWord(TxDbmRequest.Ts5Power);
            NbReceiveInfo[0x1e] = HelperFunctions.MsOfWord(TxDbmRequest.Ts6Power);
            NbReceiveInfo[0x1f] = HelperFunctions.LsOfWord(TxDbmRequest.Ts6Power);

            // All 32 bytes have been assigned by this point.
            return NbReceiveInfo;
        }
    }
}
