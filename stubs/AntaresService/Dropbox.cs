// Stand-in for the Antares Service report upload ("dropbox"), a server that is not here.
// It keeps the uploaded report in a local folder: the one that the ANTARES_DROPBOX environment variable names,
// else "AntaresDropbox" in the temporary folder. Compiled into Nokia.Antares, where ActionContext calls it.
using System;
using System.IO;
using System.Net;

namespace Nokia.Antares
{
    /// <summary>
    /// Uploads usage reports to the Antares Service (stand-in: copies them into a local folder).
    /// </summary>
    internal sealed class Dropbox
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Dropbox"/> class.
        /// </summary>
        /// <param name="webProxy">Proxy for the internet connection; a local folder needs none.</param>
        public Dropbox(IWebProxy webProxy)
        {
        }

        /// <summary>
        /// Uploads the report file.
        /// </summary>
        /// <param name="path">Path of the report file.</param>
        public void UploadFile(string path)
        {
            var folder = Environment.GetEnvironmentVariable("ANTARES_DROPBOX") ?? Path.Combine(Path.GetTempPath(), "AntaresDropbox");
            Directory.CreateDirectory(folder);
            File.Copy(path, Path.Combine(folder, Path.GetFileName(path)), true);
        }
    }
}
