/*
 * Parses a multiple-mic measure response subblock from a byte array into a response object holding
 * a list of per-microphone measurement lists. After checking the id word, it reads status and
 * info, skips two alignment bytes and reads a block count. For each block it then reads a
 * microphone channel, a point count and that many frequency/level pairs. The read position
 * advances two bytes per field, with no padding between blocks or points.
 */
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation;
using System.IO;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class AudioMultipleMicMeasureResponseConversion : INta2ResponseSubblockConverter
    {
        MarvinTraceSource trace;
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().DeclaringType.Name);

            // Running byte offset. Every field is a two-byte word, so each read is followed by
            // index += 2.
            uint index = 0;
            ushort subblockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            // Any other id is logged in hex and rejected with InvalidDataException before further
            // bytes are read.
            if (subblockId != 0x1616)
            {
                this.trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", MethodBase.GetCurrentMethod().DeclaringType.Name, subblockId);
                throw new InvalidDataException("Wrong subblock id reseived");
            }

            ushort messageLength = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            int returnStatus = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            int returnInfo = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            AudioMultipleMicMeasureResponse response = new AudioMultipleMicMeasureResponse(returnStatus, returnInfo);
            index += 2; // alignment
            // Example: one block with two points needs 12 header bytes, 4 for mic and count, and 8
            // for the points, 24 in all. A shorter array throws IndexOutOfRangeException on
            // access.
            int parsedBlocks = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            response.AudioMeasList = new List<AudioMeasList>();
            for (int i = 0; i < parsedBlocks; i++)
            {
                AudioMeasList audioMeasList = new AudioMeasList();
                audioMeasList.AudioPoints = new List<AudioPoint>();
                // The word is cast to the enum without range checking, so unknown channel values
                // pass through as undefined enum values.
                audioMeasList.Mic = (AudioInputChannel)(ushort)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
                index += 2;

                int points = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
                index += 2;

                for (int j = 0; j < points; j++)
                {
                    AudioPoint audioPoint = new AudioPoint();
                    audioPoint.AudioFrequency = (ushort)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
                    index += 2;
                    audioPoint.AudioLevel = (ushort)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
                    index += 2;
                    audioMeasList.AudioPoints.Add(audioPoint);
                }
                response.AudioMeasList.Add(audioMeasList);
            }
            return response;
        }
    }
}
