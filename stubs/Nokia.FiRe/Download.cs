// Stand-in for Nokia.FiRe.Download, the FiRe download client (a library that is not here). It fetches each file from
// its DownloadUrl (the repository's file:// URL, or http://) into the target folder and reports the bytes received.
namespace Nokia.FiRe.Download
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.FiRe.Repository;
    using File = Nokia.FiRe.Repository.File;

    /// <summary>
    /// Receives the progress of a batch download.
    /// </summary>
    /// <typeparam name="T">The file type.</typeparam>
    public interface IBatchProgress<T>
    {
        void ReportFileDownloadStarted(T file);

        void ReportFileDownloadProgress(FileProgress<T> fileProgress);

        void ReportFileDownloadCompleted(T file);
    }

    /// <summary>
    /// The progress of one file.
    /// </summary>
    /// <typeparam name="T">The file type.</typeparam>
    public class FileProgress<T>
    {
        public FileProgress(T file, long bytesReceived)
        {
            this.File = file;
            this.BytesReceived = bytesReceived;
        }

        public T File { get; private set; }

        /// <summary>
        /// Gets the bytes of the file received so far.
        /// </summary>
        public long BytesReceived { get; private set; }
    }

    /// <summary>
    /// Downloads repository files, one after the other.
    /// </summary>
    public class DownloadClient
    {
        /// <summary>
        /// Gets or sets the web proxy.
        /// </summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Downloads the files of a variant to path/RelativePath/FileName.
        /// </summary>
        public Task DownloadVariant5Async(string path, Variant5 variant, IBatchProgress<File4> progress, CancellationToken token)
        {
            return this.DownloadAsync(variant.Files, f => Path.Combine(path, f.RelativePath, f.FileName), progress, token);
        }

        /// <summary>
        /// Downloads config files to path/FileName.
        /// </summary>
        public Task DownloadFile5BatchAsync(string path, IEnumerable<File5> files, CancellationToken token)
        {
            return this.DownloadFile5BatchAsync(path, files, null, token);
        }

        /// <summary>
        /// Downloads config files to path/FileName.
        /// </summary>
        public Task DownloadFile5BatchAsync(string path, IEnumerable<File5> files, IBatchProgress<File5> progress, CancellationToken token)
        {
            return this.DownloadAsync(files, f => Path.Combine(path, f.FileName), progress, token);
        }

        /// <summary>
        /// Downloads the files of an install packet to path/RelativePath/FileName.
        /// </summary>
        public Task DownloadInstallPacketAsync(string path, InstallPacket packet, IBatchProgress<File> progress, CancellationToken token)
        {
            return this.DownloadAsync(packet.Files, f => Path.Combine(path, f.RelativePath, f.FileName), progress, token);
        }

        private Task DownloadAsync<T>(IEnumerable<T> files, Func<T, string> target, IBatchProgress<T> progress, CancellationToken token) where T : File
        {
            var batch = files.ToList();
            return Task.Run(
                () =>
                {
                    foreach (var file in batch)
                    {
                        token.ThrowIfCancellationRequested();
                        if (progress != null)
                        {
                            progress.ReportFileDownloadStarted(file);
                        }

                        var destination = target(file);
                        Directory.CreateDirectory(Path.GetDirectoryName(destination));
                        var request = WebRequest.Create(file.DownloadUrl);
                        request.Proxy = this.Proxy;
                        using (var response = request.GetResponse())
                        using (var source = response.GetResponseStream())
                        using (var output = new FileStream(destination, FileMode.Create))
                        {
                            var buffer = new byte[81920];
                            long received = 0;
                            int count;
                            while ((count = source.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                token.ThrowIfCancellationRequested();
                                output.Write(buffer, 0, count);
                                received += count;
                                if (progress != null)
                                {
                                    progress.ReportFileDownloadProgress(new FileProgress<T>(file, received));
                                }
                            }
                        }

                        if (progress != null)
                        {
                            progress.ReportFileDownloadCompleted(file);
                        }
                    }
                },
                token);
        }
    }
}
