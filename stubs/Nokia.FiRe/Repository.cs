// Stand-in for Nokia.FiRe.Repository, the FiRe repository client (a library and server that are not here).
// The repository is a folder on this machine that the channel's repository URL names (file:// URL or path):
//   variants/<productType>/<productCode>/<softwareVersion>/<variantVersion>/  the files of a variant (a .vpl among them)
//   configs/<productType>/                                                  the product config files (test mode DPLs and their files)
//   apps/<appId>/<installPacketId>/<version>/                               the files of an install packet
// File lists are read from the folder; a file's RelativePath is its folder below variants/ or apps/, its DownloadUrl
// its file:// URL and its Checksum the CRC32 of its bytes (decimal).
namespace Nokia.FiRe.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// Whether the variant lists hold every software version or only the latest.
    /// </summary>
    public enum SwVersionInclusion
    {
        All,
        OnlyLatest,
    }

    /// <summary>
    /// Whether the variant lists hold the variants' files.
    /// </summary>
    public enum FileListInclusion
    {
        Include,
        DoNotInclude,
    }

    /// <summary>
    /// The server access settings shared by the FiRe clients.
    /// </summary>
    public class ServerAccessProperties
    {
        /// <summary>
        /// Gets or sets the web proxy.
        /// </summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Gets or sets the user name for the sign-in.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password for the sign-in.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the server channel.
        /// </summary>
        public ServerConfiguration ServerConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the session of the sign-in.
        /// </summary>
        public Authentication.AuthenticationData AuthenticationData { get; set; }
    }

    /// <summary>
    /// A server channel: its sign-in and repository addresses.
    /// </summary>
    public class ServerConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConfiguration"/> class.
        /// </summary>
        /// <param name="channelName">The channel name.</param>
        /// <param name="authenticationUrl">The sign-in service URL.</param>
        /// <param name="repositoryUrl">The repository URL.</param>
        /// <param name="authenticationRequired">Whether the channel needs a sign-in.</param>
        /// <param name="authenticationMethod">The client's kind of sign-in.</param>
        public ServerConfiguration(string channelName, string authenticationUrl, string repositoryUrl, bool authenticationRequired, Enum authenticationMethod)
        {
            this.ChannelName = channelName;
            this.AuthenticationUrl = authenticationUrl;
            this.RepositoryUrl = repositoryUrl;
            this.AuthenticationRequired = authenticationRequired;
            this.AuthenticationMethod = authenticationMethod;
        }

        public string ChannelName { get; private set; }

        public string AuthenticationUrl { get; private set; }

        public string RepositoryUrl { get; private set; }

        public bool AuthenticationRequired { get; private set; }

        public Enum AuthenticationMethod { get; private set; }
    }

    /// <summary>
    /// A file in the repository.
    /// </summary>
    public class File
    {
        public string FileName { get; set; }

        public string RelativePath { get; set; }

        public long FileSize { get; set; }

        public string DownloadUrl { get; set; }
    }

    /// <summary>
    /// A variant file, with its CRC32 checksum.
    /// </summary>
    public class File4 : File
    {
        public string Checksum { get; set; }
    }

    /// <summary>
    /// A product config file.
    /// </summary>
    public class File5 : File
    {
    }

    /// <summary>
    /// The version of a variant package.
    /// </summary>
    public class VariantPackageVersion
    {
        public string SoftwareVersion { get; set; }

        public string VariantVersion { get; set; }
    }

    /// <summary>
    /// A variant (list version 5).
    /// </summary>
    public class Variant5
    {
        public string Name { get; set; }

        public VariantPackageVersion VariantVersion { get; set; }

        public IEnumerable<File4> Files { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// A variant (list version 6).
    /// </summary>
    public class Variant6
    {
        public string Name { get; set; }

        public VariantPackageVersion VariantPackageVersion { get; set; }

        public IEnumerable<File4> Files { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// An install packet of an application.
    /// </summary>
    public class InstallPacket
    {
        public long Id { get; set; }

        public string Version { get; set; }

        public IEnumerable<File> Files { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", this.Id, this.Version);
        }
    }

    /// <summary>
    /// Reads the repository of the channel that the access properties name.
    /// </summary>
    public class RepositoryClient
    {
        /// <summary>
        /// Gets or sets the server access properties.
        /// </summary>
        public ServerAccessProperties AccessProperties { get; set; }

        /// <summary>
        /// Gets the repository folder.
        /// </summary>
        private string RepositoryFolder
        {
            get
            {
                if (this.AccessProperties == null || this.AccessProperties.ServerConfiguration == null)
                {
                    throw new InvalidOperationException("No server channel is set.");
                }

                Uri uri;
                var url = this.AccessProperties.ServerConfiguration.RepositoryUrl;
                var folder = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
                if (!Directory.Exists(folder))
                {
                    throw new DirectoryNotFoundException(string.Format("Repository '{0}' not found.", url));
                }

                return folder;
            }
        }

        /// <summary>
        /// Lists the variants of a product.
        /// </summary>
        /// <param name="productType">The product type; empty for every type.</param>
        /// <param name="productCode">The product code; empty for every code.</param>
        /// <param name="swVersionInclusion">Every software version or only the latest of each product code.</param>
        /// <param name="certificateInfo">The certificate info (the folder repository holds no certificates).</param>
        /// <param name="fileListInclusion">Whether to list the variants' files.</param>
        /// <returns>The variants, the latest first.</returns>
        public ReadOnlyCollection<Variant5> GetListOfAllLatestVariants(string productType, string productCode, SwVersionInclusion swVersionInclusion, string certificateInfo, FileListInclusion fileListInclusion)
        {
            return this.FindVariants(productType, productCode, swVersionInclusion, fileListInclusion)
                .Select(v => new Variant5 { Name = v.Name, VariantVersion = v.VariantPackageVersion, Files = v.Files })
                .ToList().AsReadOnly();
        }

        /// <summary>
        /// Lists the variants of a product in the background.
        /// </summary>
        /// <param name="productType">The product type; empty for every type.</param>
        /// <param name="productCode">The product code; empty for every code.</param>
        /// <param name="swVersionInclusion">Every software version or only the latest of each product code.</param>
        /// <param name="certificateInfo">The certificate info (the folder repository holds no certificates).</param>
        /// <param name="fileListInclusion">Whether to list the variants' files.</param>
        /// <returns>The task that lists the variants, the latest first.</returns>
        public Task<ReadOnlyCollection<Variant6>> GetListOfAllLatestVariants2Async(string productType, string productCode, SwVersionInclusion swVersionInclusion, string certificateInfo, FileListInclusion fileListInclusion)
        {
            return Task.Run(() => this.FindVariants(productType, productCode, swVersionInclusion, fileListInclusion).ToList().AsReadOnly());
        }

        /// <summary>
        /// Lists the config files of a product type.
        /// </summary>
        /// <param name="productType">The product type.</param>
        /// <param name="fileListVersion">The version of the file list (5).</param>
        /// <returns>The files.</returns>
        public ReadOnlyCollection<File5> GetProductConfigFileList5(string productType, int fileListVersion)
        {
            var folder = Path.Combine(this.RepositoryFolder, "configs", productType);
            return (Directory.Exists(folder) ? ReadFiles<File5>(folder, string.Empty) : new File5[0]).ToList().AsReadOnly();
        }

        /// <summary>
        /// Lists the install packets of an application.
        /// </summary>
        /// <param name="appId">The application id.</param>
        /// <returns>The install packet ids.</returns>
        public ReadOnlyCollection<long> GetInstallPacketList(int appId)
        {
            var folder = Path.Combine(this.RepositoryFolder, "apps", appId.ToString(CultureInfo.InvariantCulture));
            return (Directory.Exists(folder) ? Directory.GetDirectories(folder) : new string[0])
                .Select(d => long.Parse(Path.GetFileName(d), CultureInfo.InvariantCulture)).OrderBy(id => id).ToList().AsReadOnly();
        }

        /// <summary>
        /// Reads an install packet.
        /// </summary>
        /// <param name="installPacketId">The install packet id.</param>
        /// <returns>The install packet.</returns>
        public InstallPacket GetInstallPacket(long installPacketId)
        {
            var apps = Path.Combine(this.RepositoryFolder, "apps");
            var id = installPacketId.ToString(CultureInfo.InvariantCulture);
            var packet = (Directory.Exists(apps) ? Directory.GetDirectories(apps) : new string[0]).Select(app => Path.Combine(app, id)).FirstOrDefault(Directory.Exists);
            if (packet == null)
            {
                throw new ArgumentException(string.Format("Install packet {0} not found.", id));
            }

            var version = Directory.GetDirectories(packet).Single();
            var relativePath = Path.Combine(Path.GetFileName(Path.GetDirectoryName(packet)), id, Path.GetFileName(version));
            return new InstallPacket { Id = installPacketId, Version = Path.GetFileName(version), Files = ReadFiles<File>(version, relativePath) };
        }

        /// <summary>
        /// Compares dotted versions part by part, numbers as numbers.
        /// </summary>
        /// <param name="left">The left version.</param>
        /// <param name="right">The right version.</param>
        /// <returns>Less than zero, zero or more than zero, as the left version is older, the same or newer.</returns>
        private static int CompareVersions(string left, string right)
        {
            var leftParts = left.Split('.');
            var rightParts = right.Split('.');
            for (int i = 0; i < Math.Min(leftParts.Length, rightParts.Length); i++)
            {
                long leftNumber, rightNumber;
                var result = long.TryParse(leftParts[i], out leftNumber) && long.TryParse(rightParts[i], out rightNumber)
                    ? leftNumber.CompareTo(rightNumber)
                    : string.CompareOrdinal(leftParts[i], rightParts[i]);
                if (result != 0)
                {
                    return result;
                }
            }

            return leftParts.Length - rightParts.Length;
        }

        private static T[] ReadFiles<T>(string folder, string relativePath) where T : File, new()
        {
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { FileName = Path.GetFileName(f), RelativePath = relativePath, FileSize = new FileInfo(f).Length, DownloadUrl = new Uri(f).AbsoluteUri })
                .ToArray();
        }

        private static uint Crc32(string path)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in System.IO.File.ReadAllBytes(path))
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) == 1 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }

            return ~crc;
        }

        private static IEnumerable<string> Folders(string folder, string name)
        {
            return Directory.Exists(folder)
                ? Directory.GetDirectories(folder).Where(d => string.IsNullOrEmpty(name) || string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase))
                : Enumerable.Empty<string>();
        }

        private IEnumerable<Variant6> FindVariants(string productType, string productCode, SwVersionInclusion swVersionInclusion, FileListInclusion fileListInclusion)
        {
            var root = Path.Combine(this.RepositoryFolder, "variants");
            foreach (var code in Folders(root, productType).SelectMany(type => Folders(type, productCode)))
            {
                var variants = Folders(code, null).SelectMany(sw => Folders(sw, null))
                    .OrderByDescending(v => Path.GetFileName(Path.GetDirectoryName(v)), Comparer<string>.Create(CompareVersions))
                    .ThenByDescending(v => Path.GetFileName(v), Comparer<string>.Create(CompareVersions))
                    .Take(swVersionInclusion == SwVersionInclusion.OnlyLatest ? 1 : int.MaxValue);
                foreach (var variant in variants)
                {
                    var relativePath = variant.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar);
                    var version = new VariantPackageVersion { SoftwareVersion = Path.GetFileName(Path.GetDirectoryName(variant)), VariantVersion = Path.GetFileName(variant) };
                    var files = fileListInclusion == FileListInclusion.Include ? ReadFiles<File4>(variant, relativePath) : new File4[0];
                    foreach (var file in files)
                    {
                        file.Checksum = Crc32(Path.Combine(variant, file.FileName)).ToString(CultureInfo.InvariantCulture);
                    }

                    yield return new Variant6 { Name = relativePath.Replace(Path.DirectorySeparatorChar, ' '), VariantPackageVersion = version, Files = files };
                }
            }
        }
    }
}
