using System.IO;
using Nokia.Antares.Language;

namespace Nokia.Antares.Untestable
{
    /// <summary>
    /// Query that opens a file. The caller disposes the resulting stream.
    /// </summary>
    [SDKContract]
    public sealed class GetFileStreamQuery : Query.Query<Stream>
    {
        /// <summary>
        /// Arguments are kept as given. A bad path, mode or share combination throws only when the
        /// query executes, not in the constructor.
        /// </summary>
        private readonly string path;
        private readonly FileMode mode;
        private readonly FileAccess access;
        private readonly FileShare share;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetFileStreamQuery"/> class.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="mode">The file mode.</param>
        /// <param name="access">The file access.</param>
        /// <param name="share">The file share.</param>
        public GetFileStreamQuery(string path, FileMode mode, FileAccess access, FileShare share)
        {
            this.path = path;
            this.mode = mode;
            this.access = access;
            this.share = share;
        }

        /// <summary>
        /// Opens the file.
        /// </summary>
        /// <returns>The file stream.</returns>
        protected override Stream ExecuteCore()
        {
            // The base class checks the token first, so no file is opened for a cancelled query.
            // Nothing here disposes the stream.
            return new FileStream(this.path, this.mode, this.access, this.share);
        }
    }
}
