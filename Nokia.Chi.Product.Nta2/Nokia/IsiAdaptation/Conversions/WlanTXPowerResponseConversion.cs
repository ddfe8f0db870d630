using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    //struct WlanTXPowerResp
    //{
	   // word sb_id;
	   // word sb_length;
	   // word sb_alignment;
	   // word status;
	   // word info;
	   // word detected_power;  // in one eighth dBm units
	   // word detected_power_2nd;
    //};
    public class WlanTXPowerResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
              
        /// <summary>
        /// Converts IsiMessage to ResponseSubblock object
        ///  Sublock structure
        ///struct WlanTXPowerResp
        ///{
	    ///    word sb_id;
	    ///    word sb_length;
	    ///    word sb_alignment;
	    ///    word status;
	    ///    word info;
	    ///    word detected_power;  // in one eighth dBm units
	    ///    word detected_power_2nd;
        ///};  
        /// </summary>
        /// <param name="bytes">ISI message as byte array</param>
        /// <returns></returns>
        public NtaBlockLibrary.ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            this.trace = new Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

            UInt32 index = 0;

            // Needs at least 12 bytes: id, length, status, info, detected power and second
            // detected power at offsets 0 through 10. Fewer throw IndexOutOfRangeException, and
            // trailing bytes are ignored.
            UInt16 subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Only reply id 0x1A0A, one above the 0x1A09 power request, is accepted. Anything else
            // is traced and throws InvalidDataException.
            if (subblockId != 0x1A0A)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }
            
            NtaBlockLibrary.WlanTXPowerResponse wlanReadPowerBEB = new WlanTXPowerResponse();
            UInt16 subblockLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            wlanReadPowerBEB.Status = (int) HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            wlanReadPowerBEB.Info = (int) HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Stored as received, without scaling. In the one-eighth dBm unit named above, a raw
            // 80 stands for 10 dBm.
            wlanReadPowerBEB.DetectedPower = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            wlanReadPowerBEB.DetectedPower2nd = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);

            return wlanReadPowerBEB;
        }
    }
}
