/*
 * Covers reading battery usage, the current measurement activity, and the headset and audio
 * commands in test mode. Usage builds the sub-block answer that carries one raw usage value as its
 * last double word. Each Nta2(0, Usage(n)) call therefore supplies the reading n. The activity
 * test sets up every answer the activity needs, in order, and ends by checking that none is left
 * over.
 */
using System;
using System.Linq;
using Nokia.Antares.Wp8.AudioTest;
using Nokia.Antares.Wp8.CurrentMeasurement;
using Nokia.Antares.Wp8.Exception;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class CurrentAudioTests : Wp8TestModeTests
    {
        private static byte[] Usage(int value)
        {
            // Only the final Dword varies between calls. The other fields are fixed.
            return SubBlock(0x1404, 0, 0, 0, 0, 0, 0, Word(1), Word(0), 0, 0, Dword(value));
        }

        [Fact]
        public void BatteryUsageIsReadAndTheCurrentMeasurementTestComparesEachPartOnAndOff()
        {
            this.Nta2(0, Usage(321));
            Assert.Equal(321, this.Execute(new ReadBatteryUsageRawValueQuery()).Result);
            // This status value must be reported as TestIsRunning.
            this.Nta2NotStarted(0x09);
            Assert.Equal(DeviceTestErrorReason.TestIsRunning, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadBatteryUsageRawValueQuery())).Reason);

            // The answers are listed in the order the activity consumes them. The six readings
            // 200, 100, 100, 150, 100 and 130 come back as the progress currents in the same
            // order. So each event reports the reading taken for its step, with display measured
            // high first and light and vibra measured low first.
            this.Sos(3, 0);
            this.Sos(101, 0);
            this.Sos(0x8B, 0);
            this.Nta2(0, Usage(200));
            this.Sos(3, 0);
            this.Nta2(0, Usage(100));
            this.Sos(3, 0);
            this.Sos(3, 0);
            this.Sos(103, Bytes(0, 1, 105, 0, 0, 12, Dword(1), 4, "Red", 0));
            this.Nta2(0, Usage(100));
            this.Sos(101, 0);
            this.Nta2(0, Usage(150));
            this.Sos(101, 0);
            this.Sos(101, 0);
            this.Nta2(0, Usage(100));
            this.Sos(0x8B, 0);
            this.Nta2(0, Usage(130));
            this.Sos(0x8B, 0);
            this.Sos(0x8B, 0);
            Assert.True(this.Execute(new CurrentMeasurementTestActivity()).Result);
            var progress = this.EventsOf<CurrentMeasurementTestProgressEvent>();
            Assert.Equal("DisplayHi DisplayLo LightLo LightHi VibraLo VibraHi", string.Join(" ", progress.Select(e => e.TestName)));
            Assert.Equal(new[] { 200, 100, 100, 150, 100, 130 }, progress.Select(e => e.Current));
            // No answer is left unused, so the activity made exactly the exchanges scripted above.
            Assert.Empty(this.Phone.Replies);
        }

        [Fact]
        public void HeadsetIsReadAndSoundIsGeneratedRecordedAndPlayed()
        {
            this.Sos(0x4F, 0x00, 0x01, 0x71, 0x08, 0x00, 0x01);
            Assert.True(this.Execute(new ReadHeadsetStatusQuery()).Result);
            // A two-byte answer whose first byte is set must be reported as TestFail.
            this.Sos(0x4F, 0x01, 0x00);
            Assert.Equal(DeviceTestErrorReason.TestFail, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadHeadsetStatusQuery())).Reason);

            this.Nta2(0);
            this.Execute(new GenerateAudioSignalCommand(AudioPlayerOutputSource.Ihf, 50, 1000, TimeSpan.FromMilliseconds(100)));
            var generate = this.Sent(-1);
            this.Nta2(0);
            this.Execute(new RecordSoundCommand(AudioRecorderInputSource.RefMic, TimeSpan.FromMilliseconds(100)));
            var record = this.Sent(-1);
            this.Nta2(0);
            this.Execute(new PlayRecordedSoundCommand(AudioPlayerOutputSource.Headset, 10, TimeSpan.FromMilliseconds(100)));
            var play = this.Sent(-1);
            // Bytes 7 and 8 of each sent message are combined big-endian into one 16-bit value.
            // The three commands must each send a different value there.
            Assert.Equal(3, new[] { generate, record, play }.Select(m => m[7] << 8 | m[8]).Distinct().Count());
            this.Nta2(0x05);
            Assert.Equal(DeviceTestErrorReason.NoDataAvailable, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new RecordSoundCommand(AudioRecorderInputSource.RefMic, TimeSpan.FromMilliseconds(100)))).Reason);
        }
    }
}
