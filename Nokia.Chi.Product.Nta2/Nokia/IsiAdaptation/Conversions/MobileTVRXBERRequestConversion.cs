/*
 * Serializes a MobileTVRXBERRequest subblock into a fixed 16-byte array.
 * ChiNta2MobileTvConversions registers it under SubBlockType.MobileTVRXBERRequest. ToIsiMessage
 * casts its argument, fills a new array front to back using a running index, and returns the
 * array. The reply, subblock 0x2106, is parsed by MobileTVRXBERResponseConversion.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class MobileTVRXBERRequestConversion : INta2SubblockConverter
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
            // The cast throws InvalidCastException for any other subblock type, so callers must
            // pick this converter by its matching SubBlockType key.
            NtaBlockLibrary.MobileTVRXBERRequest mobileReadBEB = (NtaBlockLibrary.MobileTVRXBERRequest)subblock;
            // The length word counts the whole subblock, header included, and must equal the array
            // size: 2 id + 2 length + 4 Frequency + 2 Time + 2 ServiceID + 2 ExpectedLevel + 2
            // padding = 16.
            ushort subblock_length = 16;

            byte[] msg = new byte[16];
            int indx = 0;

            msg[indx++] = HelperFunctions.MsOfWord((ushort)0x2105);
            msg[indx++] = HelperFunctions.LsOfWord((ushort)0x2105);
            msg[indx++] = HelperFunctions.MsOfWord(subblock_length);
            msg[indx++] = HelperFunctions.LsOfWord(subblock_length);
            // Frequency is cast to uint and written as four bytes at offsets 4 to 7, in the order
            // Hi, HMid, LMid, Lo.
            msg[indx++] = HelperFunctions.HiByteOfDWord((uint)mobileReadBEB.Frequency);
            msg[indx++] = HelperFunctions.HMidByteOfDWord((uint)mobileReadBEB.Frequency);
            msg[indx++] = HelperFunctions.LMidByteOfDWord((uint)mobileReadBEB.Frequency);
            msg[indx++] = HelperFunctions.LoByteOfDWord((uint)mobileReadBEB.Frequency);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadBEB.Time);
            msg[indx++] = HelperFunctions.LsOfWord(mobileReadBEB.Time);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadBEB.ServiceID);
            msg[indx++] = HelperFunctions.LsOfWord(mobileReadBEB.ServiceID);
            msg[indx++] = HelperFunctions.MsOfWord(mobileReadBEB.ExpectedLevel);
            msg[indx++] = HelperFunctions.LsOfWord(mobileReadBEB.ExpectedLevel);
            // Offsets 14 and 15 stay zero, filling the final two bytes that the length word
            // counts.
            msg[indx++] = 0x00;
            msg[indx++] = 0x00;
            return msg;
        }
    }
}
