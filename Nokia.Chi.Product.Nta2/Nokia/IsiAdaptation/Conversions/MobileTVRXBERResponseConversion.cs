/*
 * Parses a MobileTV BER response subblock into a MobileTVRXBERResponse. ChiNta2MobileTvConversions
 * registers it under key 8454, which equals the 0x2106 id checked here. ToResponseSublock reads
 * the array two bytes at a time through a running index, in the order id, length, Status, Info,
 * BER.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class MobileTVRXBERResponseConversion : INta2ResponseSubblockConverter
    {
        MarvinTraceSource trace;

        /// <summary>
        /// Converts IsiMessage response to ResponseSubblock object
        ///  Sublock structure
        ///  struct {
        ///          word sb_id;
        ///          word sb_length;
        ///          word status;
        ///          word info;
        ///          word ber;
        ///          };
        /// </summary>
        /// <param name="bytes">ISI message as byte array</param>
        /// <returns></returns>
        public NtaBlockLibrary.ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            this.trace = new Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            UInt32 index = 0;

            UInt16 subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Any other id is traced as an error and rejected with InvalidDataException before a
            // response object is created.
            if (subblockId != 0x2106)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }

            // The length word is read only to step the index past it; no field depends on its
            // value.
            UInt16 subblockLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            NtaBlockLibrary.MobileTVRXBERResponse mobileReadBEB = new MobileTVRXBERResponse();
            mobileReadBEB.Status = (int)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            mobileReadBEB.Info = (int)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // BER comes from bytes 8 and 9, so the input needs at least 10 bytes; a shorter array
            // makes the indexing throw IndexOutOfRangeException.
            mobileReadBEB.BER = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);

            return mobileReadBEB;
        }
    }
}
