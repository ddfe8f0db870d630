/*
 * Serializes an arbitrary-waveform TX request subblock into a flat byte array. The array starts
 * with a fixed header of ten 16-bit words: subblock id, total length, system, band, channel,
 * signal path, step duration, step count, config pattern and data length. NumberOfSteps ×
 * DataLength data words follow, then two zero bytes when that word count is odd. Each 16-bit value
 * is written as its MsOfWord byte followed by its LsOfWord byte.
 */
using System;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ArbTXRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Replaced with a new trace source on every ToIsiMessage call and used only for the entry
        /// trace line.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Interface function for converting NTA2.0 specific subblock to ISI
        /// </summary>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            // For Tracing
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // A subblock of any other type throws InvalidCastException here, before any bytes are
            // built.
            ArbTXRequest request = (ArbTXRequest)subblock;

            // 20 header bytes plus two bytes per data word. Example: 3 steps with DataLength 1
            // give 20 + 3 × 2 × 1 = 26. The total must fit in a ushort.
            ushort packageLength = (ushort)(20 + request.NumberOfSteps * 2 * request.DataLength);

            // An odd word count leaves the length at 2 mod 4, and the two pad bytes bring it to a
            // multiple of 4. Example: 3 words give 26, padded to 28.
            bool needResize = !(((request.NumberOfSteps * request.DataLength) % 2) == 0);
            if (needResize)
            {
                packageLength += 2;
            }

            byte[] response = new byte[packageLength];

            int index = 0;

            response[index++] = HelperFunctions.MsOfWord((ushort)MessageSubBlock_PS_LTEFDD_CAL_REQ.RX_ARB_TX_REQ);
            response[index++] = HelperFunctions.LsOfWord((ushort)MessageSubBlock_PS_LTEFDD_CAL_REQ.RX_ARB_TX_REQ);
            // The length written is the padded total, so the receiver sees the full buffer size
            // including any pad bytes.
            response[index++] = HelperFunctions.MsOfWord(packageLength);
            response[index++] = HelperFunctions.LsOfWord(packageLength);
            response[index++] = HelperFunctions.MsOfWord((ushort)request.System);
            response[index++] = HelperFunctions.LsOfWord((ushort)request.System);
            response[index++] = HelperFunctions.MsOfWord((ushort)request.RFBand);
            response[index++] = HelperFunctions.LsOfWord((ushort)request.RFBand);
            // Convert.ToUInt16 throws OverflowException for a channel outside 0..65535 instead of
            // wrapping it.
            ushort channel = Convert.ToUInt16(request.Channel);
            response[index++] = HelperFunctions.MsOfWord(channel);
            response[index++] = HelperFunctions.LsOfWord(channel);
            response[index++] = HelperFunctions.MsOfWord((ushort)request.RFSignalPath);
            response[index++] = HelperFunctions.LsOfWord((ushort)request.RFSignalPath);
            response[index++] = HelperFunctions.MsOfWord(request.StepDuration);
            response[index++] = HelperFunctions.LsOfWord(request.StepDuration);
            response[index++] = HelperFunctions.MsOfWord(request.NumberOfSteps);
            response[index++] = HelperFunctions.LsOfWord(request.NumberOfSteps);
            response[index++] = HelperFunctions.MsOfWord(request.ConfigPattern);
            response[index++] = HelperFunctions.LsOfWord(request.ConfigPattern);
            response[index++] = HelperFunctions.MsOfWord(request.DataLength);
            response[index++] = HelperFunctions.LsOfWord(request.DataLength);
            
            // DataArray must hold at least NumberOfSteps × DataLength entries or indexing it
            // throws; any extra entries are not sent.
            for (int i = 0; i < request.NumberOfSteps * request.DataLength; i++)
            {
                response[index++] = HelperFunctions.MsOfWord(request.DataArray[i]);
                response[index++] = HelperFunctions.LsOfWord(request.DataArray[i]);
            }
            
            // Writes the two pad bytes that were added to packageLength above.
            if (needResize)
            {
                response[index++] = 0;
                response[index] = 0;
            }

            return response;
        }
    }
}
