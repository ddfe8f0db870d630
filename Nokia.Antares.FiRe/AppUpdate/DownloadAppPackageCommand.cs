/*
 * Downloads the files of an install packet from the repository into a local folder and returns the
 * path of the packet's executable. ExecuteCore reads the packet description, sums the file sizes
 * as the total and starts the download with a DownloadAppPackageProgress adapter. The adapter
 * forwards each per-file callback back to this command. The command keeps a running count of bytes
 * from finished files and publishes a percentage event on each progress report. A final 100
 * percent event follows once the download task completes.
 */
namespace Nokia.Antares.FiRe.AppUpdate
{
    using System.IO;
    using System.Linq;
    using Nokia.Antares.Command;
    using Nokia.Antares.FiRe.VariantDownload;
    using Nokia.FiRe.Download;
    using Nokia.FiRe.Repository;
    using File = Nokia.FiRe.Repository.File;

    [FiReContract]
    public class DownloadAppPackageCommand : Command<string>
    {
        private readonly string downloadPath;
        private readonly long packetId;
        /// <summary>
        /// Passed to the download client, so every file callback reaches the Report methods below
        /// and updates the counters.
        /// </summary>
        private readonly DownloadAppPackageProgress progress;

        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;
        [Dependency]
        internal EventPipe Events;
        /// <summary>
        /// Sum of FileSize over the packet's files and the divisor of every percentage; it is set
        /// in ExecuteCore before the download starts.
        /// </summary>
        private long totalDownloadSize;
        /// <summary>
        /// Bytes of files already finished; the file being received is added on top of this in each
        /// progress report.
        /// </summary>
        private long currentDownloadSize;

        public DownloadAppPackageCommand(string downloadPath, long packetId)
        {
            this.downloadPath = downloadPath;
            this.packetId = packetId;
            this.progress = new DownloadAppPackageProgress(this);
        }

        internal void ReportFileDownloadStarted(File file)
        {
        }

        internal void ReportFileDownloadProgress(FileProgress<File> fileProgress)
        {
            // Completed files plus the current file's received bytes: with 300 bytes done, 200
            // received and a total of 1000, (300 + 200) * 100 / 1000 gives 50. The multiplication
            // is done in long before the cast to int.
            int percentage = (int)((this.currentDownloadSize + fileProgress.BytesReceived) * 100 / this.totalDownloadSize);
            this.Events.Publish(new DownloadProgressEvent(percentage, this.currentDownloadSize + fileProgress.BytesReceived, this.totalDownloadSize, this.CancellationToken));
        }

        internal void ReportFileDownloadCompleted(File file)
        {
            this.currentDownloadSize += file.FileSize;
        }

        protected override string ExecuteCore()
        {
            this.CancellationToken.ThrowIfCancellationRequested();
            // Reset so a repeated execution of the same command does not add to the previous run's
            // counts.
            this.totalDownloadSize = 0;
            this.currentDownloadSize = 0;

            var repositoryClient = new RepositoryClient { AccessProperties = this.ServerAccessProperties };
            var downloadClient = new DownloadClient { Proxy = this.ServerAccessProperties.Proxy };

            var packet = repositoryClient.GetInstallPacket(this.packetId);
            this.CancellationToken.ThrowIfCancellationRequested();

            this.totalDownloadSize = packet.Files.Select(f => f.FileSize).Sum();
            var task = downloadClient.DownloadInstallPacketAsync(this.downloadPath, packet, this.progress, this.CancellationToken);
            // Wait blocks until the download task ends; a failure or cancellation surfaces here as
            // an AggregateException, so the final event and the returned path follow only a
            // completed download.
            task.Wait();

            this.Events.Publish(new DownloadProgressEvent(100, this.totalDownloadSize, this.totalDownloadSize, this.CancellationToken));
            // First throws InvalidOperationException if no file name ends in .exe; the comparison
            // ignores case, so "SETUP.EXE" matches.
            var file = packet.Files.First(f => f.FileName.EndsWith(".exe", System.StringComparison.InvariantCultureIgnoreCase));
            return Path.Combine(this.downloadPath, file.RelativePath, file.FileName);
        }
    }

    internal class DownloadAppPackageProgress : IBatchProgress<File>
    {
        private readonly DownloadAppPackageCommand command;

        public DownloadAppPackageProgress(DownloadAppPackageCommand command)
        {
            this.command = command;
        }

        public void ReportFileDownloadStarted(File file)
        {
            command.ReportFileDownloadStarted(file);
        }

        public void ReportFileDownloadProgress(FileProgress<File> fileProgress)
        {
            command.ReportFileDownloadProgress(fileProgress);
        }

        public void ReportFileDownloadCompleted(File file)
        {
            command.ReportFileDownloadCompleted(file);
        }
    }
}
