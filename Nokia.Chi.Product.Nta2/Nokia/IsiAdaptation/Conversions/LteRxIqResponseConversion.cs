using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;
using System.Reflection;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LteRxIqResponseConversion : INta2ResponseSubblockConverter
    {
        // Trace source to record the logged events.
        private MarvinTraceSource trace;

        /// <summary>
        /// Function parses the ISI response message bytes to NTA response subblock object.
        /// </summary>
        /// <param name="bytes">
        /// The ISI response message as an array containing the bytes.
        /// </param>
        /// <returns>
        /// A response subblock parsed into an object.
        /// </returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // Trace source to the current class.
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);

            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int b_index = 0;
            ushort profile_id = HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            if (profile_id != 0x1086)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, profile_id);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            // The length word is skipped; only the mask and sample count decide how far the body
            // is read.
            HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]); // LENGTH
            b_index += 2;
            short status = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            short info = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            LteBand lteBand = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            ushort band_ch = HelperFunctions.UMsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;
            LteSubFrames sfMask = (LteSubFrames)(ushort)HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;

            // Calculate the count of enabled subframes.
            short count_of_sf = 0;
            // Counts the set bits of the mask. Example: mask 0x0005 gives 5&1=1 (count 1), then
            // shift to 2; 2&1=0, then shift to 1; 1&1=1 (count 2), then shift to 0 and stop, so
            // count_of_sf is 2. A zero mask passes through the loop once and leaves the count at
            // 0.
            short temp_sfmask = (short)sfMask;
            do
            {
                if ((temp_sfmask & 0x1) != 0)
                {
                    count_of_sf++;
                }
                temp_sfmask = (short)(temp_sfmask >> 1);
            } while (temp_sfmask != 0);

            IQSelect iqSelect = (IQSelect)(ushort)HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            b_index += 2;

            // Get the amount of power data
            short power_data_size = HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]);
            // With a zero or negative size the inner loops read nothing, but an empty list is
            // still added for each enabled subframe.
            b_index += 2;

            List<List<short>> __I_powers = new List<List<short>>();
            List<List<short>> __Q_powers = new List<List<short>>();

            // Retrieve the all subframes within the response. Notice, the maximum allowed amount of subframes is 10
            for (int i = 0; i < count_of_sf; i++)
            {
                if( iqSelect == IQSelect.I || iqSelect == IQSelect.IQ)
                {
                    List<short> __I_power_on_subframe = new List<short>();
                    for (int ii = 0; ii < power_data_size; ii++)
                    {
                        __I_power_on_subframe.Add(HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]));
                        b_index += 2;
                    }
                    __I_powers.Add(__I_power_on_subframe);
                }
                if (iqSelect == IQSelect.Q || iqSelect == IQSelect.IQ)
                {
                    List<short> __Q_power_on_subframe = new List<short>();
                    for (int ii = 0; ii < power_data_size; ii++)
                    {
                        __Q_power_on_subframe.Add(HelperFunctions.MsLsToWord(bytes[b_index], bytes[b_index + 1]));
                        b_index += 2;
                    }
                    __Q_powers.Add(__Q_power_on_subframe);
                }
            }

            // Add the empty SUBFRAME power datas
            int amountOfEmptySubFrames = 10;
            if(iqSelect == IQSelect.I || iqSelect == IQSelect.IQ)
            {
                amountOfEmptySubFrames -= count_of_sf;
            }
            for (int i = 0; i < amountOfEmptySubFrames; i++)
            {
                __I_powers.Add(new List<short>());
            }

            // Add the empty SUBFRAME power datas
            amountOfEmptySubFrames = 10;
            if (iqSelect == IQSelect.Q || iqSelect == IQSelect.IQ)
            {
                amountOfEmptySubFrames -= count_of_sf;
            }
            for (int i = 0; i < amountOfEmptySubFrames; i++)
            {
                __Q_powers.Add(new List<short>());
            }
             
            LteRXIqResponse response = new LteRXIqResponse(lteBand, band_ch, sfMask, 
            __I_powers[0], __Q_powers[0],
            __I_powers[1], __Q_powers[1],
            __I_powers[2], __Q_powers[2],
            __I_powers[3], __Q_powers[3],
            __I_powers[4], __Q_powers[4],
            __I_powers[5], __Q_powers[5],
            __I_powers[6], __Q_powers[6],
            __I_powers[7], __Q_powers[7],
            __I_powers[8], __Q_powers[8],
            __I_powers[9], __Q_powers[9]);

            // Status and info are not constructor arguments, so they are set after construction.
            response.Status = status;
            response.Info = info;

            return response;
        }
    }
}
