using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Antares.Command;
using Nokia.Antares.FiRe.Connectivity;
using Nokia.Antares.Query;
using Nokia.Antares.Settings;
using Nokia.Antares.Tracing;
using Nokia.Antares.Untestable;
using Nokia.FiRe.Download;
using Nokia.FiRe.Repository;
using Nokia.Mira;
using Nokia.Packages.TestModePackage.Contracts.Definitions;

namespace Nokia.Antares.FiRe.VariantDownload
{
    /// <summary>
    ///     Downloads a variant package.
    /// </summary>
    [FiReContract]
    public class ParallelDownloadSelectedVariantPackageCommand : Command<string>
    {
        /// <summary>
        /// These are the same defaults as ParallelDownloadVariantPackageCommand: 3,145,728-byte
        /// chunks, at most five per file.
        /// </summary>
        private const int DefaultChunkSize = 3 * 1024 * 1024; // 3 Mb 
        private const int DefaultMaxChunks = 5;

        [Dependency] internal ServerAccessProperties ServerAccessProperties;
        [Dependency] internal EventPipe Events;
        [Dependency] internal IQueryContext QueryContext;

        private readonly string productType;
        private readonly string productCode;
        private readonly string certificateInfo;
        private readonly string downloadPath;
        private readonly string softwareVersion;
        private readonly string variantVersion;
        private readonly int chunkSize;
        private readonly int maxChunk;
        private long totalDownloadedSize;
        private long totalFilesSize;

