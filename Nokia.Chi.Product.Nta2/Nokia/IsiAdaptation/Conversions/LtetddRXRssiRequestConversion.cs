/*
 * Builds the fixed 20-byte ISI request subblock 0x10F0 from an LtetddRXRssiRequest: a header
 * holding the id and the length, then seven two-byte fields, then two zero spare bytes.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddRXRssiRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // The length is fixed because every field is one word, and the header carries this
            // same 20.
            ushort totalByteLength = 20;
            byte[] bytes = new byte[totalByteLength];

            // The new array is all zero, so += here stores the byte just as = would.
            bytes[0] += HelperFunctions.MsOfWord(0x10F0);
            bytes[1] += HelperFunctions.LsOfWord(0x10F0);
            bytes[2] += HelperFunctions.MsOfWord(totalByteLength);
            bytes[3] += HelperFunctions.LsOfWord(totalByteLength);

            // A subblock of another type fails this cast with InvalidCastException; null passes
            // the cast and is caught by the check below.
            LtetddRXRssiRequest ltetddRxRssiRequest = (LtetddRXRssiRequest)subblock;

            if (ltetddRxRssiRequest == null)
            {
                throw new ArgumentNullException("ltetddRxRssiRequest");
            }

            bytes[4] = HelperFunctions.MsOfWord((ushort)ltetddRxRssiRequest.RFBand);
            bytes[5] = HelperFunctions.LsOfWord((ushort)ltetddRxRssiRequest.RFBand);

            // Convert.ToUInt16 throws OverflowException when the channel does not fit 0 to 65535.
            ushort channel = Convert.ToUInt16(ltetddRxRssiRequest.Channel);

            bytes[6] = HelperFunctions.MsOfWord(channel);
            bytes[7] = HelperFunctions.LsOfWord(channel);

            bytes[8] = HelperFunctions.MsOfWord((ushort)(int)ltetddRxRssiRequest.RFSignalPath);
            bytes[9] = HelperFunctions.LsOfWord((ushort)(int)ltetddRxRssiRequest.RFSignalPath);

            bytes[10] = HelperFunctions.MsOfWord(ltetddRxRssiRequest.Bandwidth);
            bytes[11] = HelperFunctions.LsOfWord(ltetddRxRssiRequest.Bandwidth);

            // The activity mask sits at bytes 12-13, ahead of IQ select and expected level.
            bytes[12] = HelperFunctions.MsOfWord(ltetddRxRssiRequest.RadioFrameActivityAsInt16);
            bytes[13] = HelperFunctions.LsOfWord(ltetddRxRssiRequest.RadioFrameActivityAsInt16);

            bytes[14] = HelperFunctions.MsOfWord((ushort)(int)ltetddRxRssiRequest.IQSelect);
            bytes[15] = HelperFunctions.LsOfWord((ushort)(int)ltetddRxRssiRequest.IQSelect);

            bytes[16] = HelperFunctions.MsOfWord(ltetddRxRssiRequest.ExpectedLevel);
            bytes[17] = HelperFunctions.LsOfWord(ltetddRxRssiRequest.ExpectedLevel);

            // Spare
            bytes[18] = 0;
            bytes[19] = 0;

            return bytes;
        }
    }
}
