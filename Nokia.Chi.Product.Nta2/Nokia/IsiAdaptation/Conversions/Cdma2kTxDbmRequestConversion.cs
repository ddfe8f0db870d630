/*
 * Serializes a Cdma2kTXDbmRequest into a variable-length subblock with id 4179. A 16-byte fixed
 * part holds band, channel, spreading factor, radio config, step duration and step count. One
 * 16-bit power word per entry of Power follows. The total length is rounded up to a multiple of 4
 * before it is written into the header, so the header and the array size agree.
 */
using System;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kTxDbmRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            #region Access the cdma2kTXDbmRequest payload

            Cdma2kTXDbmRequest cdma2kTXDbmRequest = subblock as Cdma2kTXDbmRequest;

            #endregion

            #region Create the byte data
            // NumberOfSteps sets the size: 3 steps give 16 + 6 = 22, which is not a multiple of 4,
            // so 2 bytes are added for a total of 24; 2 steps give 20 with no padding.
            ushort subblockLength = (ushort)(16 + cdma2kTXDbmRequest.NumberOfSteps * 2);
            // isOdd is true when the length is not a multiple of 4. Because 16 + 2n is always
            // even, the remainder is then 2, and adding 2 is enough.
            bool isOdd = subblockLength % 4 == 0 ? false : true;
            if (isOdd)
            {
                subblockLength += 2;
            }

            byte[] subblockIsiContent = new byte[subblockLength];

            subblockIsiContent[0] = HelperFunctions.MsOfWord((ushort)4179);
            subblockIsiContent[1] = HelperFunctions.LsOfWord((ushort)4179);
            subblockIsiContent[2] = HelperFunctions.MsOfWord((ushort)subblockLength);
            subblockIsiContent[3] = HelperFunctions.LsOfWord((ushort)subblockLength);

            subblockIsiContent[4] = HelperFunctions.MsOfWord((ushort)cdma2kTXDbmRequest.RFBand);
            subblockIsiContent[5] = HelperFunctions.LsOfWord((ushort)cdma2kTXDbmRequest.RFBand);

            ushort chan = Convert.ToUInt16(cdma2kTXDbmRequest.Channel);
            subblockIsiContent[6] = HelperFunctions.MsOfWord(chan);
            subblockIsiContent[7] = HelperFunctions.LsOfWord(chan);

            subblockIsiContent[8] = HelperFunctions.MsOfWord(cdma2kTXDbmRequest.SpreadingFactor);
            subblockIsiContent[9] = HelperFunctions.LsOfWord(cdma2kTXDbmRequest.SpreadingFactor);

            subblockIsiContent[10] = HelperFunctions.MsOfWord((ushort)cdma2kTXDbmRequest.RadioConfig);
            subblockIsiContent[11] = HelperFunctions.LsOfWord((ushort)cdma2kTXDbmRequest.RadioConfig);

            subblockIsiContent[12] = HelperFunctions.MsOfWord(cdma2kTXDbmRequest.StepDuration);
            subblockIsiContent[13] = HelperFunctions.LsOfWord(cdma2kTXDbmRequest.StepDuration);

            subblockIsiContent[14] = HelperFunctions.MsOfWord(cdma2kTXDbmRequest.NumberOfSteps);
            subblockIsiContent[15] = HelperFunctions.LsOfWord(cdma2kTXDbmRequest.NumberOfSteps);

            int startIndex = 16;
            // Power values start at offset 16. Each short is cast to ushort, which keeps its bit
            // pattern, so -5 is written as the word 65531. The buffer is sized from NumberOfSteps,
            // so Power must not hold more entries than that.
            foreach (short p in cdma2kTXDbmRequest.Power)
            {
                ushort pp = (ushort) p;
                subblockIsiContent[startIndex] = HelperFunctions.MsOfWord(pp);
                subblockIsiContent[startIndex + 1] = HelperFunctions.LsOfWord(pp);
                startIndex += 2;
            }

            // The array is zero-filled at allocation, so the padding bytes are already zero.
            if (isOdd)
            {
                subblockIsiContent[startIndex] = 0;
                subblockIsiContent[startIndex] = 0;
            }
            #endregion

            return subblockIsiContent;
        }
    }
}
