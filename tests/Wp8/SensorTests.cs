/*
 * Checks the proximity, ambient light and gravity queries of test mode in two forms. The NTA2 form
 * is answered by Nta2: a "test started" reply, then a results message that the phone sends on its
 * own. The Quattro form is answered by a single SoS reply with message id 0x21. Sub blocks are
 * built with SubBlock; Word and Dword write numbers big-endian.
 */
using System.Linq;
using System.Text;
using Nokia.Antares.Wp8.AccelerometerTest;
using Nokia.Antares.Wp8.AlsTest;
using Nokia.Antares.Wp8.Exception;
using Nokia.Antares.Wp8.ProximityTest;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class SensorTests : Wp8TestModeTests
    {
        [Fact]
        public void ProximitySensorIsReadAndCalibrated()
        {
            this.Nta2(0, SubBlock(0x1F04, 0, 0, 0, 0, Word(1)));
            Assert.True(this.Execute(new ReadProximitySensorCoveredQuery()).Result);
            // The request starts with message 0x82 and names sub block 0x1F03, while the answer
            // comes in sub block 0x1F04.
            Assert.Equal(Bytes(0x82, 1, 0, 0, 0, 0, 1, 0x1F, 0x03), this.Sent(-1).Take(9));
            this.Sos(0x21, Bytes(0, 1, 0, 0, 0, 0, Dword(1234)));
            Assert.False(this.Execute(new ReadProximitySensorCoveredForQuattroQuery()).Result);
            this.Nta2(0, SubBlock(0x1F06, 0, 0, 0, 0, Word(2), 0x12, 0x34));
            // The data bytes 0x12, 0x34 come back in reverse order.
            Assert.Equal(new byte[] { 0x34, 0x12 }, this.Execute(new ReadProximitySensorRawDataQuery()).Result);

            // Four zero bytes, then 16-byte manufacturer and model fields padded with zeros, then
            // six words. That is 4 + 16 + 16 + 12 = 48 bytes, the length given below.
            var alphamon = Bytes(0, 0, 0, 0, "Avago".PadRight(16, '\0'), "APDS-9190".PadRight(16, '\0'), Word(512), Word(300), Word(8), Word(2), Word(100), Word(20));
            this.Nta2(0, SubBlock(0x1F08, 0, 0, 0, 0, Word(48), alphamon));
            var calibration = this.Execute(new CalibrateProximityCommand()).Result;
            Assert.Equal(new[] { "Alphamon", "Avago", "APDS-9190", "412" }, new[] { "SensorType", "Manufacturer", "Model", "Crosstalk" }.Select(k => calibration[k]));

            // 36 zero bytes, three words, four bytes, two words and two bytes add up to the 52
            // bytes given as the length.
            var betamon = Bytes(new byte[36], Word(1100), Word(900), Word(3), 8, 1, 2, 100, Word(77), Word(20), 0, 0);
            this.Nta2(0, SubBlock(0x1F08, 0, 0, 0, 0, Word(52), betamon));
            Assert.Contains("1023", Assert.Throws<DeviceTestResponseException>(() => this.Execute(new CalibrateProximityCommand())).Message);
            // Byte 37 is the low byte of the first word, so 1100 (0x044C) becomes 0x04FF, which is
            // 1279. With that value the calibration succeeds.
            betamon[37] = 0xFF;
            this.Nta2(0, SubBlock(0x1F08, 0, 0, 0, 0, Word(52), betamon));
            var beta = this.Execute(new CalibrateProximityCommand()).Result;
            Assert.Equal(new[] { "Betamon", "100", "1202" }, new[] { "SensorType", "LedCurrent", "Crosstalk" }.Select(k => beta[k]));

            // Results with status 0x07 and no sub blocks give reason ReadFailed.
            this.Nta2(0x07);
            Assert.Equal(DeviceTestErrorReason.ReadFailed, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadProximitySensorRawDataQuery())).Reason);
            this.Sos(0x21, Bytes(1, 0));
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadProximitySensorCoveredForQuattroQuery()));
        }

        [Fact]
        public void AmbientLightIsReadAndCalibrated()
        {
            this.Nta2(0, SubBlock(0x1E04, 0, 0, 0, 0, Dword(420)));
            Assert.Equal(420u, this.Execute(new ReadAmbientLightSensorBrightnessQuery()).Result);
            this.Sos(0x21, Bytes(0, 1, 0, 0, 0, 0, Dword(350)));
            Assert.Equal(350u, this.Execute(new ReadAmbientLightSensorBrightnessForQuattroQuery()).Result);

            // 36 zero bytes, then the float 1.5 in the machine's byte order, which the command
            // returns as the decimal 1.5.
            var data = Bytes(new byte[36], System.BitConverter.GetBytes(1.5f));
            this.Nta2(0, SubBlock(0x1E08, 0, 0, 0, 0, Word(data.Length), data));
            Assert.Equal(1.5m, this.Execute(new CalibrateAmbientLightSensorCommand(500)).Result);
            var sent = this.Sent(-1);
            // The last ten bytes of the request hold 500 twice: once as the big-endian word 0x01F4
            // and once as the bytes F4 01.
            Assert.Equal(Bytes(Word(4), Word(500), 0xF4, 0x01, 0, 0, 0, 0), sent.Skip(sent.Length - 10));

            // Status 0x03 in the "test started" reply gives reason AnotherTestOn, and no results
            // message follows.
            this.Nta2NotStarted(0x03);
            Assert.Equal(DeviceTestErrorReason.AnotherTestOn, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new CalibrateAmbientLightSensorCommand(500))).Reason);
        }

        [Fact]
        public void GravityCoordinatesAreRead()
        {
            this.Nta2(0, SubBlock(0x2004, 0, 0, 0, 0, Dword(10), Dword(-20), Dword(980)));
            var coordinates = this.Execute(new ReadGravityCoordinatesQuery()).Result;
            Assert.Equal(new double[] { 10, -20, 980 }, new[] { coordinates.GravityX, coordinates.GravityY, coordinates.GravityZ });
            // Word(-4) writes 0xFF, 0xFC, and the query reads it back as -4.
            this.Sos(0x21, Bytes(0, 1, 0, 0, Word(3), Word(-4), Word(5)));
            coordinates = this.Execute(new ReadGravityCoordinatesForQuattroQuery()).Result;
            Assert.Equal(new double[] { 3, -4, 5 }, new[] { coordinates.GravityX, coordinates.GravityY, coordinates.GravityZ });

            this.Nta2NotStarted(0x15);
            Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadGravityCoordinatesQuery()));
        }
    }
}
