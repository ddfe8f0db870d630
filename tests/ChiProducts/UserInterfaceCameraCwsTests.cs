/*
 * Exercises the user interface, camera and CWS product classes over SoS test replies. Most calls
 * are checked for the decoded reply and, via Sent, the request. Some take more than one reply:
 * SnapPicture uses a capture reply and then a fetch reply, and writes the fetched bytes into a
 * file. The camera test works in a new temporary folder that it deletes at the end.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.Camera;
using Nokia.Chi.Product.Cws;
using Nokia.Chi.Product.UserInterface;
using Xunit;

namespace Nokia.Tests.ChiProducts
{
    public sealed class UserInterfaceCameraCwsTests : ChiProductTests
    {
        [Fact]
        public void TouchDisplayKeypadLedAudioAndProximityTests()
        {
            var ui = ChiUserInterface.CreateInstance(this.Connection);
            ui.Initialize();
            this.Sos(10, 0);
            Assert.Equal(0, ui.TouchTestStart());
            // Two touch records follow the count: x and y as words, then two more bytes; the
            // trailing 2 of the second record gives TouchReleased.
            this.Sos(10, Bytes(0, 2, 0, 8, Word(100), Word(200), 50, 0, 0, 8, Word(110), Word(210), 40, 2));
            int status;
            var touches = ui.TouchTestResultRead(out status);
            Assert.Equal(new[] { 100, 200, 110, 210 }, touches.SelectMany(t => new[] { t.Xcordinate, t.Ycordinate }));
            Assert.Equal(TouchEvent.TouchStates.TouchReleased, touches[1].TouchState);
            Assert.Equal(new byte[] { 9, 1, 0 }, this.Sent(-1));
            this.Sos(10, Bytes(0, 1, 135, 0, 0, 0, 136, 6, 4, "1.2", 136, 6, 4, "1.3"));
            var firmware = ui.TouchFwInfoGet();
            Assert.Equal(new[] { "1.2", "1.3" }, new[] { firmware.currenVersion, firmware.availableVersion });
            // A reply cut to status and one byte makes TouchFwInfoGet throw ChiDeviceException.
            this.Sos(10, 0, 0);
            Assert.Throws<ChiDeviceException>(() => ui.TouchFwInfoGet());

            this.Sos(3, 0);
            Assert.Equal(0, ui.DisplayTestPicture(0, DisplayPattern.AllChesspattern));
            Assert.Equal(new byte[] { 2, 0, 11 }, this.Sent(-1));
            this.Sos(5, 0);
            Assert.Equal(0, ui.DisplayCalibrationDelete());
            Assert.Equal(new byte[] { 4, 5, 0 }, this.Sent(-1));

            // Two key events: scan code words 0x1C and 0x2A with states 1 and 2, read as pressed
            // and released.
            this.Sos(1, Bytes(0, 1, 0, 0, 0, 2, Word(0x1C), 0, 1, Word(0x2A), 0, 2));
            var keys = ui.KeypadResultRead();
            Assert.Equal(new[] { 0x1C, 0x2A }, keys.ScanCode);
            Assert.Equal(new[] { KeypadState.KeyPressed, KeypadState.KeyReleased }, keys.State);

            this.Sos(101, 0);
            Assert.Equal(0, ui.LedControlOn(0x3, 150));
            Assert.Equal(Bytes(100, 2, 100, Dword(3)), this.Sent(-1));
            this.Sos(133, 0);
            Assert.Equal(0, ui.AudioTestIhfSelfCalibrate());
            this.Sos(12, Bytes(0, 1, 0, 0, 3, 1, 0, 1));
            Assert.Equal(new[] { 1, 0, 1 }, ui.ProxyEventsRead().ProxyState);
            this.Common(0x01);
            Assert.Throws<ChiDeviceException>(() => ui.ProxyTestStart());
            ui.Release();
        }

        [Fact]
        public void PictureIsFetchedToAFileAndCameraTestsRun()
        {
            // A new GUID-named folder gives each run its own picture files.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var camera = ChiCamera.CreateInstance(this.Connection);
            camera.Initialize();
            this.Sos(0x31, 0);
            // The fetch reply gives size Word(4) and then the four data bytes, which end up in
            // pic.raw; SnapPicture returns that count.
            this.Sos(0x31, Bytes(0, 1, 7, 0, Word(16), 1, 0, Word(4), Dword(0), 9, 8, 7, 6));
            Assert.Equal(4, camera.SnapPicture(0, true, folder, "pic"));
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, File.ReadAllBytes(Path.Combine(folder, "pic.raw")));
            Assert.Equal(new byte[] { 0x30, 1, 2, 1, 4, 0, 0, 2, 4, 1, 0 }, this.Sent(0));
            // Status 1 in the fetch reply makes FetchPicture return 0 bytes for the name none.
            this.Sos(0x31, 1);
            Assert.Equal(0, camera.FetchPicture(folder, "none"));
            // A folder that does not exist throws ChiDeviceException, and no reply is queued for
            // it.
            Assert.Throws<ChiDeviceException>(() => camera.FetchPicture(Path.Combine(folder, "missing"), "pic"));

            this.Sos(0x31, 0);
            Assert.Equal(0, camera.RunTest(0, (int)SensorConfig.BlemishTest));
            Assert.Equal(new byte[] { 0x30, 3, 2, 1, 4, 0, 0, 3, 8, 1, 1, 1, 0, 0, 0 }, this.Sent(-1));
            // Blemish counts and thresholds are read as words from the end of the reply.
            this.Sos(0x31, Bytes(0, 1, 4, 0, 0, 1, 40, 0, 0, 0, Word(3), Word(7), Word(10), Word(20)));
            var result = camera.ReadTestResult(0);
            Assert.Equal(new[] { 3, 7, 10, 20 }, new[] { result.BlemishCountLow, result.BlemishCountHigh, result.TresholdLow, result.TresholdHigh });
            // A reply cut off after its first three bytes is refused.
            this.Sos(0x31, Bytes(0, 1, 5));
            Assert.Throws<InvalidDataException>(() => camera.ReadTestResult(0));

            this.Sos(0x31, 0);
            Assert.Equal(0, camera.FlashlightFlash());
            this.Sos(0x31, 0);
            Assert.Equal(0, camera.CameraShutdown());
            Assert.Equal(new byte[] { 0x30, 6 }, this.Sent(-1).Take(2));
            camera.Release();
            // The folder is removed only if every assert above passed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void GpsFmBtTvAndWlanTestModes()
        {
            var cws = ChiCws.CreateInstance(this.Connection);
            cws.Initialize();
            this.Sos(0x6D, 0);
            Assert.Equal(0, cws.GpsOn());
            // Word(-130) reads back as -130, so the signal level is signed.
            this.Sos(0x6D, Bytes(0, 1, Word(2567), Word(12), Dword(1575420), Word(-130)));
            var cno = cws.GpsMeasureCno(1575420, 10, 2);
            Assert.Equal(1575420u, cno.MeasuredFrequency);
            Assert.Equal(-130, cno.MeasuredSignalLevel);
            this.Sos(0x6D, 0);
            Assert.Equal(0, cws.GpsOff());

            this.Sos(0x27, Bytes(0, 1, Word(2588), Word(6), Word(-60)));
            Assert.Equal(-60, cws.FmReadRssi(98000, 0).MeasuredSignalLevel);
            this.Sos(0x25, 0);
            Assert.Equal(0, cws.StartBtTx(39, 4));
            this.Sos(0x07, 0);
            Assert.Equal(0, cws.StartTv(600000));
            this.Sos(0x07, Bytes(0, 1, Word(2591), Word(24), Dword(20), Dword(-70), Dword(-50), Dword(1), Dword(0)));
            var tv = cws.TvMeasureSignal(1000);
            Assert.Equal(new[] { 20, -70, -50, 1, 0 }, new[] { tv.Snr, tv.Rssi, tv.Power, tv.Offset, tv.Ber });
            this.Sos(0x23, Bytes(0, 1, Word(2586), Word(6), Word(-45)));
            Assert.Equal(-45, cws.StartWlanTxLoop(1, 6, 15).SignalLevel);
            // Only the second word changes, from 2586 to 2569, and the reply is then refused.
            this.Sos(0x23, Bytes(0, 1, Word(2569), Word(6), Word(-45)));
            Assert.Throws<ChiDeviceException>(() => cws.StartWlanTxLoop(1, 6, 15));
            // A reply with status 0 and nothing more is refused.
            this.Sos(0x27, 0, 0);
            Assert.Throws<ChiDeviceException>(() => cws.FmReadRssi(98000, 0));
            cws.Release();
        }
    }
}
