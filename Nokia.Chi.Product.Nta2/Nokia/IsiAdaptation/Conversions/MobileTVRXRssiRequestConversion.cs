/*
 * Serializes a MobileTVRXRssiRequest into the fixed 12-byte subblock 0x2103, registered under
 * SubBlockType.MobileTVRXRssiRequest. Its reply, id 0x2104, is parsed by
 * MobileTVRXRssiResponseConversion. The layout matches the BER request without ServiceID and
 * without trailing padding.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class MobileTVRXRssiRequestConversion : INta2SubblockConverter
    {
        MarvinTraceSource trace;

        /// <summary>
        /// Converts NtaBlock ISI subblock to IsiMessage
        /// </summary>
        /// <param name="subblock">Object of type NtaBlockLibrary.SubBlock</param>
        /// <returns></returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            this.trace = new Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // The cast throws InvalidCastException for any other subblock type, so the caller must
            // choose this converter by its SubBlockType key.
            NtaBlockLibrary.MobileTVRXRssiRequest mobileReadRssiBEB = (NtaBlockLibrary.MobileTVRXRssiRequest)subblock;
            // 12 = 2 id + 2 length + 4 Frequency + 2 Time + 2 ExpectedLevel; the length word and
            // the array size must change together.
            ushort subblock_length = 12;

            byte[] msg = new byte[12];
            int indx = 0;

            msg[indx++] = HelperFunctions.MsOfWord((ushort)0x2103);
            msg[indx++] = HelperFunctions.LsOfWord((ushort)0x2103);
            msg[indx++] = HelperFunctions.MsOfWord(subblock_length);
            msg[indx++] = HelperFunctions.LsOfWord(subblock_length);
            msg[indx++] = HelperFunctions.HiByteOfDWord((uint)mobileReadRssiBEB.Frequency);
            msg[indx++] = HelperFunctions.HMidByteOfDWord((uint)mobileReadRssiBEB.Frequency);
            msg[indx++] = HelperFunctions.LMidByteOfDWord((uint)mobileReadRssiBEB.Frequency);
            msg[indx++] = HelperFunctions.LoByteOfDWord((uint)mobileReadRssiBEB.Frequency);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadRssiBEB.Time);
            msg[indx++] = HelperFunctions.LsOfWord(mobileReadRssiBEB.Time);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadRssiBEB.ExpectedLevel);
            // The last write does not advance indx because it fills offset 11, the final byte of
            // the array.
            msg[indx] = HelperFunctions.LsOfWord(mobileReadRssiBEB.ExpectedLevel);
            return msg;
        }
    }
}
