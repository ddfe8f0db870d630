/*
 * Parses an IQ-capture response subblock by walking an index through the byte array in 2-byte
 * steps. It reads the id (which must be 4178), length, status, info, band, channel, IQ selection
 * and sample count, then the sample words. The IQ selection decides which sample lists are filled.
 * Status and info are set on the result through its ResponseSubBlock base after construction.
 */
using System.Collections.Generic;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class Cdma2kRxIqResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().DeclaringType.Name);

            int i = 0;
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // A mismatched id is traced as an error and raised as InvalidDataException before any
            // field is read.
            if (subblockId != 4178)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodInfo.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // The length word is read only to step past it; parsing relies on the fixed offsets
            // instead.
            HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            short status = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            short info = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            Cdma2kBand rfband = (Cdma2kBand)(ushort)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            ushort chan = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            IQSelect iqSelect = (IQSelect)(ushort)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            short iqLen = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            List<short> iqBufferI = new List<short>();
            List<short> iqBufferQ = new List<short>();

            if (iqSelect == IQSelect.I || iqSelect == IQSelect.IQ)
            {
                for (int j = 0; j < iqLen; j++)
                {
                    iqBufferI.Add(HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]));
                    i += 2;
                }
            }

            if (iqSelect == IQSelect.Q || iqSelect == IQSelect.IQ)
            {
                for (int j = 0; j < iqLen; j++)
                {
                    iqBufferQ.Add(HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]));
                    i += 2;
                }
            }

            ////Maneuver the response subblock result into a Cdma2kRXIQResponse instance
            Cdma2kRXIQResponse cdma2kRXIQResponse = new Cdma2kRXIQResponse(rfband, chan.ToString(), iqSelect, iqBufferI, iqBufferQ);
            (cdma2kRXIQResponse as ResponseSubBlock).Status = (int)status;
            (cdma2kRXIQResponse as ResponseSubBlock).Info = (int)info;

            // Return the cdma2kRXIQResponse instance
            return cdma2kRXIQResponse;
        }
    }
}