        /// <summary>
        ///     Initializes a new instance of the ParallelDownloadSelectedVariantPackageCommand class
        /// </summary>
        /// <param name="downloadPath"> Destination path </param>
        /// <param name="productCode"> Product code</param>
        public ParallelDownloadSelectedVariantPackageCommand(string downloadPath, string productCode, string softwareVersion, string variantVersion)
            : this(downloadPath, productCode, String.Empty, softwareVersion, variantVersion, String.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ParallelDownloadSelectedVariantPackageCommand class
        /// </summary>
        /// <param name="downloadPath"> Destination path </param>
        /// <param name="productCode"> Product code</param>
        /// <param name="productType"> Product type</param>
        public ParallelDownloadSelectedVariantPackageCommand(string downloadPath, string productCode, string productType, string softwareVersion, string variantVersion)
            : this(downloadPath, productCode, productType, softwareVersion, variantVersion, string.Empty)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ParallelDownloadSelectedVariantPackageCommand class
        /// </summary>
        /// <param name="downloadPath"> Destination path </param>
        /// <param name="productCode"> Product code</param>
        /// <param name="productType"> Product type</param>
        /// <param name="certificateInfo">Certificate Info</param>
        public ParallelDownloadSelectedVariantPackageCommand(string downloadPath, string productCode, string productType, string softwareVersion, string variantVersion, string certificateInfo)
            : this(downloadPath, productCode, productType, softwareVersion, variantVersion, certificateInfo, DefaultMaxChunks, DefaultChunkSize)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the ParallelDownloadSelectedVariantPackageCommand class
        /// </summary>
        /// <param name="downloadPath"> Destination path </param>
        /// <param name="productCode"> Product code</param>
        /// <param name="productType"> Product type</param>
        /// <param name="certificateInfo">Certificate Info</param>
        /// <param name="maxChunks">Maximum number for chunks</param>
        /// <param name="chunkSize">The size of one chunk</param>
        public ParallelDownloadSelectedVariantPackageCommand(string downloadPath, string productCode, string productType, string softwareVersion, string variantVersion, string certificateInfo, int maxChunks, int chunkSize) 
        {
            this.downloadPath = downloadPath;
            this.productType = productType;
            this.productCode = productCode;
            this.softwareVersion = softwareVersion;
            this.variantVersion = variantVersion;
            this.certificateInfo = certificateInfo;
            this.maxChunk = maxChunks;
            this.chunkSize = chunkSize;
        }

        protected override string ExecuteCore()
        {
            CancellationToken.ThrowIfCancellationRequested();

            Variant6 variant = GetVariant();

            // Checked again after the repository round trip, before anything is written to disk.
            CancellationToken.ThrowIfCancellationRequested();

            List<File4> variantFiles = variant.Files.ToList();
            // All files go under the first file's RelativePath, so the variant's files are
            // expected to share one folder.
            string destinationPath = Path.Combine(downloadPath, variantFiles.First().RelativePath) + "/";
            foreach (File4 variantFile in variantFiles)
            {
                // Every target path must resolve inside downloadPath before any download starts.
                EnsureInsideFolder(downloadPath, destinationPath + variantFile.FileName);
            }
            // Files already present with a matching CRC are skipped, so a repeated run fetches
            // only what is missing or corrupt.
            List<File4> notDownloadedFiles = GetNotDownloadedFiles(destinationPath, variantFiles);
            Action<DownloadProgressInfo> downloadAction = DownloadTaskProgress;
            Nokia.Mira.Progress<DownloadProgressInfo> progress = new Nokia.Mira.Progress<DownloadProgressInfo>(downloadAction);
            List<Task> taskList = new List<Task>();
            DownloadSettings settings = new DownloadSettings(maxChunk, chunkSize, downloadInParallel: true, downloadInChunk: true);

            // Progress is measured against the size of the files still to fetch.
            totalFilesSize = notDownloadedFiles.Sum(f => f.FileSize);
            totalDownloadedSize = 0;

            foreach (var file in notDownloadedFiles)
            {
                var address = new Uri(file.DownloadUrl);
                var client = new HttpWebRequestFactory(address) { Proxy = ServerAccessProperties.Proxy };
                var webClient = new WebFile(client);
                Task task = webClient.DownloadAsync(destinationPath + file.FileName, CancellationToken, progress, settings);

                // Download faults reach the caller through Task.WaitAll as an AggregateException,
                // not through this continuation.
                task.ContinueWith(DownloadTaskFinished);
                taskList.Add(task);
            }
            Task.WaitAll(taskList.ToArray());

            // Stops before verification if cancellation was requested while downloading.
            CancellationToken.ThrowIfCancellationRequested();

            // Only newly downloaded files are verified. The first mismatch throws
            // WrongFileChecksumException with that file's path.
            CheckFilesCorrectness(destinationPath, notDownloadedFiles);

            Events.Publish(new DownloadProgressEvent(100, totalDownloadedSize, totalFilesSize, CancellationToken));
            // The returned path uses the .vpl file's own RelativePath. First throws if the variant
            // has no .vpl file.
            var vplFile = variantFiles.First(f => f.FileName.EndsWith(".vpl", StringComparison.OrdinalIgnoreCase));
            return Path.Combine(downloadPath, vplFile.RelativePath, vplFile.FileName);
        }

        private List<File4> GetNotDownloadedFiles(string destinationPath, List<File4> files)
        {
            List<File4> notDownloadedFiles = new List<File4>(files);
            foreach (File4 file in files)
            {
                CancellationToken.ThrowIfCancellationRequested();
                if (System.IO.File.Exists(destinationPath + file.FileName) && CheckSumEqual(destinationPath + file.FileName, file.Checksum))
                    notDownloadedFiles.Remove(file);
            }

            return notDownloadedFiles;
        }

        private void CheckFilesCorrectness(string destinationPath, IEnumerable<File4> files)
        {
            foreach (File4 file in files)
            {
                CancellationToken.ThrowIfCancellationRequested();
                if (!CheckSumEqual(destinationPath + file.FileName, file.Checksum))
                    throw new WrongFileChecksumException(destinationPath + file.FileName);
            }
        }

        private bool CheckSumEqual(string fileName, string crc)
        {
            var query = new GetFileStreamQuery(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            QueryContext.Execute(query, CancellationToken);

            using (Stream fileStream = query.Result)
            {
                uint curCrc = CalculateCrc32(fileStream);
                // The expected checksum is decimal text of the CRC. A non-numeric value throws
                // FormatException.
                return curCrc == Convert.ToUInt32(crc);
            }
        }

        private void DownloadTaskProgress(DownloadProgressInfo info)
        {
            totalDownloadedSize += info.BytesReceived;
            // Multiplying before dividing keeps integer precision, so 1,572,864 of 6,291,456 bytes
            // gives 25.
            Events.Publish(new DownloadProgressEvent((int)((totalDownloadedSize * 100) / totalFilesSize), totalDownloadedSize, totalFilesSize, CancellationToken));
        }

        private void DownloadTaskFinished(Task task)
        {
            TaskStatus status = task.Status;
            if (status.Equals(TaskStatus.Faulted))
            {
                throw new InvalidOperationException("Downloading variant file failed.", task.Exception);
            }
            else if (status.Equals(TaskStatus.Canceled))
            {
                Tracer<ParallelDownloadVariantPackageCommand>.WriteInformation("Download cancelled on the variant file.");
            }
            else
            {
                Tracer<ParallelDownloadVariantPackageCommand>.WriteInformation("Variant file succesfully downloaded.");
            }
        }
        
        private Variant6 GetVariant()
        {
            // Requests every software version with file lists, since the selected version need not
            // be the latest.
            GetListOfAllVariantsQuery query = new GetListOfAllVariantsQuery(productType, productCode, certificateInfo, true);
            QueryContext.Execute(query, CancellationToken);

            // Both SoftwareVersion and VariantVersion must match exactly. First throws
            // InvalidOperationException if none does, and ArgumentNullException if a canceled
            // query left Result null.
            return query.Result.First(variant => variant.VariantPackageVersion.SoftwareVersion == softwareVersion && variant.VariantPackageVersion.VariantVersion == variantVersion);
        }

        private static void EnsureInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                root += Path.DirectorySeparatorChar;
            }

            // Paths are compared case-insensitively after "." and ".." segments are resolved. The
            // trailing separator keeps a sibling folder with the same prefix from passing.
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("File path '{0}' is outside of the folder '{1}'.", path, folder));
            }
        }

        private uint CalculateCrc32(Stream fileStream)
        {
            uint[] crc32Table = new uint[256];
            uint i, crc;
            int j;

            for (i = 0; i < 256; i++)
            {
                crc = (uint)i;
                for (j = 8; j > 0; j--)
                {
                    if ((crc & 1) == 1)
                    {
                        crc = (crc >> 1) ^ 0xEDB88320;
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
                crc32Table[i] = crc;
            }

            // Starting at all ones and inverting at the end follows standard CRC-32, so the ASCII
            // text "123456789" yields 0xCBF43926.
            uint crc32 = 0xFFFFFFFF;

            while (true)
            {
                byte[] data = new byte[65536];
                int count = fileStream.Read(data, 0, data.Length);
                if (count == 0) break;

                for (int n = 0; n < count; n++)
                {
                    crc32 = ((crc32 >> 8) ^ crc32Table[(data[n] ^ crc32) & 0xFF]);
                }

                // Cancellation is checked once per 64 KiB block.
                CancellationToken.ThrowIfCancellationRequested();
            }

            crc32 = ~crc32;
            return crc32;
        }
    }
}
