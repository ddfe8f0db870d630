/*
 * Records sound from a chosen input source on both channels into AudioFileLocation.Mmc for a set
 * time, without returning data. The constructor captures the source and duration. ExecuteCore
 * registers the audio conversions, opens a controller from the injected factory, sends one
 * AudioRecordRequest as a block sequence and waits for the recording to end. The send has a 5
 * second limit and the wait allows the recording time plus 5 seconds; a bad status from either
 * throws DeviceTestResponseException. PlayRecordedSoundCommand reads from the same file location.
 */
#region Using Directives
using System;
using Nokia.Antares.Command;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Nta2;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.NtaBlockLibrary;
#endregion

namespace Nokia.Antares.Wp8.AudioTest
{
    /// <summary>
    /// Records a sound via microphone.
    /// </summary>
    [PhoneMode(someMode: PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class RecordSoundCommand : Command.Command
    {
        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(5000);
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(5000);
        /// <summary>
        /// Used both as the request's millisecond Time and to lengthen the wait limit.
        /// </summary>
        private readonly TimeSpan recordTime;
        private readonly AudioRecorderInputSource audioRecorderInputSource;

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        public RecordSoundCommand(AudioRecorderInputSource audioRecorderInputSource, TimeSpan recordTime)
        {
            this.recordTime = recordTime;
            this.audioRecorderInputSource = audioRecorderInputSource;
        }

        /// <summary>
        /// Execution of the action, all the commands for this action are here.
        /// </summary>
        protected override void ExecuteCore()
        {
            IChiNta2 controller;
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2AudioConversions.INta2AudioSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2AudioConversions.INta2AudioResponseSubblocConverters);

            using (this.Factory.Create(out controller, converter))
            {
                var request = new AudioRecordRequest();
                request.AudioChannel = AudioChannel.BothChannels;
                request.FileLocation = AudioFileLocation.Mmc;
                // The input enum is cast through ushort, so AudioRecorderInputSource and
                // AudioInputChannel must share numeric values.
                request.Source = (AudioInputChannel)(ushort)this.audioRecorderInputSource;
                // The fraction is dropped, so 2000.9 ms gives 2000; a recording longer than 65535
                // ms does not fit this ushort.
                request.Time = (ushort) this.recordTime.TotalMilliseconds;

                var seq = new BlockSequence();
                var item = new BlockItem("AudioRequest", request);
                seq.Items.Add(item);

                // Only TestStarted counts as a started recording; any other cast status is thrown.
                var sendResult = controller.SendSequenceRequest(seq, SendTimeout);
                var status = (DeviceTestErrorReason)sendResult.Status;
                if (status != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(
                        status,
                        string.Format("AudioRecordRequest(SendSequenceRequest): Not OK status received: {0}", status));
                }

                // For example, a 10 second recording waits up to 15000 ms, which gives the device
                // the whole recording time plus a margin to answer.
                var response = controller.WaitForResults(TimeSpan.FromMilliseconds(this.recordTime.TotalMilliseconds + WaitTimeout.TotalMilliseconds));
                if (response.Status != 0)
                {
                    status = (DeviceTestErrorReason)response.Status;
                    throw new DeviceTestResponseException(
                        status,
                        string.Format("AudioRecordRequest(WaitForResults): Not OK status received: {0}", status));
                }
            }
        }
    }
}
