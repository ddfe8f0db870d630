namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    
    using global::Nokia.Marvin.Utilities;

    using global::Nokia.NtaBlockLibrary;
    
    
    /// <summary>
    /// This class will convert AB5300 NTA ISI messages to NTA subblocks 
    /// </summary>
    public class GsmRxIqResponseConversion :
                    Nta2.IsiAdaptation.INta2ResponseSubblockConverter
    {
        
        
        private MarvinTraceSource trace;

        /// <summary>
        /// This method convert AB5300 NTA isi message to NTA2 blocks
        /// </summary>
        /// <param name="bytes">AB5300 NTA isi message as bytes</param>
        /// <returns>NTA subblock</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            var method = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            
            int index = 0;
            UInt16 blockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            if (blockId != 0x1008)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, blockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            //Subblock length
            HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Status
            var status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Info
            var info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //RFBand
            var rfBand = (GsmBand)(UInt16)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //Channel
            var channel = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //TsActivity
            var tsActivity = (GsmTimeSlots)(UInt16)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //iqSelect
            var iqSelect = (IQSelect)(UInt16)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //size
            var size = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // countTs ends up as the number of set bits in the mask: the do-while adds the lowest
            // bit and shifts right until nothing is left, so 0x05 (binary 101) gives 2 and 0 gives
            // 0.
            short countTs = 0;

            short bits = (short)tsActivity;
            do { countTs += (short)(bits & 1); bits >>= 1; } while (bits != 0);

            List<List<short>> Is = new List<List<short>>();
            List<List<short>> Qs = new List<List<short>>();

            for (int i = 0; i < countTs; i++)
            {
                if (iqSelect == IQSelect.IQ ||
                    iqSelect == IQSelect.I)
                {
                    // Add I:s
                    List<short> tempList = new List<short>();

                    for (int j = 0; j < size; j++)
                    {
                        tempList.Add(HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]));
                        index += 2;
                    }
                    Is.Add(tempList);
                }

                if (iqSelect == IQSelect.IQ ||
                    iqSelect == IQSelect.Q)
                {
                    // Add Q:s
                    List<short> tempList = new List<short>();

                    for (int j = 0; j < size; j++)
                    {
                        tempList.Add(HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]));
                        index += 2;
                    }
                    Qs.Add(tempList);
                }
            }

            // Lists read from the buffer sit at indexes 0 to countTs - 1, and empty lists fill the
            // rest up to eight. A side that was not selected had nothing read, so it gets eight
            // empty lists.
            var count = 8;

            if (iqSelect == IQSelect.IQ ||
                    iqSelect == IQSelect.I)
            {
                count -= countTs;
            }
            for (int i = 0; i < count; i++)
            {
                Is.Add(new List<short>());
            }

            count = 8;

            if (iqSelect == IQSelect.IQ ||
                iqSelect == IQSelect.Q)
            {
                count -= countTs;
            }

            for (int i = 0; i < count; i++)
            {
                Qs.Add(new List<short>());
            }
            // Lists are passed in index order, not by the positions of the mask bits, so for mask
            // 0x05 the samples of slots 0 and 2 land in the first two argument pairs.
            var response = new GsmRXIqResponse(rfBand, 
                                               channel, 
                                               tsActivity, 
                                               Is[0], Qs[0],
                                               Is[1], Qs[1],
                                               Is[2], Qs[2],
                                               Is[3], Qs[3],
                                               Is[4], Qs[4],
                                               Is[5], Qs[5],
                                               Is[6], Qs[6],
                                               Is[7], Qs[7]);
            // Status and info are not constructor arguments, so they are set on the finished
            // object.
            response.Status = status;
            response.Info = info;

            return response;
        }
    }
}
