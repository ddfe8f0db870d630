/*
 * Tests the FiRe commands of an ActionContext against a local SupplyChainServer and a file
 * repository built in a random temporary folder. The constructor lays out variant packages, test
 * mode packages described by signed DPL files, and app setups. It picks a free loopback port for
 * the server and subscribes to the context's event pipe. It then sets no proxy and a channel whose
 * login is on the local server and whose repository is the folder's file URI. Each test runs
 * commands through the shared context and checks their Result properties, the files written and
 * the progress events. Dispose tears down the context, then the server, then the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Nokia.Antares;
using Nokia.Antares.FiRe;
using Nokia.Antares.FiRe.AppUpdate;
using Nokia.Antares.FiRe.Connection;
using Nokia.Antares.FiRe.TestModePackageDownload;
using Nokia.Antares.FiRe.VariantDownload;
using Nokia.Packages.TestModePackage.Contracts.Definitions;
using SupplyChainService;
using Xunit;

namespace Nokia.Tests.FiRe
{
    public sealed class FiReTests : IDisposable
    {
        /// <summary>
        /// The newer of the two variant software versions, which the tests expect to be picked as
        /// latest.
        /// </summary>
        private const string Latest = "3058.50000.1425.0001";
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string repository;
        private readonly int port;
        private readonly string ncom;
        private readonly SupplyChainServer server;
        private readonly ActionContext context = new ActionContext();
        /// <summary>
        /// Every event published on the context's pipe is appended here, so the last entry is the
        /// most recent progress event.
        /// </summary>
        private readonly List<IEvent> events = new List<IEvent>();

        public FiReTests()
        {
            this.repository = Path.Combine(this.root, "repository");
            this.Write(@"variants/RM-914/059R8K8/3058.50000.900.0001/059R8K8.01/RM914_059R8K8.vpl", "old vpl");
            this.Write(@"variants/RM-914/059R8K8/3058.50000.900.0001/059R8K8.01/RM914.ffu", "old ffu");
            this.Write(@"variants/RM-914/059R8K8/" + Latest + "/059R8K8.02/RM914_059R8K8.vpl", "new vpl");
            // The newest variant has three files: a 3000-byte ffu, a 2000-byte spkg and the vpl.
            // The parallel download test depends on these sizes.
            this.Write(@"variants/RM-914/059R8K8/" + Latest + "/059R8K8.02/RM914.ffu", new string('f', 3000));
            this.Write(@"variants/RM-914/059R8K8/" + Latest + "/059R8K8.02/RM914.spkg", new string('s', 2000));
            // The RF image is one byte over a mebibyte, and the parallel test mode download must
            // reproduce that length exactly.
            this.Write(@"configs/RM-914/mmos_rf.wim", new string('w', 1024 * 1024 + 1));
            this.Write(@"configs/RM-914/mmos_old.wim", "old wim");
            this.Write(@"configs/RM-914/rfconfig.xml", "<rf />");
            // Only the first DPL's range, 1400 to 1500, contains Latest at 1425, so its image is
            // the one the tests expect.
            this.WriteDpl("rm914_rf.dpl", "1.2", "mmos_rf.wim", "3058.50000.1400.0001", "3058.50000.1500.0001");
            this.WriteDpl("rm914_old.dpl", "1.10", "mmos_old.wim", "3058.50000.800.0001", "3058.50000.1000.0001");
            // Product 77 has apps at 1.2.10 and 1.10.0, and 1.10.0 is expected as latest, so
            // versions compare by number rather than as text.
            this.Write(@"apps/77/1001/1.2.10/setup.exe", "setup 1.2.10");
            this.Write(@"apps/77/1002/1.10.0/setup.exe", "setup 1.10.0");
            this.Write(@"apps/77/1002/1.10.0/readme.txt", "read me");

            // Listening on port 0 gets a free port from the OS. The listener is stopped at once so
            // that the server can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            this.port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            this.ncom = "http://127.0.0.1:" + this.port + "/api/account";
            // The server's data file is read from the test's base directory.
            this.server = new SupplyChainServer(this.port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupplyChainData.xml"));
            this.context.Load<FiReSupportModule>();
            this.context.GetEventPipe().Subscribe(this.events.Add);
            this.Execute(new SetProxyCommand(false));
            // The repository is passed as the file URI built from the folder path.
            this.Execute(new SetChannelCommand("test", "http://127.0.0.1:" + this.port + "/fire/login", new Uri(this.repository).AbsoluteUri, true, ChannelAuthenticationMethod.WebSso));
        }

        public void Dispose()
        {
            this.context.Dispose();
            this.server.Dispose();
            Directory.Delete(this.root, true);
        }

        [Fact]
        public void SignInNeedsTheChannelAndGoesThroughTheProxy()
        {
            // A fresh context with the module loaded but no channel refuses to sign in, and its
            // message names SetChannelCommand.
            using (var other = new ActionContext())
            {
                other.Load<FiReSupportModule>();
                var error = Assert.Throws<InvalidOperationException>(() => other.Execute(new SetAuthenticationDataCommand("service", "Service2014", 10), CancellationToken.None));
                Assert.StartsWith("Server channel not set. Use Nokia.Antares.FiRe.Connection.SetChannelCommand first", error.Message);
            }

            // The login URL is on the reserved .invalid domain and the proxy is the local server,
            // so sign-in can only succeed through the proxy.
            this.Execute(new SetChannelCommand("test", "http://fire.invalid/fire/login", this.repository, true, ChannelAuthenticationMethod.WebSso));
            this.Execute(new SetProxyCommand("http://127.0.0.1:" + this.port + "/", "proxyuser", "proxypassword"));
            this.Execute(new SetAuthenticationDataCommand("service", "Service2014", 10));
            // A wrong password surfaces as the WebException itself, with status 401 on its
            // response.
            var refused = Assert.Throws<WebException>(() => this.Execute(new SetAuthenticationDataCommand("service", "wrong", 10)));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
            // Sign-in also accepts a session cookie in place of a password.
            this.Execute(new SetAuthenticationDataCommand("0123", new Cookie("SMSESSION", "abc")));
        }

        [Fact]
        public void NcomAccountIsCheckedAndItsPasswordChangedAndReset()
        {
            // Ncom queries report failure through Result.Code and Result.ErrorMessage rather than
            // by throwing.
            var wrong = new CheckNcomAccountQuery("Antares", "service", "wrong", this.ncom);
            this.context.Execute(wrong, CancellationToken.None);
            Assert.Equal(NcomStatusCode.InvalidUsernamePassword, wrong.Result.Code);
            Assert.Equal("Wrong user name or password.", wrong.Result.ErrorMessage);

            var signIn = new SetAuthenticationDataNcomActivity("Antares", "service", "Service2014", 10, this.ncom);
            this.context.Execute(signIn, CancellationToken.None);
            Assert.Equal(NcomStatusCode.Ok, signIn.Result.Code);

            // The new password is refused as weak: it lacks the digit and the upper-case letter
            // the rule asks for.
            var weak = new ChangeNcomPasswordActivity("Antares", "service", "Service2014", "longpassword", this.ncom);
            this.context.Execute(weak, CancellationToken.None);
            Assert.Equal(NcomStatusCode.WeakPassword, weak.Result.Code);
            Assert.Equal("Weak password, it should contain: at least 8 characters, with a digit, a lower-case and an upper-case letter", weak.Result.ErrorMessage);

            // Checking the account with the new password right after the change shows that the
            // change took effect on the server.
            var change = new ChangeNcomPasswordActivity("Antares", "service", "Service2014", "Stronger2015", this.ncom);
            this.context.Execute(change, CancellationToken.None);
            var check = new CheckNcomAccountQuery("Antares", "service", "Stronger2015", this.ncom);
            this.context.Execute(check, CancellationToken.None);
            Assert.Equal(NcomStatusCode.Ok, change.Result.Code);
            Assert.Equal(NcomStatusCode.Ok, check.Result.Code);

            var reset = new ResetNcomPasswordQuery("Antares", "service", this.ncom);
            this.context.Execute(reset, CancellationToken.None);
            Assert.Equal(NcomStatusCode.Ok, reset.Result.Code);
        }

        [Fact]
        public void VariantListsAndLatestSwVersionComeFromTheRepository()
        {
            // The all-variants query lists both versions with file counts 3 then 2, newest first.
            // The latest-variants query lists only the .02 package.
            var all = new GetListOfAllVariantsQuery("RM-914", "059R8K8", true);
            var latest = new GetListOfAllLatestVariantsQuery("RM-914", false);
            var version = new ReadLatestSwVersionCommand("059R8K8");
            this.context.Execute(all, CancellationToken.None);
            this.context.Execute(latest, CancellationToken.None);
            this.Execute(version);

            Assert.Equal(new[] { 3, 2 }, all.Result.Select(v => v.Files.Count()));
            Assert.Equal("059R8K8.02", latest.Result.Single().VariantPackageVersion.VariantVersion);
            Assert.Equal(Latest, version.Result);
        }

        [Fact]
        public void VariantPackagesAreDownloadedSkippingFilesThatMatchTheirChecksum()
        {
            // The result is the path of the downloaded vpl, and the last progress event reports
            // 100 percent.
            var sequential = new DownloadVariantPackageCommand(Path.Combine(this.root, "a"), "059R8K8");
            this.Execute(sequential);
            Assert.Equal("new vpl", File.ReadAllText(sequential.Result));
            Assert.Equal(100, ((DownloadProgressEvent)this.events.Last()).Percentage);

            // The target follows product, variant, version and package under the download root. An
            // ffu that already matches the repository is skipped, and the stale spkg is replaced.
            var target = Path.Combine(this.root, "b", "RM-914", "059R8K8", Latest, "059R8K8.02");
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "RM914.ffu"), new string('f', 3000));
            File.WriteAllText(Path.Combine(target, "RM914.spkg"), "stale");
            var parallel = new ParallelDownloadVariantPackageCommand(Path.Combine(this.root, "b"), "059R8K8", "RM-914", string.Empty, 2, 1000);
            this.Execute(parallel);
            Assert.Equal(Path.Combine(target, "RM914_059R8K8.vpl"), parallel.Result);
            Assert.Equal(new string('s', 2000), File.ReadAllText(Path.Combine(target, "RM914.spkg")));
            // TotalSize counts only the files fetched: the 2000-byte spkg plus the 7-byte vpl
            // gives 2007, and the matching 3000-byte ffu is left out.
            Assert.Equal(2007, ((DownloadProgressEvent)this.events.Last()).TotalSize);

            // Asking for the older version and package fetches that package's vpl.
            var selected = new ParallelDownloadSelectedVariantPackageCommand(Path.Combine(this.root, "c"), "059R8K8", "3058.50000.900.0001", "059R8K8.01");
            this.Execute(selected);
            Assert.Equal("old vpl", File.ReadAllText(selected.Result));
        }

        [Fact]
        public void TestModePackageGivesTheMmosImageForRfTuning()
        {
            // The last argument picks sequential or parallel download. The sequential result is
            // the image placed directly in the download root.
            var sequential = new DownloadTestModePackageCommand(Path.Combine(this.root, "a"), "RM-914", Latest, false);
            var parallel = new DownloadTestModePackageCommand(Path.Combine(this.root, "b"), "RM-914", Latest, true);
            var local = new FindLocalMmosFilePathCommand(Path.Combine(this.root, "a"), "RM-914", Latest);
            this.Execute(sequential);
            this.Execute(parallel);
            this.Execute(local);

            Assert.Equal(Path.Combine(this.root, "a", "mmos_rf.wim"), sequential.Result);
            Assert.Equal(1024 * 1024 + 1, new FileInfo(parallel.Result).Length);
            Assert.Equal(sequential.Result, local.Result);
            // The repository folder holds no package to pick, so the command throws and reports 0
            // candidates.
            var error = Assert.Throws<InvalidOperationException>(() => this.Execute(new FindLocalMmosFilePathCommand(this.repository, "RM-914", Latest)));
            Assert.Equal("Cannot locate proper test mode package for RM-914 (from 0 available).", error.Message);
        }

        [Fact]
        public void LatestAppVersionIsDownloaded()
        {
            var latest = new ReadLatestAppVersionCommand(77);
            // Product 78 has no apps, so its Result is null rather than an error.
            var none = new ReadLatestAppVersionCommand(78);
            this.Execute(latest);
            this.Execute(none);
            Assert.Equal("1.10.0", latest.Result.Version);
            Assert.Null(none.Result);

            // The download uses the Id from the latest-version result and returns the path of the
            // setup file.
            var download = new DownloadAppPackageCommand(Path.Combine(this.root, "a"), latest.Result.Id);
            this.Execute(download);
            Assert.Equal("setup 1.10.0", File.ReadAllText(download.Result));
        }

        /// <summary>
        /// Returns the lower-case hex SHA-256 of the bytes, the form written into the DPL Digest
        /// elements.
        /// </summary>
        private static string Sha256(byte[] bytes)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(bytes).Select(b => b.ToString("x2")));
            }
        }

        private void Execute(Nokia.Antares.Command.ICommand command)
        {
            this.context.Execute(command, CancellationToken.None);
        }

        /// <summary>
        /// The path is relative to the repository, and parent folders are created as needed.
        /// </summary>
        private void Write(string relativePath, string text)
        {
            var path = Path.Combine(this.repository, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Builds a DPL file in the product's configs folder. Its Content lists the wim and
        /// rfconfig.xml with SHA-256 digests, file types and an RF tuning range from and to, and is
        /// followed by a Digest over the Content. Both files must already exist, since their
        /// digests are read from disk.
        /// </summary>
        private void WriteDpl(string name, string revision, string wim, string from, string to)
        {
            XNamespace ft = DplNamespaces.FileType, typedes = DplNamespaces.TypeDesignator;
            var configs = Path.Combine(this.repository, "configs", "RM-914");
            // The wim gets the type MmosWimImage and any other file gets Config.
            var files = new[] { wim, "rfconfig.xml" }.Select(file => new XElement(
                "File",
                new XElement("Name", file),
                new XElement("Digest", new XAttribute("method", "SHA256"), Sha256(File.ReadAllBytes(Path.Combine(configs, file)))),
                new XElement("Extensions", new XElement(ft + "FileType", file == wim ? "MmosWimImage" : "Config"), new XElement(typedes + "MmosWimFile", new XElement("UseCaseCompatibilities", new XElement("Compatibility", new XAttribute("useCase", "RF tuning"), new XElement("Range", new XAttribute("from", from), new XAttribute("to", to))))))));
            var content = new XElement(
                "Content",
                new XAttribute(XNamespace.Xmlns + "ft", ft),
                new XAttribute(XNamespace.Xmlns + "typedes", typedes),
                new XElement("PackageDescription", new XElement("Revision", revision), new XElement("Extensions", new XElement(typedes + "Identification", new XElement("TypeDesignator", "RM-914")))),
                new XElement("Files", files));
            // The package digest hashes the Content element serialized without formatting and
            // encoded as UTF-8, so Content must not change after this line.
            var digest = new XElement("Digest", new XAttribute("method", "SHA256"), Sha256(Encoding.UTF8.GetBytes(content.ToString(SaveOptions.DisableFormatting))));
            new XElement("Package", content, digest).Save(Path.Combine(configs, name));
        }
    }
}
