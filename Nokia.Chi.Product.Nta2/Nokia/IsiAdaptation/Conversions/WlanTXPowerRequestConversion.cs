/*
 * Serializes a WlanTXPowerRequest into a variable-length subblock 0x1A09, registered under
 * SubBlockType.WlanTXPowerRequest; WlanTXPowerResponseConversion parses the 0x1A0A reply. The size
 * is computed first from NumberOfSteps and rounded up to a multiple of four. The header words are
 * written next, followed by one word per Power entry, then zero padding up to the rounded size.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    //struct WlanTXPowerReq
    //Description: Measurement request for TXPower (Transmitted Power) sweeping on a dedicated channel. 
    //{
	   // word sb_id; 
    //    word sb_length; 
    //    word sb_alignment; 
    //    char band;   // 1 = 2.4GHz, 2 = 5GHz, 3 = 10GHz 
    //    word channel; 
    //    word sweep_step_duration; 
    //    word number_of_sweeps; 
    //    word power[WlanTXPowerReq_power_MAX_COUNT]; 
    //}; 

    public class WlanTXPowerRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        /// <summary>
        /// Converts NtaBlock ISI subblock to IsiMessage
        /// </summary>
        /// <param name="subblock">DPC object of type NtaBlockLibrary.SubBlock</param>
        /// <returns></returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            this.trace = new Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // The cast throws InvalidCastException when given any other subblock type.
            NtaBlockLibrary.WlanTXPowerRequest wlanReadPowerBEB = (NtaBlockLibrary.WlanTXPowerRequest)subblock;

            // Allows 12 header bytes plus two bytes per step. Because 12 + 2n is even, its
            // remainder modulo 4 is only 0 or 2, and adding that remainder gives a multiple of
            // four. For example, n = 3 gives 18, remainder 2, length 20; n = 2 gives 16, remainder
            // 0, length 16.
            ushort subblock_length = (ushort)(12 + 2 * wlanReadPowerBEB.NumberOfSteps); ;
            int padding = subblock_length % 4;
            subblock_length += (ushort)padding;
            byte[] msg = new byte[subblock_length];
            int indx = 0;

            msg[indx++] = HelperFunctions.MsOfWord((ushort)0x1A09);
            msg[indx++] = HelperFunctions.LsOfWord((ushort)0x1A09);
            // The length written here already includes the padding, so it equals msg.Length.
            msg[indx++] = HelperFunctions.MsOfWord((ushort)subblock_length);
            msg[indx++] = HelperFunctions.LsOfWord((ushort)subblock_length);
            msg[indx++] = HelperFunctions.MsOfWord((UInt16)wlanReadPowerBEB.WlanBand);
            msg[indx++] = HelperFunctions.LsOfWord((UInt16)wlanReadPowerBEB.WlanBand);
            msg[indx++] = HelperFunctions.MsOfWord((UInt16)wlanReadPowerBEB.Channel);
            msg[indx++] = HelperFunctions.LsOfWord((UInt16)wlanReadPowerBEB.Channel);
            msg[indx++] = HelperFunctions.MsOfWord(wlanReadPowerBEB.StepDuration);
            msg[indx++] = HelperFunctions.LsOfWord(wlanReadPowerBEB.StepDuration);
            msg[indx++] = HelperFunctions.MsOfWord(wlanReadPowerBEB.NumberOfSteps);
            msg[indx++] = HelperFunctions.LsOfWord(wlanReadPowerBEB.NumberOfSteps);

            UInt16 power;
            // Each Power entry fills one word, starting at offset 12. The entries must number
            // NumberOfSteps, because extra entries would index past the end of msg and throw
            // IndexOutOfRangeException.
            foreach (Int16 item in wlanReadPowerBEB.Power)
            {
                // The cast keeps the 16-bit pattern, so a power of -8 is written as the bytes
                // 0xFF, 0xF8.
                power = (UInt16) item;
                msg[indx++] = HelperFunctions.MsOfWord(power);
                msg[indx++] = HelperFunctions.LsOfWord(power);
            }

            // SBLock needs to be aligned on aligment of 4 bytes
            if (padding != 0)
            {
                // With padding 2 the loop runs once and writes the two zero bytes that bring indx
                // to the rounded length; for n = 3 these are offsets 18 and 19.
                for (int i = 1; i < padding; i++)
                {
                    msg[indx++] = 0x00;
                    msg[indx++] = 0x00;
                }
            }

            return msg;
        }
    }
}
