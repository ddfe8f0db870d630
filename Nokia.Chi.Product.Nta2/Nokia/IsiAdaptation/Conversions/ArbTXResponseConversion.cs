/*
 * Parses an arbitrary-waveform TX response byte array into an ArbTXResponse. It checks the
 * subblock id word, skips the length word and reads signed status, info and point count, then
 * reads that many unsigned data words starting at byte 10. Every word is built from two
 * consecutive bytes, with the first byte passed as the most significant.
 */
using System;
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.IO;
using System.Reflection;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ArbTXResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            // For Tracing
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            int index = 0;

            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // A mismatched id is traced and raised as InvalidDataException, so no partial response
            // object is returned.
            if (subblockId != (ushort)MessageSubBlock_PS_LTEFDD_CAL_RESP.RX_ARB_TX_RESP)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            // Read only to advance index; the data loop is driven by numberOfPoints, not by this
            // length.
            UInt16 subblockLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            short status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            short info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // Signed, so a negative count makes the loop below run zero times and yields an empty
            // Data list.
            short numberOfPoints = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            var responseSubBlock = new ArbTXResponse();

            List<ushort> data = new List<ushort>();
            // There is no bound check: bytes must hold 10 + 2 × numberOfPoints bytes (16 for 3
            // points), or indexing throws IndexOutOfRangeException.
            for (int i = 0; i < numberOfPoints; i++)
            {
                data.Add(HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]));
                index += 2;
            }

            responseSubBlock.Status = status;
            responseSubBlock.Info = info;
            responseSubBlock.Data = data;

            return responseSubBlock;
        }
    }
}
