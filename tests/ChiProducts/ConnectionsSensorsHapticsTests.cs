/*
 * Drives the connections, sensors and haptics product classes over the shared Chi connection. Most
 * steps queue the phone's reply with Sos or Common, call one method, and check both the decoded
 * value and, through Sent, the request bytes that went out. Replies are used in the order queued,
 * so each Sos must sit just before the call that reads it. A not-supported common reply ends in
 * ChiDeviceException and a needs-authentication one in ChiDeviceAuthenticationException.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.Connections;
using Nokia.Chi.Product.Haptics;
using Nokia.Chi.Product.Sensors;
using Xunit;

namespace Nokia.Tests.ChiProducts
{
    public sealed class ConnectionsSensorsHapticsTests : ChiProductTests
    {
        [Fact]
        public void MemoryCardSwitchesAndAvPlugAreRead()
        {
            var connections = ChiConnections.CreateInstance(this.Connection);
            connections.Initialize();
            this.Sos(0x4B, 0x00, 0x01);
            Assert.Equal(1, connections.MemoryCardStatus(1));
            // Sent(0) is the first request after its 9 frame bytes: id 0x4A, card 1 and a zero
            // byte.
            Assert.Equal(new byte[] { 0x4A, 1, 0 }, this.Sent(0));

            this.Sos(0x45, 0x00, 0x00, 0x08, 0x00, 0x08, 0x00);
            var state = connections.SwitchStateRead(0x800).Single();
            Assert.Equal(0x800, state.SwitchId);
            Assert.True(state.Status);
            // Only the switch words change, from 0x0800 to 0x1000, and the read of 0x800 then
            // rejects the reply.
            this.Sos(0x45, 0x00, 0x00, 0x10, 0x00, 0x10, 0x00);
            Assert.Throws<InvalidDataException>(() => connections.SwitchStateRead(0x800));

            // SupportedSwitchRead takes two replies: a server version first (1, 2, 25 is accepted;
            // 1, 2, 24 makes it throw) and then the mask 0x1800, which splits into switches 0x800
            // and 0x1000.
            this.Sos(0xF0, 0x02, 1, 2, 25);
            this.Sos(0x45, 0x00, 0x00, 0x18, 0x00);
            Assert.Equal(new[] { 0x800, 0x1000 }, connections.SupportedSwitchRead().Select(s => s.SwitchId));
            Assert.Equal(new byte[] { 0x44, 0xFF, 0xFF }, this.Sent(-1));
            this.Sos(0xF0, 0x02, 1, 2, 24);
            Assert.Throws<Exception>(() => connections.SupportedSwitchRead());

            this.Sos(0x4F, 0x00, 0x01, 0x71, 0x08, 0x00, 0x03);
            Assert.Equal(3, connections.AvPlugStatus());
            Assert.Equal(new byte[] { 0x4E, 0x71, 0x00 }, this.Sent(-1));
            this.Common(0x01);
            Assert.Throws<ChiDeviceException>(() => connections.MemoryCardStatus(1));
            connections.Release();
        }

        [Fact]
        public void GyroscopeCalibrationSensorCalibrationsAndValueReads()
        {
            var sensors = ChiSensors.CreateInstance(this.Connection);
            sensors.Initialize();
            this.Sos(0x21, 0x00);
            Assert.Equal(0, sensors.GyroscopeCalibrationReset());
            Assert.Equal(new byte[] { 0x20, 0x04, 0x01, 0, 0, 0, 0 }, this.Sent(0));
            this.Sos(0x21, 0x00);
            Assert.Equal(0, sensors.GyroscopeCalibrationBackroundStart());
            // Word(-3) gives 0xFF, 0xFD and reads back as -3, so offsets are signed; the sixteen
            // zero bytes lie between the offsets and the sample count.
            this.Sos(0x21, Bytes(0, 1, 0, 0, Word(10), Word(-3), Word(4), new byte[16], Dword(500)));
            var calibration = sensors.GyroscopeCalibrationComplete();
            var point = calibration.GyroscopeCalibrationDataPoints.Single();
            Assert.Equal(new[] { 10, -3, 4 }, new int[] { point.XOffsetSample, point.YOffsetSample, point.ZOffsetSample });
            Assert.Equal(500u, point.SampleCount);

            this.Sos(0x21, Bytes(0, 1, 0, 0, 0, 0, Dword(77), Dword(300), Dword(40), Dword(501)));
            var als = sensors.AlsIrradianceCalibration(500);
            Assert.Equal(new uint[] { 77, 300, 40, 501 }, new[] { als.CalibrationCoefficientMaster, als.RawVisibleLight, als.RawValueIr, als.AlsValueAfterCalibration });
            // The 500 passed in ends the request as a big-endian Dword, after the message id and
            // ten more bytes.
            Assert.Equal(Dword(500), this.Sent(-1).Skip(11).ToArray());

            this.Sos(0x21, Bytes(0, 1, 0, 0, 0, 1, Dword(1234)));
            var proximity = sensors.ProximityValueRead();
            Assert.Equal(ProximitSensorStatus.Covered, proximity.SensorStatus);
            Assert.Equal(1234u, proximity.RawValue);

            this.Common(0x17);
            Assert.Throws<ChiDeviceAuthenticationException>(() => sensors.BarometerCalibration(101325, 293));
            this.Common(0x01);
            Assert.Throws<ChiDeviceException>(() => sensors.AccelerometerValueRead());
            sensors.Release();
        }

        [Fact]
        public void VibraGoesOnAndOff()
        {
            var haptics = ChiHaptics.CreateInstance(this.Connection);
            haptics.Initialize();
            this.Sos(0x8B, 0x00);
            Assert.Equal(0, haptics.VibraOn(-50, VibraControl.PWControlBit));
            // -50 goes out as the byte 206, that is 256 - 50.
            Assert.Equal(new byte[] { 138, 0, 206, 88, 2, 0, 0 }, this.Sent(0));
            this.Sos(0x8B, 0x00);
            Assert.Equal(0, haptics.VibraOff(VibraControl.NormalCtrl));
            Assert.Equal(89, this.Sent(-1)[3]);
            // 150 is rejected before anything is sent: the phone still holds only the two earlier
            // requests.
            Assert.Throws<InvalidDataException>(() => haptics.VibraOn(150, VibraControl.NormalCtrl));
            Assert.Equal(2, this.Phone.Received.Count);
            haptics.Release();
        }
    }
}
