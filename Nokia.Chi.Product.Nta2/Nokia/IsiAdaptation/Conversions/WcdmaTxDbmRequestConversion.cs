/*
 * Encodes a WcdmaTXDbmRequest into a variable-length sub-block that holds one power value per
 * step. A 14-byte header carries id 0x1013, the total length, RFBand, Channel, SpreadingFactor,
 * StepDuration and NumberOfSteps. The Power values follow as two-byte words, MsOfWord byte first,
 * and the size is rounded up to a multiple of four.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class WcdmaTxDbmRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase methodInfo = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(methodInfo.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);
            // Any SubBlock that is not a WcdmaTXDbmRequest makes this cast throw
            // InvalidCastException.
            WcdmaTXDbmRequest enableSubblock = (WcdmaTXDbmRequest)subblock;

            // The size is the header plus two bytes per step: 3 steps give 20, already a multiple
            // of four, while 2 steps give 18, which the next line pads to 20.
            UInt16 length = (UInt16)(14 + 2 * enableSubblock.NumberOfSteps);
            bool reminder = length % 4 != 0;
            if (reminder) length += 2;
            byte[] isiMessage = new byte[length];
           
            isiMessage[0] = HelperFunctions.MsOfWord(0x1013);
            isiMessage[1] = HelperFunctions.LsOfWord(0x1013);

            isiMessage[2] = HelperFunctions.MsOfWord(length);
            isiMessage[3] = HelperFunctions.LsOfWord(length);

            isiMessage[4] = HelperFunctions.MsOfWord((UInt16)enableSubblock.RFBand);
            isiMessage[5] = HelperFunctions.LsOfWord((UInt16)enableSubblock.RFBand);

            // Convert.ToUInt16 checks the range and throws OverflowException for a Channel outside
            // 0 to 65535.
            UInt16 channel = Convert.ToUInt16(enableSubblock.Channel);
            isiMessage[6] = HelperFunctions.MsOfWord(channel);
            isiMessage[7] = HelperFunctions.LsOfWord(channel);

            isiMessage[8] = HelperFunctions.MsOfWord(enableSubblock.SpreadingFactor);
            isiMessage[9] = HelperFunctions.LsOfWord(enableSubblock.SpreadingFactor);

            isiMessage[10] = HelperFunctions.MsOfWord(enableSubblock.StepDuration);
            isiMessage[11] = HelperFunctions.LsOfWord(enableSubblock.StepDuration);

            isiMessage[12] = HelperFunctions.MsOfWord(enableSubblock.NumberOfSteps);
            isiMessage[13] = HelperFunctions.LsOfWord(enableSubblock.NumberOfSteps);

            // Power values start right after the header; the buffer was sized from NumberOfSteps,
            // so Power must hold no more than that many entries.
            int offset = 14;
            foreach (Int16 item in enableSubblock.Power)
            {
                // The cast keeps the two's-complement bits, so a power of -10 goes out as 0xFFF6.
                UInt16 power = (UInt16)(item);
                isiMessage[offset] = HelperFunctions.MsOfWord(power);
                isiMessage[offset + 1] = HelperFunctions.LsOfWord(power);
                offset += 2;
            }
            if (reminder)
            {
                isiMessage[offset] = 0x00;
                isiMessage[offset] = 0x00;
            }
                
            return isiMessage;
        }
    }
}
