using System;
using Nokia.NtaBlockLibrary;
using System.Collections.Generic;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Audio signal measure response convert from ISI message.
    /// </summary>
    public class AudioSignalMeasureResponseConversion : global::Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.INta2ResponseSubblockConverter
    {
        private global::Nokia.Marvin.Utilities.MarvinTraceSource trace;

        /// <summary>
        /// Performs data conversion from <see cref="System.Byte">byte arrrays</see>
        /// to <see cref="Nokia.NtaBlockLibrary.ResponseSubBlock">ResponseSubBlock</see>,
        /// and return final message to Client.
        /// </summary>
        /// <param name="bytes">ISI message.</param>
        /// <returns>結果のResponseSubBlockオブジェクト。</returns>
        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            trace = new global::Nokia.Marvin.Utilities.MarvinTraceSource(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            // index
            uint index = 0;

            //0-1    5638    uint16 SubBlockHeader.MessageID, padding[3] SubBlockHeader.Filler1 SubBlockHeader.SubBlockType
            ushort subBlockId = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;
            // Only subblock id 5638 (0x1606) is accepted. Any other id is logged in hex and then
            // throws InvalidDataException.
            if (subBlockId != 5638)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}",
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                        subBlockId);
                throw (new System.IO.InvalidDataException("Wrong subblock id reseived"));
            }

            //2-3    100    uint16 SubBlockHeader.Length
            uint length = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //4-5  uint16 Status - Status of the operation - SubBlockHeader.ReturnValue
            short Status = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;

            //6-7  uint16 Info - Related to Status, when actual status where Rejected - Error - Pending, states why - SubBlockHeader.ErrorInfo
            short Info = HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
            index += 2;


            //8-9  pad
            index += 2;

            //10-11  8    uint16 SignalMeasurementResp.NumberOfFrequencies
            int NumberOfFreqPoints = HelperFunctions.MsLsToWord(bytes[10], bytes[11]);
            // The count is read from fixed offsets 10 and 11, which equal index at this point.
            // Moving index past them makes the points start at offset 12.
            index += 2;

            List<AudioPoint> AudioPoints = new List<AudioPoint>();

            // A count word of 0x8000 or more is negative after MsLsToWord, so the loop runs zero
            // times. Each point takes 8 bytes, so bytes must hold 12 + 8 × count; 8 points need
            // 76.
            for (int i = 0; i < NumberOfFreqPoints; i++)
            {
                AudioPoint ap = new AudioPoint();
                ap.AudioFrequency = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
                index += 2;
                ap.AudioLevel = HelperFunctions.UMsLsToWord(bytes[index], bytes[index + 1]);
                index += 2;
                // Casting through ushort keeps the channel word in 0..65535 before the enum
                // conversion, so 0xFFFF gives 65535 rather than -1.
                ap.Channel = (AudioChannel)(ushort)HelperFunctions.MsLsToWord(bytes[index], bytes[index + 1]);
                index += 2;
                index += 2;//pad
                AudioPoints.Add(ap);
            }

            // Status and Info stay signed shorts until widened here, so 0xFFFF arrives as -1.
            AudioSignalMeasureResponse STb = new AudioSignalMeasureResponse((int)Status, (int)Info, AudioPoints);

            return STb;
            
        }
    }
}
