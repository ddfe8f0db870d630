/*
 * Runs the emergency downloaders against the phone from PhoneTests. Most tests use a Lucid
 * connection on interface 2, and one uses a FUSE connection found through device startup. The
 * constructor writes four small files into a fresh temporary folder, which Dispose deletes. The
 * checks compare the bytes the phone received with those files and inspect the diagnostic messages
 * the downloader raises. Connect puts the phone in the requested mode before opening the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using FuseLib;
using Nokia.Chi.Product.DeviceStartup;
using Nokia.Lucid.DeviceInformation;
using Nokia.Lucid.Integration.Murzim;
using Nokia.Murzim;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Murzim.EmergencyDownloader;
using Nokia.Murzim.EmergencyDownloader.Version1;
using Nokia.Tests.Connectivity;
using Xunit;

namespace Nokia.Tests.Downloader
{
    /// <summary>
    /// The emergency downloaders on a Lucid connection to the stand-in phone, with the files in a folder of their own.
    /// </summary>
    [Collection("Phone")]
    public sealed class EmergencyDownloaderTests : PhoneTests
    {
        /// <summary>
        /// A random name keeps this folder apart from any left by other runs. Dispose deletes it
        /// recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "edl-" + Guid.NewGuid().ToString("N"));

        private readonly string mbn, hex, ffu, config;

        public EmergencyDownloaderTests()
        {
            Directory.CreateDirectory(this.folder);
            // The contents are short ASCII markers, and only their bytes are compared with what
            // the phone received.
            this.mbn = this.Write("prog_emmc_firehose.mbn", "MBN");
            this.hex = this.Write("rm914_enpw.hex", ":10000000");
            this.ffu = this.Write("RM914_3058.50000.1425.0001.ffu", "SignedImage");
            this.config = this.Write("emergency.cfg", "<EmergencyFlash/>");
        }

        public override void Dispose()
        {
            // The folder is removed before the base class unplugs the phone.
            Directory.Delete(this.folder, true);
            base.Dispose();
        }

        [Fact]
        public void Version1DownloadsTheFilesToAPhoneInEmergencyModeAndReportsEachStep()
        {
            var connection = this.Connect("Emergency");
            var downloader = MurzimEmergencyDownloaderVersion1.CreateInstance(connection);
            // CreateInstance returns the same downloader for the same connection until that
            // downloader has been fully released.
            Assert.Same(downloader, MurzimEmergencyDownloaderVersion1.CreateInstance(connection));
            var messages = new List<DiagnosticMessageEventArgs>();
            downloader.DiagnosticMessageReceived += (sender, e) => messages.Add(e);
            downloader.Initialize();

            // Each of the three download methods sends the files in mbn, hex, ffu order, giving
            // nine received messages in all.
            downloader.ExecuteEmergencyDownload(this.mbn, this.hex, this.ffu);
            downloader.ExecuteEmergencyDownload1(this.mbn, this.hex, this.ffu);
            downloader.ExecuteEmergencyDownload2(this.mbn, this.hex, this.ffu);

            Assert.Equal(new[] { this.mbn, this.hex, this.ffu, this.mbn, this.hex, this.ffu, this.mbn, this.hex, this.ffu }.Select(File.ReadAllBytes), this.Phone.Received);
            Assert.All(messages, m => Assert.Equal(DiagnosticMessageType.Information, m.MessageType));
            // Each run raises exactly one information message that names the ffu file.
            Assert.Equal(3, messages.Count(m => m.Data.Contains(Path.GetFileName(this.ffu))));

            // Two CreateInstance calls require two Releases. After the first the downloader still
            // works; after the second it throws ObjectDisposedException, and CreateInstance then
            // gives a new object.
            downloader.Release();
            downloader.ExecuteEmergencyDownload(this.mbn, this.hex, this.ffu);
            downloader.Release();
            Assert.Throws<ObjectDisposedException>(() => downloader.ExecuteEmergencyDownload(this.mbn, this.hex, this.ffu));
            var next = MurzimEmergencyDownloaderVersion1.CreateInstance(connection);
            Assert.NotSame(downloader, next);
            next.Release();
            connection.Dispose();
        }

        [Fact]
        public void Version1RefusesMisuseAndReportsMissingFilesAndAPhoneOutOfEmergencyModeAsErrors()
        {
            var connection = this.Connect("Normal");
            var downloader = MurzimEmergencyDownloaderVersion1.CreateInstance(connection);
            var errors = new List<string>();
            downloader.DiagnosticMessageReceived += (sender, e) => { if (e.MessageType == DiagnosticMessageType.Error) errors.Add(e.Data); };
            // Before Initialize any download throws InvalidOperationException. After it, a null
            // file argument throws ArgumentNullException.
            Assert.Throws<InvalidOperationException>(() => downloader.ExecuteEmergencyDownload(this.mbn, this.hex, this.ffu));
            downloader.Initialize();
            Assert.Throws<ArgumentNullException>(() => downloader.ExecuteEmergencyDownload1(this.mbn, null, this.ffu));

            // A missing file and a phone out of emergency mode do not throw. They are reported as
            // Error diagnostics in call order, and nothing is sent.
            downloader.ExecuteEmergencyDownload2(this.mbn, this.hex, Path.Combine(this.folder, "missing.ffu"));
            downloader.ExecuteEmergencyDownload(this.mbn, this.hex, this.ffu);

            Assert.Equal(2, errors.Count);
            Assert.Contains("missing.ffu", errors[0]);
            Assert.Contains("not in emergency download mode", errors[1]);
            Assert.Empty(this.Phone.Received);
            downloader.Release();
            connection.Dispose();
        }

        [Fact]
        public void Version1DownloadsOverAFuseConnectionToAPhoneInEmergencyMode()
        {
            // The mode is set before device startup lists connections, so the ISI connection it
            // finds belongs to the phone in emergency mode.
            this.Phone.SetMode("Emergency");
            var startup = ChiDeviceStartup.CreateInstance();
            startup.Initialize();
            var device = startup.GetDeviceConnections().Single(d => d.PortString.Contains(this.Phone.Serial));
            var fuse = new FuseLoaderClass().CreateDtlConnection();
            // The FUSE connection attaches to the identifier of the phone's existing ISI
            // connection and connects to the media before Murzim wraps it.
            fuse.Attach(startup.GetExistingConnection(device.PortString, ConnectionIdEnum.ISI).Identifier);
            fuse.ConnectToMedia();
            var connection = MurzimFuseConnection.CreateInstance(fuse);
            connection.Initialize();
            // The cast selects the IMurzimConnection overload of CreateInstance.
            var downloader = MurzimEmergencyDownloaderVersion1.CreateInstance((IMurzimConnection)connection);
            var messages = new List<DiagnosticMessageEventArgs>();
            downloader.DiagnosticMessageReceived += (sender, e) => messages.Add(e);
            downloader.Initialize();

            downloader.ExecuteEmergencyDownload(this.mbn, this.hex, this.ffu);

            Assert.All(messages, m => Assert.Equal(DiagnosticMessageType.Information, m.MessageType));
            Assert.Equal(new[] { this.mbn, this.hex, this.ffu }.Select(File.ReadAllBytes), this.Phone.Received);
            downloader.Release();
            // Release runs from the downloader to the connection to device startup.
            connection.Release();
            startup.Release();
        }

        [Fact]
        public void Version3FlashesTheConfigurationAndImageAndThrowsOnAFailureResult()
        {
            var connection = this.Connect("Emergency");
            var downloader = MurzimEmergencyDownloaderVersion3.CreateInstance(connection);
            downloader.Initialize();

            downloader.ExecuteEmergencyDownload(this.config, this.ffu);
            // A configuration path that does not exist is thrown as InvalidResponseException with
            // the message 'Failed: 2'. Only the first call's two files reach the phone.
            var error = Assert.Throws<InvalidResponseException>(() => downloader.ExecuteEmergencyDownload(Path.Combine(this.folder, "none.cfg"), this.ffu));

            Assert.Equal("Failed: 2", error.Message);
            Assert.Equal(new[] { this.config, this.ffu }.Select(File.ReadAllBytes), this.Phone.Received);
            downloader.Release();
            connection.Dispose();
        }

        /// <summary>
        /// Sets the mode first, so the connection is opened on the phone as it is in that mode.
        /// Returns an initialized LucidConnection on interface 2, which the caller disposes.
        /// </summary>
        private ILucidConnection Connect(string mode)
        {
            this.Phone.SetMode(mode);
            var connection = LucidConnection.CreateInstance(new DeviceInfoSet().EnumeratePresentDevices().Single(d => d.Path == this.PathOf(2)));
            connection.Initialize();
            return connection;
        }

        /// <summary>
        /// Writes the text's ASCII bytes under the test folder and returns the full path.
        /// </summary>
        private string Write(string name, string contents)
        {
            var path = Path.Combine(this.folder, name);
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(contents));
            return path;
        }
    }
}
