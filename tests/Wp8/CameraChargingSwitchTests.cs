/*
 * Drives camera, flash, vibra, charging, wake-up sensor and memory card commands against the phone
 * set up by Wp8TestModeTests. Sos is called before each command with the bytes of the answer, once
 * for each exchange the command needs. Sent reads back the bytes the command sent, which lets the
 * tests check the request encoding. Failure answers are set up the same way. They must surface as
 * DeviceTestResponseException, in some cases with a specific Reason.
 */
using System.Linq;
using System.Threading;
using Nokia.Antares.Wp8.CameraTest;
using Nokia.Antares.Wp8.Charging;
using Nokia.Antares.Wp8.Exception;
using Nokia.Antares.Wp8.LightTest;
using Nokia.Antares.Wp8.MemoryCard;
using Nokia.Antares.Wp8.VibraTest;
using Xunit;

namespace Nokia.Tests.Wp8
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so the tests that share the
    /// "Phone" collection never run in parallel.
    /// </summary>
    [Collection("Phone")]
    public sealed class CameraChargingSwitchTests : Wp8TestModeTests
    {
        [Fact]
        public void CameraTestsStartAndTheirResultsAreRead()
        {
            // Five identical success answers, one for each start command that follows.
            for (var i = 0; i < 5; i++)
            {
                this.Sos(0x31, 0);
            }

            this.Execute(new StartCameraAfBrightnessTestCommand());
            this.Execute(new StartCameraBlemishTestCommand());
            this.Execute(new StartCameraBrightnessTestCommand());
            this.Execute(new StartCameraCoupletTestCommand());
            this.Execute(new StartCameraDefectivePixelTestCommand());
            // Sent(1) is the second start message, the blemish request. Its full byte encoding is
            // pinned here.
            Assert.Equal(new byte[] { 0x30, 3, 2, 1, 4, 0, 0, 3, 8, 1, 1, 1, 0, 0, 0 }, this.Sent(1));
            // All five start messages differ from each other, so no two start commands send the
            // same request.
            Assert.Equal(5, Enumerable.Range(0, 5).Select(i => string.Join(",", this.Sent(i))).Distinct().Count());

            // One answer buffer is reused for all five read commands. Its four words 3, 7, 10 and
            // 20 come back as the two blemish counts and the two thresholds, in that order.
            var reply = Bytes(0, 1, 4, 0, 0, 1, 40, 0, 0, 0, Word(3), Word(7), Word(10), Word(20));
            this.Sos(0x31, reply);
            var blemish = this.Execute(new ReadCameraBlemishTestResultCommand()).Result;
            Assert.Equal(new[] { 3, 7, 10, 20 }, new[] { blemish.BlemishCountLow, blemish.BlemishCountHigh, blemish.TresholdLow, blemish.TresholdHigh });
            this.Sos(0x31, reply);
            this.Execute(new ReadCameraAfBrightnessTestResultCommand());
            this.Sos(0x31, reply);
            this.Execute(new ReadCameraBrightnessTestResultCommand());
            this.Sos(0x31, reply);
            this.Execute(new ReadCameraCoupletTestResultCommand());
            this.Sos(0x31, reply);
            this.Execute(new ReadCameraDefectivePixelTestResultCommand());
            // This answer must be reported as TestNotActivated, not as a generic failure.
            this.Sos(0x31, 0x15, 0);
            Assert.Equal(DeviceTestErrorReason.TestNotActivated, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadCameraBlemishTestResultCommand())).Reason);
            // A start command also rejects an answer that is only a status byte.
            this.Sos(0x31, 0x03);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new StartCameraCoupletTestCommand()));
        }

        [Fact]
        public void FlashesAndVibraWorkAndTheVibraTestLeavesItOffWhenCancelled()
        {
            // The flash command takes a differently tagged answer. Its full request encoding is
            // checked right after it.
            this.Sos(0x5F, 0);
            this.Execute(new CameraFlashCommand());
            Assert.Equal(new byte[] { 0x5E, 0x01, 1, 0, 0x79 }, this.Sent(-1));
            this.Sos(0x31, 0);
            this.Execute(new CameraFlashlightFlashCommand());
            this.Sos(0x31, 0x40);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new CameraFlashlightFlashCommand()));

            this.Sos(0x8B, 0);
            this.Execute(new VibraOnCommand(50));
            // The on and off messages are kept so they can be compared with what the vibra
            // activity sends later.
            var on = this.Sent(-1);
            this.Sos(0x8B, 0);
            this.Execute(new VibraOffCommand());
            var off = this.Sent(-1);
            Assert.NotEqual(on, off);
            // No Sos call comes before this command, and it still reports true.
            Assert.True(this.Execute(new EndVibraOperationsCommand(true)).Result);

            // Two answers for the activity. The token cancels itself after 300 ms, yet the
            // activity returns true. The last two messages must equal the on and off messages
            // captured earlier, so the vibra ends switched off.
            this.Sos(0x8B, 0);
            this.Sos(0x8B, 0);
            using (var cancel = new CancellationTokenSource(300))
            {
                var test = new VibraTestActivity(2, 50);
                this.Context.Execute(test, cancel.Token);
                Assert.True(test.Result);
            }

            Assert.Equal(on, this.Sent(-2));
            Assert.Equal(off, this.Sent(-1));
        }

        [Fact]
        public void ChargingStartsAndStopsAndTheBatteryIsRead()
        {
            // The status answer carries 3800 and 80 as double words. They come back as Voltage
            // 3800 and CapacityLevel 8, so the capacity is the raw value divided by ten.
            this.Sos(0x89, Bytes(0, 1, 0xA1, 0x0C, 0, 0, Dword(3800), Dword(80)));
            var status = this.Execute(new ReadBatteryStatusQuery()).Result;
            Assert.Equal(new[] { 3800f, 8f }, new[] { status.Voltage, status.CapacityLevel });
            this.Sos(0x89, Bytes(0, 1, 0xA1, 0x08, 0, 0, Dword(3700)));
            Assert.Equal(3700, this.Execute(new ReadBatteryVoltageQuery()).Result);
            this.Sos(0x87, 0);
            this.Execute(new StartUsbChargingCommand(4200, 0));
            // The 4200 passed to the command appears in the request as Dword(4200).
            Assert.Equal(Bytes(0x86, 3, 2, 1, 8, 0, 2, Dword(4200), 1, 8, 0, 1, Dword(1)), this.Sent(-1));
            this.Sos(0x87, 0);
            this.Execute(new StopUsbChargingCommand());
            this.Sos(0x87, 0);
            this.Execute(new StartWirelessChargingCommand());
            this.Sos(0x87, 0);
            this.Execute(new StopWirelessChargingCommand());
            // Skip(2) leaves out the two battery reads. The four charging commands must each send
            // a different message.
            Assert.Equal(4, this.Phone.Received.Skip(2).Select(m => string.Join(",", m)).Distinct().Count());
            this.Sos(0x87, 1);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new StopWirelessChargingCommand()));
        }

        [Fact]
        public void CameraWakeUpSensorAndMemoryCardSwitchesAreRead()
        {
            // Each support query takes two answers. Both queries get identical answers yet return
            // opposite results, so they read different parts of the same data.
            this.Sos(0xF0, 0x02, 1, 2, 25);
            this.Sos(0x45, 0x00, 0x00, 0x08, 0x00);
            Assert.False(this.Execute(new ReadIfCameraWakeUpSensorIsSupportedQuery()).Result);
            this.Sos(0xF0, 0x02, 1, 2, 25);
            this.Sos(0x45, 0x00, 0x00, 0x08, 0x00);
            Assert.True(this.Execute(new ReadIfMemoryCardSwitchIsSupportedQuery()).Result);
            this.Sos(0x45, 0x00, 0x00, 0x10, 0x00, 0x10, 0x00);
            Assert.Equal(CameraWakeUpSensorStatus.IndoorLight, this.Execute(new ReadCameraWakeUpSensorStateQuery()).Result);
            this.Sos(0x45, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00);
            Assert.Equal(MemoryCardSwitchStatus.NotSet, this.Execute(new ReadMemoryCardSwitchStateQuery()).Result);
            this.Sos(0x4B, 0x00, 0x00);
            Assert.True(this.Execute(new ReadIsMemoryCardInsertedQuery()).Result);
            this.Sos(0x4B, 0x00, 0xFF);
            // The argument 2 appears as the second byte of the sent request, {0x4A, 2, 0}.
            Assert.False(this.Execute(new ReadIsMemoryCardInsertedQuery(2)).Result);
            Assert.Equal(new byte[] { 0x4A, 2, 0 }, this.Sent(-1));
            this.Sos(0x4B, 0x00, 0x07);
            // A third status value, 0x07, must map to ReadFailed.
            Assert.Equal(DeviceTestErrorReason.ReadFailed, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadIsMemoryCardInsertedQuery())).Reason);
        }
    }
}
