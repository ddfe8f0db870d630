// Stand-in for Nokia.Mira, the chunked web download library (a library that is not here). WebFile fetches the URL
// with one plain GET (http:// or file://) and writes the body chunk by chunk (DownloadSettings.ChunkSize bytes when
// DownloadInChunk), reporting each chunk's bytes as received; it makes no parallel ranged requests.
namespace Nokia.Mira
{
    using System;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Makes the web requests for one address.
    /// </summary>
    public class HttpWebRequestFactory
    {
        public HttpWebRequestFactory(Uri address)
        {
            this.Address = address;
        }

        public Uri Address { get; private set; }

        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Creates a request for the address, through the proxy.
        /// </summary>
        /// <returns>The request.</returns>
        public WebRequest Create()
        {
            var request = WebRequest.Create(this.Address);
            request.Proxy = this.Proxy;
            return request;
        }
    }

    /// <summary>
    /// How a file is downloaded.
    /// </summary>
    public class DownloadSettings
    {
        public DownloadSettings(int maxChunks, int chunkSize, bool downloadInParallel, bool downloadInChunk)
        {
            this.MaxChunks = maxChunks;
            this.ChunkSize = chunkSize;
            this.DownloadInParallel = downloadInParallel;
            this.DownloadInChunk = downloadInChunk;
        }

        public int MaxChunks { get; private set; }

        public int ChunkSize { get; private set; }

        public bool DownloadInParallel { get; private set; }

        public bool DownloadInChunk { get; private set; }
    }

    /// <summary>
    /// Progress of a download: the bytes received since the last report.
    /// </summary>
    public class DownloadProgressInfo
    {
        public DownloadProgressInfo(long bytesReceived)
        {
            this.BytesReceived = bytesReceived;
        }

        public long BytesReceived { get; private set; }
    }

    /// <summary>
    /// Reports progress to a handler on the reporting thread, one report at a time.
    /// </summary>
    /// <typeparam name="T">The progress type.</typeparam>
    public class Progress<T> : IProgress<T>
    {
        private readonly Action<T> handler;

        public Progress(Action<T> handler)
        {
            this.handler = handler;
        }

        public void Report(T value)
        {
            lock (this.handler)
            {
                this.handler(value);
            }
        }
    }

    /// <summary>
    /// A file on the web.
    /// </summary>
    public class WebFile
    {
        private readonly HttpWebRequestFactory requestFactory;

        public WebFile(HttpWebRequestFactory requestFactory)
        {
            this.requestFactory = requestFactory;
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="fileName">The destination file; its folder is created.</param>
        /// <param name="token">The cancellation token.</param>
        /// <param name="progress">Receives the bytes of each chunk.</param>
        /// <param name="settings">The chunk settings.</param>
        /// <returns>The download task.</returns>
        public Task DownloadAsync(string fileName, CancellationToken token, IProgress<DownloadProgressInfo> progress, DownloadSettings settings)
        {
            return Task.Run(
                () =>
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                    using (var response = this.requestFactory.Create().GetResponse())
                    using (var source = response.GetResponseStream())
                    using (var output = new FileStream(fileName, FileMode.Create))
                    {
                        var chunk = new byte[settings.DownloadInChunk ? settings.ChunkSize : 81920];
                        while (true)
                        {
                            int count = 0, read;
                            while (count < chunk.Length && (read = source.Read(chunk, count, chunk.Length - count)) > 0)
                            {
                                count += read;
                            }

                            token.ThrowIfCancellationRequested();
                            if (count == 0)
                            {
                                break;
                            }

                            output.Write(chunk, 0, count);
                            progress.Report(new DownloadProgressInfo(count));
                        }
                    }
                },
                token);
        }
    }
}
