using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Nokia.Connectivity.IsiMessaging;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class LtetddRXIqResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Rebuilt on every call from the declaring type's namespace, so it only holds the source
        /// of the latest call.
        /// </summary>
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            // Read cursor that moves two bytes per word; samples start at byte 18. A buffer
            // shorter than the header plus the announced samples ends in IndexOutOfRangeException.
            int currentIndex = 0;

            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // Any other id is traced as an error and rejected with InvalidDataException before
            // further fields are read.
            if (subblockId != 0x10F5)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                                 MethodInfo.GetCurrentMethod().DeclaringType.Name,
                                 subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            ushort SubBlockTotalLength =
                HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            short status = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            short info = HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // MsLsToWord yields a signed short, so it is cast to ushort before the enum
            // conversion.
            LteBand band = (LteBand)(ushort)HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            ushort channel = HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            ushort radioFrameActivityRequest
                = HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            IQSelect IqSelect = (IQSelect)(ushort)HelperFunctions.MsLsToWord(bytes[currentIndex],
                                                                     bytes[currentIndex + 1]);
            currentIndex += 2;

            ushort iQbufferSize = HelperFunctions.UMsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]);
            currentIndex += 2;

            // Calculate number of radio frames on Radio frame activity
            short count = 0;
            ushort temp = radioFrameActivityRequest;

            // Counts set bits by shifting right until nothing is left. A mask of 0 runs once and
            // leaves count at 0, and 0x0005 gives 2.
            do
            {
                // Count the number of one
                if ((temp & 0x01) != 0)
                {
                    count++;
                }
                temp = (ushort)(temp >> 1);
            } while (temp != 0);

            // If both I and Q are given reduce buffer size to half
            if (IqSelect == IQSelect.IQ)
            {
                iQbufferSize /= 2;
            }

            List<List<short>> iSampleList = new List<List<short>>();
            List<List<short>> qSampleList = new List<List<short>>();

            List<short> iList = new List<short>();
            List<short> qList = new List<short>();

            // Create two lists. One for I and one for Q smaples.
            if (IqSelect == IQSelect.I ||
                IqSelect == IQSelect.IQ)
            {
                for (int i = 0; i < iQbufferSize; i++)
                {
                    iList.Add(HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]));
                    currentIndex += 2;
                }
            }

            if (IqSelect == IQSelect.Q ||
                IqSelect == IQSelect.IQ)
            {
                for (int i = 0; i < iQbufferSize; i++)
                {
                    qList.Add(HelperFunctions.MsLsToWord(bytes[currentIndex], bytes[currentIndex + 1]));
                    currentIndex += 2;
                }
            }

            int iListsCount = 10;

            if (IqSelect == IQSelect.I ||
                IqSelect == IQSelect.IQ)
            {
                iListsCount -= count;
            }

            // Put lists number according to radio frame activity
            int samplesPerFrame = count > 0 ? iQbufferSize / count : 0;
            for (int i = 0; i < 10 - iListsCount; i++)
            {
                iSampleList.Add(iList.GetRange(i * samplesPerFrame, samplesPerFrame));
            }
            for (int i = 0; i < iListsCount; i++)
            {
                iSampleList.Add(new List<short>());
            }

            // Q uses the same scheme and the same samplesPerFrame, so both components get slices
            // of equal size.
            int qListsCount = 10;

            if (IqSelect == IQSelect.Q ||
                IqSelect == IQSelect.IQ)
            {
                qListsCount -= count;
            }

            // Put lists number according to radio frame activity
            for (int i = 0; i < 10 - qListsCount; i++)
            {
                qSampleList.Add(qList.GetRange(i * samplesPerFrame, samplesPerFrame));
            }
            for (int i = 0; i < qListsCount; i++)
            {
                qSampleList.Add(new List<short>());
            }

            // The mask is passed on unchanged as LteSubFrames, and lists 0 to 9 of each set are
            // handed over.
            LtetddRXIqResponse response = new LtetddRXIqResponse(
                band,
                channel,
                (LteSubFrames)radioFrameActivityRequest,
                iSampleList[0], qSampleList[0],
                iSampleList[1], qSampleList[1],
                iSampleList[2], qSampleList[2],
                iSampleList[3], qSampleList[3],
                iSampleList[4], qSampleList[4],
                iSampleList[5], qSampleList[5],
                iSampleList[6], qSampleList[6],
                iSampleList[7], qSampleList[7],
                iSampleList[8], qSampleList[8],
                iSampleList[9], qSampleList[9]);

            response.Status = status;
            response.Info = info;

            return response;
        }
    }
}
