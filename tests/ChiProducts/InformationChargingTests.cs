/*
 * Tests the information and charging product classes. Information calls go to the phone info
 * resource, whose replies the local Info helper queues, while the test server version and charging
 * use the SoS test resource through Sos. Each call is checked for its decoded fields and, via
 * Sent, its request bytes. Short or changed replies must raise InvalidDataException, and methods
 * this product lacks NotSupportedMethodException.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.Charging;
using Nokia.Chi.Product.Information;
using Nokia.RD.MessageAPI.PhoneInfo;
using Nokia.RD.MessageAPI.PhoneInfo.Tables;
using Nokia.RD.MessageAPI.SosTest.Tables;
using Xunit;

namespace Nokia.Tests.ChiProducts
{
    public sealed class InformationChargingTests : ChiProductTests
    {
        [Fact]
        public void IdentityCodesVersionsAndComponentInfoAreRead()
        {
            var information = ChiInformation.CreateInstance(this.Connection);
            information.Initialize();
            // The string length 10 counts the nine PSN characters plus the closing zero.
            this.Info(12, Bytes(0, 1, 0, 0, 0, 10, "123456789", 0));
            Assert.Equal("123456789", information.GetPsn());
            // Received[0][3] is the frame's resource byte, so the PSN request is addressed to
            // phone info.
            Assert.Equal(PhoneInfoResource.ResourceId, this.Phone.Received[0][3]);
            Assert.Equal(new byte[] { 11, 0, 1 }, this.Sent(0));
            this.Info(12, Bytes(0, 1, 0, 0, 0, 8, "059R8W3", 0));
            Assert.Equal("059R8W3", information.GetProductCode());
            // Status 1 with no string gives an empty PSN instead of an exception.
            this.Info(12, 1, 0, 0);
            Assert.Equal(string.Empty, information.GetPsn());
            this.Info(8, Bytes(0, 1, 0, 0, 0, 15, "8.10.14219.341", 0));
            Assert.Equal("8.10.14219.341", information.GetSwVersion());
            Assert.Equal(new byte[] { 7, 0, 1 }, this.Sent(-1).Take(3));

            // Bytes 1, 2, 25 become the version text 1.2.25; the next three form the release date,
            // then comes a length-prefixed comment.
            this.Sos(0xF0, Bytes(0x02, 1, 2, 25, 14, 6, 30, 4, "beta"));
            var version = information.TestServerVersion(ServerISIType.TestServerIsi);
            Assert.Equal("1.2.25", version.version);
            Assert.Equal(new DateTime(2014, 6, 30), version.releaseDate);
            Assert.Equal("beta", version.versionComment);

            this.Info(33, Bytes(1, 0, 0, 0, 0, 1, 5, 20, 0, 0, 6, 9, 7, "Vendor", 6, 10, 6, "Sharp", 0));
            var component = information.DeviceComponentInfo(InfoComponentInfoTarget.INFO_COMPONENT_ID_DISPLAY);
            // DISPLAY is not in the reply bytes; the name follows from the target asked for.
            Assert.Equal("DISPLAY", component.componentName);
            Assert.Equal("Vendor", component.componentInfos.Single().title);
            Assert.Equal("Sharp", component.componentInfos.Single().infodata);
            Assert.Equal(new byte[] { 32, 1, 0 }, this.Sent(-1));
            this.Info(33, 1, 0, 0, 0, 0, 1, 4, 20);
            Assert.Throws<InvalidDataException>(() => information.DeviceComponentInfo(1));

            Assert.Throws<NotSupportedMethodException>(() => information.WritePsn("123456789"));
            Assert.Throws<NotSupportedMethodException>(() => information.GetHwVersion());
            information.Release();
        }

        [Fact]
        public void ChargingIsControlledAndBatteryAdcAndChargerAreRead()
        {
            var charging = ChiCharging.CreateInstance(this.Connection);
            charging.Initialize();
            // -1 is refused and 4200 accepted without any request; the 4200 only goes out with
            // UsbChargingControlOn, as the Dword(4200) in the bytes checked below.
            Assert.False(charging.SetChargingTargetVoltage(-1));
            Assert.True(charging.SetChargingTargetVoltage(4200));
            this.Sos(0x87, 0x00);
            Assert.True(charging.UsbChargingControlOn());
            Assert.Equal(Bytes(0x86, 3, 2, 1, 8, 0, 2, Dword(4200), 1, 8, 0, 1, Dword(1)), this.Sent(0));
            // A reply status of 0x01 makes the control call return false.
            this.Sos(0x87, 0x01);
            Assert.False(charging.WirelessChargingControlOn());

            this.Sos(0x89, Bytes(0, 1, 0xA1, 0x08, 0, 0, Dword(3800)));
            Assert.Equal(3800, charging.GetBatteryVoltage());
            this.Sos(0x89, Bytes(0, 1, 0xA1, 0x0C, 0, 0, Dword(3800), Dword(80)));
            var battery = charging.GetBatteryStatus();
            Assert.Equal(new[] { 3800, 80 }, new[] { battery.BatteryVoltage, battery.BatteryCapacityLevel });
            // Only the second byte changes, from 1 to 2, and the voltage read then fails.
            this.Sos(0x89, Bytes(0, 2, 0xA1, 0x08, 0, 0, Dword(3800)));
            Assert.Throws<InvalidDataException>(() => charging.GetBatteryVoltage());

            this.Sos(0x87, Bytes(0, 1, 3, 8, Word(10), Dword(1000), 0, 0));
            var sleeve = charging.WirelessChargerSleeveDetection(10, 1000);
            Assert.Equal(10, sleeve.MeasureSampleCount);
            Assert.Equal(1000u, sleeve.TresholdTime);

            // Dword(-10) reads back as -10, so the ADC values are signed.
            this.Sos(0x89, Bytes(0, 1, 0x06, 20, Word(3), Dword(-10), Dword(30), Dword(12), Dword(11)));
            var adc = charging.ReadAdcChannel(EmControlAdcLogicalChannel.BatteryId, 5);
            Assert.Equal(EmControlAdcLogicalChannel.BatteryId, adc.Channel);
            Assert.Equal(new[] { -10, 30, 12, 11 }, new[] { adc.Min, adc.Max, adc.Median, adc.Mean });

            this.Sos(0x87, Bytes(0, 1, 0x0A, 8, 1, 0, Word(3000), Word(3100)));
            var backup = charging.BackUpBattCharge(1000);
            Assert.Equal(new[] { 0, 3000, 3100 }, new[] { backup.TestStatus, backup.InitialVoltage, backup.ResultVoltage });
            this.Common(0x01);
            Assert.Throws<ChiDeviceException>(() => charging.UsbChargingControlOff());
            charging.Release();
        }

        /// <summary>
        /// Like Sos, but queues the reply under the phone info resource id.
        /// </summary>
        private void Info(byte messageId, params byte[] data)
        {
            this.Phone.Replies.Add(Isi(PhoneInfoResource.ResourceId, messageId, data));
        }
    }
}
