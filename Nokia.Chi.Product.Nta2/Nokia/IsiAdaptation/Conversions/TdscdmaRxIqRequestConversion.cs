/*
 * Builds the fixed 16-byte outgoing subblock for a TdScdmaRXIqRequest. The id 0x101B and the
 * length 16 fill the first four bytes. Band, channel, signal path, time-slot activity, IQ
 * selection and expected level follow, each written as a MsOfWord/LsOfWord byte pair.
 */
using System;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxIqRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase mb = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            ushort sbLength = 16;
            byte[] isiMessage = new byte[sbLength];

            // The new array starts zeroed, so adding to each header byte gives the same value as
            // assigning it.
            isiMessage[0] += HelperFunctions.MsOfWord((ushort)0x101B);
            isiMessage[1] += HelperFunctions.LsOfWord((ushort)0x101B);
            isiMessage[2] += HelperFunctions.MsOfWord(sbLength);
            isiMessage[3] += HelperFunctions.LsOfWord(sbLength);
            // The cast throws InvalidCastException for a subblock of another type; only a null
            // subblock reaches the ArgumentNullException check, after the header is already
            // filled.
            TdScdmaRXIqRequest rxReq = (TdScdmaRXIqRequest)subblock;
            if (rxReq == null)
                throw (new ArgumentNullException("tdScdmaRXIqRequest"));
            isiMessage[4] = HelperFunctions.MsOfWord((ushort)((int)((TdScdmaSubBlock)rxReq).RFBand));
            isiMessage[5] = HelperFunctions.LsOfWord((ushort)((int)((TdScdmaSubBlock)rxReq).RFBand));
            // Convert.ToUInt16 throws OverflowException when Channel's value does not fit in a
            // ushort.
            ushort channelNum = Convert.ToUInt16(((TdScdmaSubBlock)rxReq).Channel);
            isiMessage[6] = HelperFunctions.MsOfWord(channelNum);
            isiMessage[7] = HelperFunctions.LsOfWord(channelNum);
            isiMessage[8] = HelperFunctions.MsOfWord((ushort)((int)((TdScdmaSubBlock)rxReq).RFSignalPath));
            isiMessage[9] = HelperFunctions.LsOfWord((ushort)((int)((TdScdmaSubBlock)rxReq).RFSignalPath));
            // The time-slot mask's 16 bits are carried over unchanged by the ushort cast.
            isiMessage[10] = HelperFunctions.MsOfWord((ushort)(rxReq.TSActivityAsInt16));
            isiMessage[11] = HelperFunctions.LsOfWord((ushort)(rxReq.TSActivityAsInt16));
            isiMessage[12] = HelperFunctions.MsOfWord((ushort)(rxReq.IQSelect));
            isiMessage[13] = HelperFunctions.LsOfWord((ushort)(rxReq.IQSelect));
            // ExpectedLevel goes through int to ushort, so a negative level is sent as its
            // two's-complement bit pattern.
            isiMessage[14] = HelperFunctions.MsOfWord((ushort)((int)((TdScdmaRXIqRequest)rxReq).ExpectedLevel));
            isiMessage[15] = HelperFunctions.LsOfWord((ushort)((int)((TdScdmaRXIqRequest)rxReq).ExpectedLevel));

            return isiMessage;
        }
    }
}
