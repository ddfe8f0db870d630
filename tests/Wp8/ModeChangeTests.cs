/*
 * Tests mode switching against the phone set up by Wp8Tests. This covers the single-step switch
 * commands, programming a test mode package, SwitchToTestModeActivity with and without an MMOS
 * image, and recovery from UEFI with a VPL image. The assertions check the phone's resulting Mode
 * and the JSON requests read through Requests(). Answer and AnswerThenSetMode are called before
 * the command whose exchange they cover.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.ModeChange;
using Nokia.Antares.Wp8.SwUpdate;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class ModeChangeTests : Wp8Tests
    {
        [Fact]
        public void SingleStepSwitchesRestartThePhoneInTheAskedMode()
        {
            this.Select();
            // The switch to UEFI sends SetDeviceMode "Flash" with a hardware reset and leaves the
            // phone in "Uefi".
            this.AnswerThenSetMode("Uefi");
            this.Execute(new SwitchFromNcsdToUefiModeCommand());
            Assert.Equal("Uefi", this.Phone.Mode);
            Assert.Contains("\"method\":\"SetDeviceMode\",\"params\":{\"MessageVersion\":0,\"DeviceMode\":\"Flash\",\"ResetMethod\":\"HwReset\"}", this.Requests().Last());

            this.Execute(new SwitchFromUefiToNcsdModeCommand());
            Assert.Equal("Normal", this.Phone.Mode);
            this.AnswerThenSetMode("Test");
            this.Execute(new SwitchFromNcsdToChiTestModeCommand());
            Assert.Equal("Test", this.Phone.Mode);
            // The switch to test mode uses the same method with DeviceMode "Test" and a software
            // reset.
            Assert.Contains("\"DeviceMode\":\"Test\",\"ResetMethod\":\"SwReset\"", this.Requests().Last());

            this.Execute(new SwitchFromLabelToNcsdModeCommand());
            Assert.Equal("Normal", this.Phone.Mode);
            // Leaving Label mode for NCSD sends a StartMainOs start flag. The phone is then put
            // back in "Test", so the Label-to-UEFI switch starts from test mode.
            Assert.Contains("\"StartFlag\":\"StartMainOs\"", this.Requests().Last());
            this.Phone.SetMode("Test");
            this.Execute(new SwitchFromLabelToUefiModeCommand());
            Assert.Equal("Uefi", this.Phone.Mode);
        }

        [Fact]
        public void TestModePackageIsProgrammedWithProgressAndBooted()
        {
            var image = Path.GetTempFileName();
            // A 150000-byte image of zeros.
            File.WriteAllBytes(image, new byte[150000]);
            try
            {
                this.Phone.SetMode("Uefi");
                this.Select();
                this.Execute(new FlashTestModePackageCommand(image));

                // Three progress events end at 100. Three data messages after the ProgramMmosImage
                // request together carry all 150000 bytes.
                Assert.Equal(new[] { 43, 87, 100 }, this.EventsOf<FlashDeviceTestPackageProgressEvent>().Select(e => e.Percentage));
                Assert.Contains("\"method\":\"ProgramMmosImage\"", this.Requests().First());
                Assert.Equal(150000, this.Phone.Received.Skip(1).Take(3).Sum(m => m.Length));
                Assert.Equal("Test", this.Phone.Mode);
                // A null path fails with ArgumentException and this exact message.
                Assert.Equal("Test package image file path is NULL", Assert.Throws<ArgumentException>(() => this.Execute(new FlashTestModePackageCommand(null))).Message);
            }
            finally
            {
                File.Delete(image);
            }
        }
    }

    /// <summary>
    /// The mode switch activities wait 10 s or more each: they sleep 5 s after each poll of the phone and after the
    /// switch. SwitchToFlashModeActivity runs within the switch to test mode with an MMOS image, SwitchToNormalModeActivity
    /// within GetDeviceDiagnosticDataActivity (PhoneInfoTests).
    /// </summary>
    [Collection("Phone")]
    public sealed class SwitchToTestModeActivityTests : Wp8Tests
    {
        /// <summary>
        /// Runs once with only SD and once with SD and USB listed. Both must end in an NCSD restart
        /// into "Test".
        /// </summary>
        [Theory]
        [InlineData("\"SD\"")]
        [InlineData("\"SD\",\"USB\"")]
        public void WithoutDynamicLoadingOrMmosImageNcsdRestartsThePhoneInTestMode(string bootMethods)
        {
            this.Select();
            this.Answer("\"SupportedTestModeBootMethods\":[" + bootMethods + "]");
            this.AnswerThenSetMode("Test");
            this.Execute(new SwitchToTestModeActivity(5));
            Assert.Equal("Test", this.Phone.Mode);
            Assert.Contains("\"DeviceMode\":\"Test\"", this.Requests().Last());
        }
    }

    [Collection("Phone")]
    public sealed class SwitchToTestModeWithMmosActivityTests : Wp8Tests
    {
        [Fact]
        public void WithDynamicLoadingTheMmosImageIsFlashedInUefiAndBooted()
        {
            // The constructor rejects a path that does not exist, before anything runs.
            Assert.Throws<ArgumentException>(() => new SwitchToTestModeActivity("none.wim"));
            var image = Path.GetTempFileName();
            File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
            try
            {
                this.Select();
                this.Answer("\"SupportedTestModeBootMethods\":[\"SD\",\"USB\"]");
                this.AnswerThenSetMode("Uefi");
                this.Execute(new SwitchToTestModeActivity(image));
                Assert.Equal("Test", this.Phone.Mode);
                // The second request switches to Flash mode. The image bytes are then sent
                // unchanged as Received[3], and a single progress event reports 100.
                Assert.Contains("\"DeviceMode\":\"Flash\"", this.Requests()[1]);
                Assert.Equal(100, this.EventsOf<FlashDeviceTestPackageProgressEvent>().Single().Percentage);
                Assert.Equal(new byte[] { 1, 2, 3 }, this.Phone.Received[3]);
            }
            finally
            {
                File.Delete(image);
            }
        }
    }

    [Collection("Phone")]
    public sealed class RecoveryActivityTests : Wp8Tests
    {
        /// <summary>
        /// Starts the phone in "Uefi" for the recovery test.
        /// </summary>
        public RecoveryActivityTests()
            : base("Uefi")
        {
        }

        [Fact]
        public void RecoveryRebootsToTheFlashAppAndFlashesTheVplImage()
        {
            // WriteVpl creates a folder that holds RM914.vpl. The finally block deletes it
            // recursively.
            var folder = SwUpdateTests.WriteVpl();
            try
            {
                this.Select();
                this.Execute(new RecoveryActivity(Path.Combine(folder, "RM914.vpl"), false));
                var requests = this.Requests();
                // The requests run in order: timeouts off, reboot to the flash app, then Program.
                // Program names the .ffu file, not the .vpl passed in.
                Assert.Contains("\"method\":\"DisableTimeouts\"", requests[0]);
                Assert.Contains("\"method\":\"RebootToFlashApp\"", requests[1]);
                Assert.Contains("\"method\":\"Program\",\"params\":{\"MessageVersion\":0,\"Verify\":false,\"ToFactory\":false,\"EraseUserArea\":false,\"File\":\"RM914.ffu\"", requests[2]);
                Assert.Equal(100, this.EventsOf<FlashDeviceProgressEvent>().Last().Percentage);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
