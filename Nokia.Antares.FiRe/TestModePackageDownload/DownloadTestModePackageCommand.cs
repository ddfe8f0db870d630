namespace Nokia.Antares.FiRe.TestModePackageDownload
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Threading.Tasks;

    using Nokia.Antares.Command;
    using Nokia.FiRe.Download;
    using Nokia.FiRe.Repository;
    using Nokia.Mira;
    using Nokia.Packages.TestModePackage;

    /// <summary>
    ///     This DownloadTestModePackageCommand class starts the complete download command by downloading the testmodepackage.dpl files,
    ///     deserializing it and also downloading the wim image for software updates.
    /// </summary>
    [FiReContract]
    public class DownloadTestModePackageCommand : Command<string>, IBatchProgress<File5>
    {
        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        [Dependency]
        internal EventPipe Events;

        /// <summary>
        ///     The parallel download flag
        /// </summary>
        private readonly bool parallelDownload;

        /// <summary>
        ///     The software version
        /// </summary>
        private readonly string softwareVersion;

        /// <summary>
        ///     The product type
        /// </summary>
        private readonly string productType;

        /// <summary>
        ///     The download path
        /// </summary>
        private readonly string downloadPath;

        /// <summary>
        /// Total size of all files to download.
        /// </summary>
        private long totalDownloadSize;

        /// <summary>
        /// Keeps the information of currently downloaded number of bytes.
        /// </summary>
        private long currentDownloadSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadTestModePackageCommand" /> class.
        /// </summary>
        /// <param name="downloadPath">The download path.</param>
        /// <param name="productType">Product type</param>
        /// <param name="softwareVersion">Software version</param>
        /// <param name="parallelDownload">if set to <c>true</c> [parallel download].</param>
        public DownloadTestModePackageCommand(string downloadPath, string productType, string softwareVersion, bool parallelDownload)
        {
            this.downloadPath = downloadPath;
            this.productType = productType;
            this.softwareVersion = softwareVersion;
            this.parallelDownload = parallelDownload;
        }

        /// <summary>
        /// Called when the specified <paramref name="file" /> is about to start downloading.
        /// </summary>
        /// <param name="file">The file which is about to start downloading.</param>
        void IBatchProgress<File5>.ReportFileDownloadStarted(File5 file)
        {
        }

        /// <summary>
        /// Called by the operation when it has report progress for a file in the batch.
        /// </summary>
        /// <param name="fileProgress">Information about the current progress on file level.</param>
        void IBatchProgress<File5>.ReportFileDownloadProgress(FileProgress<File5> fileProgress)
        {
            // This holds bytes, not a percentage: the bytes of completed files plus the bytes
            // received so far for the current file.
            var currentDownloadedPercentage = currentDownloadSize + fileProgress.BytesReceived;
            // Multiplying by 100 before dividing keeps integer division from truncating to 0. For
            // example, 3 MB done plus 1 MB of the current file out of 8 MB gives 4 * 100 / 8 = 50.
            this.Events.Publish(new DownloadTestPackageProgressEvent((int)(currentDownloadedPercentage * 100 / totalDownloadSize), this.CancellationToken));
        }

        /// <summary>
        /// Called when the specified <paramref name="file" /> downloading has been completed.
        /// </summary>
        /// <param name="file">The file which has been downloaded.</param>
        void IBatchProgress<File5>.ReportFileDownloadCompleted(File5 file)
        {
            // Completed file sizes build up so that the next file's progress starts from them.
            currentDownloadSize += file.FileSize;
        }

        /// <summary>
        /// Downloads the specified test mode package and extracts the required wim file for update from it.
        /// </summary>
        /// <returns>
        /// The location of the downloaded software.
        /// </returns>
        /// <exception cref="System.ArgumentException">Product Type is NULL</exception>
        /// <exception cref="System.ArgumentException">Software version is NULL or Download path is NULL</exception>
        protected override string ExecuteCore()
        {
            // Check if cancellation request has been sent
            CancellationToken.ThrowIfCancellationRequested();
            if (string.IsNullOrEmpty(this.productType))
            {
                throw new ArgumentException("Product Type is NULL");
            }

            if (string.IsNullOrEmpty(this.softwareVersion))
            {
                throw new ArgumentException("Software version is NULL");
            }

            if (string.IsNullOrEmpty(this.downloadPath))
            {
                throw new ArgumentException("download path is NULL");
            }

            // Reset so that executing this command again does not carry over byte counts.
            this.totalDownloadSize = 0;
            this.currentDownloadSize = 0;

            var repoClient = new RepositoryClient { AccessProperties = this.ServerAccessProperties };
            // Downloads use the same proxy as the shared server access properties.
            var downloadClient = new DownloadClient { Proxy = this.ServerAccessProperties.Proxy };

            // download all the DPLs and corresponding manifest files
            this.DownloadTestModePackageDplFiles(repoClient, downloadClient);

            // These cancellation checks sit between phases, so a cancel stops the command before
            // the next network or disk step.
            CancellationToken.ThrowIfCancellationRequested();

            // select the dpl/wim file to be download according to the user's wish
            string selectedDplFile = TestPackageUtilities.SelectCorrectDplPackage(this.productType, this.softwareVersion, this.downloadPath);

            CancellationToken.ThrowIfCancellationRequested();

            // download the rest for the chosen dpl
            DownloadTestModePackageFiles(selectedDplFile, repoClient, downloadClient);

            // A cancelled batch returns quietly from DownloadTestModePackageFiles, and this check
            // then raises the cancellation.
            CancellationToken.ThrowIfCancellationRequested();
            var package = new DplPackage();
            package.LoadPackage(selectedDplFile);
            var deserializedDplPackage = package.DeserializePackage();
            TestPackageUtilities.ValidateChecksumOfDownloadedFiles(deserializedDplPackage, this.downloadPath);

            // Check if cancellation request has been sent
            CancellationToken.ThrowIfCancellationRequested();

            // Exactly 100 is published only after all downloaded files pass checksum validation.
            Events.Publish(new DownloadTestPackageProgressEvent(100, this.CancellationToken));

            // The returned path is built from the "RF tuning" image for the requested software
            // version, inside the download folder.
            return Path.Combine(this.downloadPath, TestPackageUtilities.GetWimImageFileName(deserializedDplPackage, "RF tuning", this.softwareVersion));
        }

        /// <summary>
        /// Represents method that handles task's finished event.
        /// It's checking task state and publishes appropriate exception.
        /// </summary>
        /// <param name="task">The task for finished event.</param>
        private static void DownloadTaskFinished(Task task)
        {
            TaskStatus status = task.Status;
            // Only a faulted task throws here; cancelled or completed tasks pass through.
            if (status.Equals(TaskStatus.Faulted))
            {
                throw new InvalidOperationException("Downloading test package file failed.", task.Exception);
            }
        }

        /// <summary>
        /// Downloads the files belonging to the selected dpl package
        /// </summary>
        /// <param name="selectedDplFile">the selected dpl file</param>
        /// <param name="repoClient">Repository client object</param>
        /// <param name="downloadClient">download client to download the files</param>
        private void DownloadTestModePackageFiles(string selectedDplFile, RepositoryClient repoClient, DownloadClient downloadClient)
        {
            var package = new DplPackage();
            try
            {
                package.LoadPackage(selectedDplFile);
                package.VerifyPackage();
                // The total counts every file in the product list, including files already present
                // or skipped later.
                var files = repoClient.GetProductConfigFileList5(this.productType, 5);
                this.totalDownloadSize = files.Select(f => f.FileSize).Sum();
                // Sequential mode downloads the whole list and reports progress through this
                // object. Parallel mode first drops files whose local checksums already match.
                if (!this.parallelDownload)
                {
                    Task batchTask = downloadClient.DownloadFile5BatchAsync(this.downloadPath, files, this, this.CancellationToken);
                    // Wait wraps failures and cancellation in an AggregateException, which the
                    // handlers below inspect.
                    batchTask.Wait();
                }
                else
                {
                    var deserializedDplPackage = package.DeserializePackage();
                    var filesToDownload = GetNotDownloadedFiles(files, deserializedDplPackage);
                    DownloadFilesUsingParallelMode(filesToDownload);
                }
            }
            catch (CryptographicException)
            {
                // A CryptographicException from any step of this block is reported as an invalid
                // checksum of the package file.
                throw new InvalidOperationException(string.Format("File \"{0}\" has invalid checksum.", package.PackageFileName));
            }
            catch (Exception ex)
            {
                // Cancellation arrives as the inner exception of the AggregateException and ends
                // this method without an error.
                if (ex.InnerException is OperationCanceledException)
                {
                    return;
                }

                throw new InvalidOperationException("Downloading test package failed.", ex);
            }
        }

        /// <summary>
        /// Gets the not downloaded files.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="deserializedDplPackage">The deserialized DPL package.</param>
        /// <returns>List of files to be downloaded</returns>
        private IEnumerable<File5> GetNotDownloadedFiles(IEnumerable<File5> files, Package deserializedDplPackage)
        {
            var filesToDownload = new List<File5>();
            var filesEnumerable = files.ToList();
            // Only package files that also appear in the server list are considered, matched by
            // exact, case-sensitive name.
            var necessaryFiles = deserializedDplPackage.GetAllFilesFromPackage().Where(file => filesEnumerable.Any(item => item.FileName == file.Name));
            foreach (var file in necessaryFiles)
            {
                try
                {
                    // Any exception, whether the file is missing or its checksum differs, queues
                    // the file for download.
                    TestPackageUtilities.ValidateChecksumOfDownloadedFile(file, this.downloadPath);
                }
                catch (Exception)
                {
                    // Single throws if the server list holds the same file name more than once.
                    filesToDownload.Add(filesEnumerable.Single(item => item.FileName == file.Name));
                }
            }

            return filesToDownload;
        }

        /// <summary>
        /// Downloads the files using parallel mode.
        /// </summary>
        /// <param name="filesToDownload">The files to download.</param>
        /// <exception cref="System.InvalidOperationException">Thrown when downloading file is failing.</exception>
        private void DownloadFilesUsingParallelMode(IEnumerable<File5> filesToDownload)
        {
            try
            {
                var taskList = new List<Task>();

                foreach (var file in filesToDownload)
                {
                    var downloadUri = new Uri(file.DownloadUrl);
                    var webRequestFactory = new HttpWebRequestFactory(downloadUri) { Proxy = this.ServerAccessProperties.Proxy };
                    var webFile = new WebFile(webRequestFactory);
                    var settings = new DownloadSettings(8, 1024 * 100, true, true);
                    var progress = new Nokia.Mira.Progress<DownloadProgressInfo>(DownloadTaskProgress);
                    // Every download is started before any wait, so all files are fetched at the
                    // same time.
                    var task = webFile.DownloadAsync(Path.Combine(this.downloadPath, file.FileName), CancellationToken, progress, settings);
                    task.ContinueWith(DownloadTaskFinished);
                    taskList.Add(task);
                }

                // WaitAll throws if any download fails or is cancelled. Wrapped below, a
                // cancellation here is reported as a failure, not as the quiet return in the
                // caller.
                Task.WaitAll(taskList.ToArray());
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Downloading test package failed.", ex);
            }
        }

        /// <summary>
        /// Downloads the files which have .dpl extensions
        /// </summary>
        /// <param name="repoClient">Repository client object</param>
        /// <param name="downloadClient">download client to download the dpl file</param>
        private void DownloadTestModePackageDplFiles(RepositoryClient repoClient, DownloadClient downloadClient)
        {
            // Files under 1 MiB (1,048,576 bytes) are taken as the DPL and manifest files. Larger
            // files are left for the second phase.
            var dplFilesToDownload = repoClient.GetProductConfigFileList5(this.productType, 5).Where(f => f.FileSize < 1024 * 1024).ToList();
            // An empty result means the server has no test package for this product type.
            if (!dplFilesToDownload.Any())
            {
                throw new InvalidOperationException(string.Format("Test package not found for {0}", this.productType));
            }

            // No progress receiver is passed, so this phase publishes no progress events.
            Task batchTask = downloadClient.DownloadFile5BatchAsync(this.downloadPath, dplFilesToDownload, this.CancellationToken);
            batchTask.Wait();

            if (batchTask.Exception != null)
            {
                throw new InvalidOperationException("Downloading test package failed.", batchTask.Exception);
            }
        }

        /// <summary>
        /// Reports the progress of downloading task.
        /// </summary>
        /// <param name="value">Download progress info</param>
        private void DownloadTaskProgress(DownloadProgressInfo value)
        {
            // Progress builds up in the same counter the batch path uses. For example, 25 MB
            // received of 100 MB gives 25.
            currentDownloadSize += value.BytesReceived;
            var currentDownloadedPercentage = currentDownloadSize * 100 / totalDownloadSize;
            this.Events.Publish(new DownloadTestPackageProgressEvent((int)currentDownloadedPercentage, this.CancellationToken));
        }
    }
}
