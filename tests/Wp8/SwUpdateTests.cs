/*
 * Checks the software update and UEFI jobs with a phone that starts in UEFI mode; the battery test
 * switches it to normal first. WriteVpl builds a package in a new temporary folder, which the VPL
 * and refurbish tests read and then delete. The other tests queue JSON-RPC answers and compare
 * results, progress events, method names and the phone's mode.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.SwUpdate;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class SwUpdateTests : Wp8Tests
    {
        public SwUpdateTests()
            : base("Uefi")
        {
        }

        /// <summary>
        /// Writes a folder with a VPL file, RM914.vpl, that lists the image RM914.ffu (70000 bytes, written beside it) and a file of another type.
        /// </summary>
        internal static string WriteVpl()
        {
            // A new folder per call keeps the files of different calls apart.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(
                Path.Combine(folder, "RM914.vpl"),
                "<VariantPackage><Variant><FileList>" +
                "<File><Name>RM914.ffu</Name><FileType>Binary</FileType><FileSubType>WindowsPhone</FileSubType></File>" +
                "<File><Name>RM914.txt</Name><FileType>Text</FileType><FileSubType>ReleaseNote</FileSubType></File>" +
                "</FileList></Variant></VariantPackage>");
            // The image is all zeros, and its size of 70000 is what the flash request and the data
            // sum are checked against.
            File.WriteAllBytes(Path.Combine(folder, "RM914.ffu"), new byte[70000]);
            return folder;
        }

        [Fact]
        public void VplFileListsItsWindowsPhoneImages()
        {
            var folder = WriteVpl();
            try
            {
                // Only the Binary file of subtype WindowsPhone is listed; the text release note is
                // not.
                Assert.Equal(new[] { "RM914.ffu" }, this.Execute(new GetImageFilesFromVplFileQuery(Path.Combine(folder, "RM914.vpl"))).Result.ToList());
                // A truncated document fails with the message "Invalid vpl file", and so does a
                // File entry without a FileType.
                File.WriteAllText(Path.Combine(folder, "bad.vpl"), "<VariantPackage><Variant>");
                var bad = Assert.Throws<InvalidOperationException>(() => this.Execute(new GetImageFilesFromVplFileQuery(Path.Combine(folder, "bad.vpl"))));
                Assert.Equal("Invalid vpl file", bad.Message);
                File.WriteAllText(Path.Combine(folder, "notype.vpl"), "<VariantPackage><Variant><FileList><File><Name>RM914.ffu</Name></File></FileList></Variant></VariantPackage>");
                var untyped = Assert.Throws<InvalidOperationException>(() => this.Execute(new GetImageFilesFromVplFileQuery(Path.Combine(folder, "notype.vpl"))));
                Assert.Equal("Invalid vpl file", untyped.Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RefurbishFlashesTheVplImageWithProgress()
        {
            var folder = WriteVpl();
            try
            {
                this.Select();
                this.Execute(new RefurbishActivity(Path.Combine(folder, "RM914.vpl")));

                // Flashing the 70000-byte image reports progress as 93 and then 100 percent.
                Assert.Equal(new[] { 93, 100 }, this.EventsOf<FlashDeviceProgressEvent>().Select(e => e.Percentage));
                // The only JSON request sent is the flash request, carrying the file name, its
                // size and EraseUserArea.
                Assert.Contains("\"EraseUserArea\":true,\"File\":\"RM914.ffu\",\"Size\":70000", this.Requests().Single());
                // The messages received after that request hold exactly the 70000 bytes of the
                // image.
                Assert.Equal(70000, this.Phone.Received.Skip(1).Sum(m => m.Length));
                Assert.Throws<FileNotFoundException>(() => this.Execute(new FlashDeviceCommand(new[] { Path.Combine(folder, "none.ffu") })));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void BootManagerRebootsAndTellsItsInformation()
        {
            this.Select();
            this.Execute(new DisableUefiTimeoutsCommand());
            // Numbers in the Info object come back as strings, as "131072" shows.
            this.Answer("\"Info\":{\"UefiApp\":\"FlashApp\",\"BlockTransferSize\":131072,\"FlashAppApplicationVersion\":\"1.28\",\"FlashAppProtocolVersion\":\"1.15\",\"BootManagerApplicationVersion\":\"1.30\",\"BootManagerProtocolVersion\":\"1.10\"}");
            var info = this.Execute(new ReadUefiInfoQuery()).Result;
            Assert.Equal("FlashApp", info["UefiApp"]);
            Assert.Equal("131072", info["BlockTransferSize"]);
            Assert.Equal("1.28", info["FlashAppApplicationVersion"]);
            Assert.Equal("1.10", info["BootManagerProtocolVersion"]);

            this.Execute(new UefiRebootToPhoneInfoAppCommand());
            this.Answer("\"ProductCode\":\"059R8K8\"");
            Assert.Equal("059R8K8", this.Execute(new ReadProductCodeFromPhoneInfoAppQuery()).Result);
            this.Execute(new UefiRebootToFlashAppCommand());
            Assert.Equal("Uefi", this.Phone.Mode);
            // Each call sent exactly one request, in call order.
            Assert.Equal(new[] { "DisableTimeouts", "ReadInfo", "RebootToPhoneInfoApp", "ReadProductCode", "RebootToFlashApp" }, this.Requests().Select(r => r.Split('"')[9]));

            // Rebooting to mass storage disconnects the phone, so it is plugged in again before
            // the next command.
            this.Execute(new UefiRebootToMassStorageCommand());
            Assert.Contains(this.EventsOf<DeviceDisconnectedEvent>(), e => e.ConnectionId == this.PortId);
            this.Phone.PlugIn();
            this.Execute(new UefiRebootCommand());
            Assert.Equal("Normal", this.Phone.Mode);
        }

        [Fact]
        public void BatteryLevelAllowsAnUpdateAbove25Percent()
        {
            this.Phone.SetMode("Normal");
            this.Select();
            this.Answer("\"BatteryLevel\":26");
            // A level of 26 passes and 25 fails, so the level must be above 25.
            Assert.True(this.Execute(new CheckBatteryLevelQuery()).Result);
            this.Answer("\"BatteryLevel\":25");
            Assert.False(this.Execute(new CheckBatteryLevelQuery()).Result);
        }
    }
}
