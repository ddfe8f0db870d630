using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity;
using System.IO;
using Nokia.NtaBlockLibrary;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class TdscdmaRxIqResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        // Converting a response from phone into something the application will know how to use.
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase mb = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(mb.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // SUBBLOCK OFFSET INITIALIZATION
            int sbOffset = 0;

            // Subblock ID should be back as expected - Otherwise throw an exception.
            ushort temp = HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;
            // Only id 0x101C is accepted; other ids are traced and raise InvalidDataException.
            if (temp != 0x101C)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name,temp);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Sublblock length
            HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]);
            sbOffset += 2;

            // Building response sublock
            // First to Status & Info
            int status = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            int info = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;

            // Now - the parameters...
            TdScdmaBand rfBand = (TdScdmaBand)(ushort)HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            ushort channel = HelperFunctions.UMsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            TdScdmaTimeSlots activity = (TdScdmaTimeSlots)(ushort)HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;

            // Count active time slots
            short activityCount = 0;
            // Counts set bits by testing bit 0 and shifting right until nothing is left; for
            // example, mask binary 10101 gives 3. A zero mask passes through the do-while once and
            // gives 0.
            short tempTimeSlots = (short)activity;
            do
            {
                if ((tempTimeSlots & 1) != 0)
                    activityCount += 1;
                tempTimeSlots >>= 1;
            } while (tempTimeSlots != 0);

            // A selection other than I, Q or IQ matches neither branch below, so no sample blocks
            // are read at all.
            IQSelect iqSelect = (IQSelect)(ushort)HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            // pointsCount is the number of samples in each block, not in the whole response; the
            // samples start at offset 18.
            short pointsCount = HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]); sbOffset += 2;
            List<List<short>> resultsI = new List<List<short>>();
            List<List<short>> resultsQ = new List<List<short>>();

            for (int i = 0; i < activityCount; i++)
            {

                if (iqSelect == IQSelect.I || iqSelect == IQSelect.IQ)
                {
                    List<short> tmpI = new List<short>();
                    for (int j = 0; j < pointsCount; j++)
                    {
                        tmpI.Add(HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]));
                        sbOffset += 2;
                    }

                    resultsI.Add(tmpI);
                }

                if (iqSelect == IQSelect.Q || iqSelect == IQSelect.IQ)
                {
                    List<short> tmpQ = new List<short>();
                    for (int j = 0; j < pointsCount; j++)
                    {
                        tmpQ.Add(HelperFunctions.MsLsToWord(bytes[sbOffset], bytes[sbOffset + 1]));
                        sbOffset += 2;
                    }

                    resultsQ.Add(tmpQ);
                }
            }

            int numberOfTimeSlots = 10;
            if (iqSelect == IQSelect.I || iqSelect == IQSelect.IQ)
                numberOfTimeSlots -= activityCount;
            for (int i = 0; i < numberOfTimeSlots; i++)
            {
                resultsI.Add(new List<short>());
            }

            numberOfTimeSlots = 10;
            if (iqSelect == IQSelect.Q || iqSelect == IQSelect.IQ)
                numberOfTimeSlots -= activityCount;
            for (int i = 0; i < numberOfTimeSlots; i++)
            {
                resultsQ.Add(new List<short>());
            }
            // Entries are matched by position, not by slot number: with mask binary 10100 the
            // first data block sits at index 0. Only indexes 0 to 6 are passed on, so any block at
            // index 7 or later is not passed to the response.
            var rxIqResponse =
                new TdScdmaRXIqResponse(rfBand, channel, iqSelect, activity, resultsI[0], resultsQ[0],
                                            resultsI[1], resultsQ[1], resultsI[2], resultsQ[2], resultsI[3], resultsQ[3],
                                            resultsI[4], resultsQ[4], resultsI[5], resultsQ[5], resultsI[6],
                                            resultsQ[6]);
            rxIqResponse.Status = status;
            rxIqResponse.Info = info;

            return rxIqResponse;
        }
    }
}
