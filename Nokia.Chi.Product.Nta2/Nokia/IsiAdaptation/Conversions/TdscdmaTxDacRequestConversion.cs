/*
 * Serializes a TdScdmaTXDacRequest into an ISI subblock with id 0x101F. A 20-byte fixed part holds
 * the header, band, channel, timeslot activity, modulation, scramble code, spreading factor, sync
 * UL id and DataSize. Seven per-timeslot DAC lists follow, TS0 to TS6, each exactly DataSize words
 * long. ToIsiMessage sizes the buffer and writes the fixed part, then calls AddDacsToMessage once
 * per timeslot. It passes nOffset by reference, so each list starts where the previous one ended.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Class is responsible to generate isi message from TxDacRequest NTA subblock class.
    /// </summary>
    public class TdscdmaTxDacRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced on each ToIsiMessage call and used only for the entry trace.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Adds new DAC list to the buffer, and fills max is dacSize, if no new DAC defined, add 0s.
        /// </summary>
        /// <param name="nOffset">Reference to offset</param>
        /// <param name="bytes">Buffer to fill.</param>
        /// <param name="tempArray">Reference to DAC array</param>
        /// <param name="dacSize">Size of the DAC list</param>
        private static void AddDacsToMessage(ref int nOffset, byte[] bytes, ushort[] tempArray, ushort dacSize)
        {
            // Writes exactly dacSize words whatever the array length: entries past dacSize are
            // ignored and missing ones become zero words. For example, dacSize 3 with the array
            // {7, 9} writes 7, 9, 0 and advances nOffset by 6.
            for (int i = 0; i < dacSize; i++)
            {
                if (i < tempArray.Length)
                {
                    bytes[nOffset] = HelperFunctions.MsOfWord(tempArray[i]);
                    bytes[nOffset + 1] = HelperFunctions.LsOfWord(tempArray[i]);
                }
                else
                {
                    bytes[nOffset] = bytes[nOffset + 1] = 0;
                }
                nOffset = nOffset + 2;
            }
        }

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace); trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            // A subblock of another type makes txDacRequest null, and the first member access
            // below then throws NullReferenceException.
            TdScdmaTXDacRequest txDacRequest = subblock as TdScdmaTXDacRequest;

            // Length = 0x14 header bytes + 7 time slots x DataSize x 2 bytes
            UInt16 nByteLength = (UInt16)(0x14 + 14 * txDacRequest.DataSize);

            // add two bytes if length is not dividable by 4
            if (nByteLength % 4 != 0)
            {
                // 14 × DataSize leaves remainder 2 mod 4 exactly when DataSize is odd, so only odd
                // sizes get two zero padding bytes. For example, DataSize 3 gives 20 + 42 = 62,
                // padded to 64.
                nByteLength = (UInt16)(nByteLength + 0x02);
            }
            byte[] txDacRequestInByte = new byte[nByteLength];

            // TDSCDMA_TX_DAC_REQ = 0x101F
            txDacRequestInByte[0x00] = HelperFunctions.MsOfWord((UInt16)0x101F);
            txDacRequestInByte[0x01] = HelperFunctions.LsOfWord((UInt16)0x101F);

            // length of the subblock including padding
            txDacRequestInByte[0x02] = HelperFunctions.MsOfWord(nByteLength);
            txDacRequestInByte[0x03] = HelperFunctions.LsOfWord(nByteLength);

            txDacRequestInByte[0x04] = HelperFunctions.MsOfWord((UInt16)txDacRequest.RFBand);
            txDacRequestInByte[0x05] = HelperFunctions.LsOfWord((UInt16)txDacRequest.RFBand);
            // Convert.ToUInt16 range-checks the channel and throws for values outside 0..65535
            // rather than wrapping.
            UInt16 uint16Channel = Convert.ToUInt16(txDacRequest.Channel);
            txDacRequestInByte[0x06] = HelperFunctions.MsOfWord(uint16Channel);
            txDacRequestInByte[0x07] = HelperFunctions.LsOfWord(uint16Channel);
            txDacRequestInByte[0x08] = HelperFunctions.MsOfWord(txDacRequest.TSActivityAsInt16);
            txDacRequestInByte[0x09] = HelperFunctions.LsOfWord(txDacRequest.TSActivityAsInt16);
            txDacRequestInByte[0x0a] = HelperFunctions.MsOfWord((UInt16)txDacRequest.Modulation);
            txDacRequestInByte[0x0b] = HelperFunctions.LsOfWord((UInt16)txDacRequest.Modulation);
            txDacRequestInByte[0x0c] = HelperFunctions.MsOfWord(txDacRequest.ScrambleCode);
            txDacRequestInByte[0x0d] = HelperFunctions.LsOfWord(txDacRequest.ScrambleCode);
            txDacRequestInByte[0x0e] = HelperFunctions.MsOfWord(txDacRequest.SpreadingFactor);
            txDacRequestInByte[0x0f] = HelperFunctions.LsOfWord(txDacRequest.SpreadingFactor);
            txDacRequestInByte[0x10] = HelperFunctions.MsOfWord(txDacRequest.SyncUlId);
            txDacRequestInByte[0x11] = HelperFunctions.LsOfWord(txDacRequest.SyncUlId);
            // DataSize is sent in the fixed part and also sets the length of all seven blocks that
            // follow.
            txDacRequestInByte[0x12] = HelperFunctions.MsOfWord(txDacRequest.DataSize);
            txDacRequestInByte[0x13] = HelperFunctions.LsOfWord(txDacRequest.DataSize);
            // The seven calls must stay in TS0 to TS6 order. After them nOffset equals 20 + 14 ×
            // DataSize, and any padding bytes after that stay zero from allocation.
            int nOffset = 0x14;
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS0ControlData, txDacRequest.DataSize);
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS1ControlData, txDacRequest.DataSize);
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS2ControlData, txDacRequest.DataSize);
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS3ControlData, txDacRequest.DataSize);
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS4ControlData, txDacRequest.DataSize);
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS5ControlData, txDacRequest.DataSize);
            AddDacsToMessage(ref nOffset, txDacRequestInByte, txDacRequest.TS6ControlData, txDacRequest.DataSize);

            return txDacRequestInByte;
        }
    }
}
