/*
 * Converts a BT TX DAC request sub-block into a byte array and parses the matching response bytes
 * into a BTTXDacResponse. ChiNta2BTConversions fills two static lookup tables once: request
 * converters keyed by SubBlockType, and response converters keyed by the 16-bit sub-block id found
 * at the start of incoming bytes. Both converters use the same layout: a 16-bit id, a 16-bit total
 * length, then 16-bit fields. Each field is stored as its MsOfWord byte followed by its LsOfWord
 * byte.
 */
using System.Collections.Generic;
using Nokia.NtaBlockLibrary;
using Nokia.IsiAdaptation;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using System.IO;
using System.Reflection;
namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ChiNta2BTConversions
    {
        /// <summary>
        /// Maps each request SubBlockType to the converter that serializes it; it is filled by the
        /// static constructor before any caller can read it.
        /// </summary>
        public static readonly Dictionary<SubBlockType, INta2SubblockConverter> INta2BTSubblockConverterConverters;
        /// <summary>
        /// Keyed by the response sub-block id as an int, so a caller that has read the first two
        /// bytes of a response can pick its parser.
        /// </summary>
        public static readonly Dictionary<int, INta2ResponseSubblockConverter> INta2BTResponseSubblocConverters;

        /// <summary>
        /// Runs once before the class is first used; a duplicate key in any Add call would throw
        /// here and leave the type unusable with a TypeInitializationException.
        /// </summary>
        static ChiNta2BTConversions()
        {
            INta2BTSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            INta2BTResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();
            INta2BTSubblockConverterConverters.Add(SubBlockType.BTTXDacRequest, new BTTXDacRequestConversion());
            // The key 0x1D02 has to equal the id BTTXDacResponseConversion checks, or lookup and
            // parsing would disagree; it is one above the request id 0x1D01.
            INta2BTResponseSubblocConverters.Add(0x1D02, new BTTXDacResponseConversion());
        }
    }

    public class BTTXDacRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            // The trace source is rebuilt on every call from the declaring type's namespace, so
            // the field only holds the one from the latest call.
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            const ushort subblockId = 0x1D01;

            BTTXDacRequest request = (BTTXDacRequest)subblock;
            // The fixed part is 10 bytes (id, length, channel, step duration, step count) plus 2
            // bytes per step. Example: 3 steps give 16, already a multiple of 4; 2 steps give 14,
            // which the next branch rounds up to 16.
            uint length = (uint)(10 + (request.NumberOfSteps * 2));
            bool padding = false;
            // Because 10 + 2n is always even, the remainder is 0 or 2, so adding 2 always reaches
            // a multiple of 4.
            if ((length%4) != 0)
            {
                length += 2;
                padding = true;
            }
            byte[] isiMessage = new byte[length];

            int index = 0;
            isiMessage[index++] = HelperFunctions.MsOfWord(subblockId);
            isiMessage[index++] = HelperFunctions.LsOfWord(subblockId);
            // The length is written after padding was added, so the length field also counts the
            // two trailing zero bytes.
            isiMessage[index++] = HelperFunctions.MsOfWord((ushort)length);
            isiMessage[index++] = HelperFunctions.LsOfWord((ushort)length);
            isiMessage[index++] = HelperFunctions.MsOfWord((ushort)request.Channel);
            isiMessage[index++] = HelperFunctions.LsOfWord((ushort)request.Channel);
            isiMessage[index++] = HelperFunctions.MsOfWord(request.StepDuration);
            isiMessage[index++] = HelperFunctions.LsOfWord(request.StepDuration);
            isiMessage[index++] = HelperFunctions.MsOfWord(request.NumberOfSteps);
            isiMessage[index++] = HelperFunctions.LsOfWord(request.NumberOfSteps);
            // Writes one 16-bit word per Dac entry; the array was sized from NumberOfSteps, so Dac
            // needs that many entries to fill the message as laid out.
            foreach (var item in request.Dac)
            {
                ushort convertedItem = (ushort)item;
                isiMessage[index++] = HelperFunctions.MsOfWord(convertedItem);
                isiMessage[index++] = HelperFunctions.LsOfWord(convertedItem);
            }
            if (padding)
            {
                isiMessage[index++] = 0x00;
                isiMessage[index] = 0x00;
            }
            return isiMessage;
        }
    }

    public class BTTXDacResponseConversion : INta2ResponseSubblockConverter
    {
        private MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase method = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);
            uint index = 0;
            const ushort BTTXDacResponseSubblockID = 0x1D02;
            ushort subblockID = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // On a mismatched id the hex value is logged and InvalidDataException thrown, so no
            // partial response is returned.
            if (subblockID != BTTXDacResponseSubblockID)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                    MethodBase.GetCurrentMethod().DeclaringType.Name, subblockID);
                throw new InvalidDataException("Wrong subblock id reseived");
            }
            ushort length = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            BTTXDacResponse response = new BTTXDacResponse();
            // Status, Info and DetectedPower sit at byte offsets 4, 6 and 8, so the input needs at
            // least 10 bytes.
            response.Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            response.DetectedPower = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            return response;
        }
    }
}
