/*
 * Builds two static lookup tables of audio subblock converters. One maps a request SubBlockType to
 * the converter that serializes it. The other maps a numeric response subblock id to the converter
 * that parses the response bytes. The static constructor fills both tables once, before the type
 * is first used, and each table gets eight entries.
 */
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class ChiNta2AudioConversions
    {
        /// <summary>
        /// readonly only stops the field from being reassigned; the dictionary itself stays mutable
        /// and is shared by every caller.
        /// </summary>
        public static readonly Dictionary<SubBlockType, INta2SubblockConverter> INta2AudioSubblockConverterConverters;

        /// <summary>
        /// Keys are the subblock ids found in the first two bytes of a response, and the matching
        /// converter checks that same id again, throwing InvalidDataException on a mismatch.
        /// </summary>
        public static readonly Dictionary<int, INta2ResponseSubblockConverter> INta2AudioResponseSubblocConverters;

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, and an exception here turns into a
        /// TypeInitializationException on every later use of this type, so each key must appear
        /// only once.
        /// </summary>
        static ChiNta2AudioConversions()
        {
            INta2AudioSubblockConverterConverters = new Dictionary<SubBlockType, INta2SubblockConverter>();
            INta2AudioResponseSubblocConverters = new Dictionary<int, INta2ResponseSubblockConverter>();

            // For the generate and measure pairs shown, the response id is one more than the
            // request id: 0x1603 = 5635 pairs with 5636, and 5637 pairs with 5638.
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioSignalGenerateRequest,
                                                      new AudioSignalGenerateRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioSignalMeasureRequest,
                                                      new AudioSignalMeasureRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioSignalLoopRequest,
                                                      new AudioSignalLoopRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioRXTriggerRequest,
                                                      new AudioRXTriggerRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioRecordRequest,
                                                      new AudioRecordRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioPlayRequest,
                                                      new AudioPlayRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioMultipleMicMeasureRequest,
                                                      new AudioMultipleMicMeasureRequestConversion());
            INta2AudioSubblockConverterConverters.Add(SubBlockType.AudioSignalExternalLoopRequest,
                                                      new AudioSignalExternalLoopRequestConversion());

            // 5636 and 5638 are the ids that the generate and measure response converters require,
            // so storing one of them under another key would send bytes to a converter that
            // rejects them.
            INta2AudioResponseSubblocConverters.Add(5636, new AudioSignalGenerateResponseConversion());
            INta2AudioResponseSubblocConverters.Add(5638, new AudioSignalMeasureResponseConversion());
            INta2AudioResponseSubblocConverters.Add(5640, new AudioSignalLoopResponseConversion());
            INta2AudioResponseSubblocConverters.Add(5634, new AudioRXTriggerResponseConversion());
            INta2AudioResponseSubblocConverters.Add(5650, new AudioRecordResponseConversion());
            INta2AudioResponseSubblocConverters.Add(5648, new AudioPlayResponseConversion());
            INta2AudioResponseSubblocConverters.Add(
                5654,
                new AudioMultipleMicMeasureResponseConversion());
            INta2AudioResponseSubblocConverters.Add(
                5652,
                new AudioSignalExternalLoopResponseConversion());
        }
    }
}
