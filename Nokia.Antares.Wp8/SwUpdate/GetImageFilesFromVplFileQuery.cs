/*
 * Reads a VPL XML file and returns the names of the files it lists with type Binary and subtype
 * WindowsPhone. A GetFileStreamQuery run through the injected action context supplies the file
 * stream. The stream is parsed into an XElement tree and filtered with LINQ, then closed in
 * finally once the stream query has run. Any failure while parsing or filtering becomes an
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Nokia.Antares.Query;
using Nokia.Antares.Untestable;

namespace Nokia.Antares.Wp8.SwUpdate
{
    /// <summary>
    /// Get FWB file path list information from SWU package VPL file
    /// </summary>
    [PhoneMode(PhoneMode.FlashMode)]
    [Wp8Contract]
    public sealed class GetImageFilesFromVplFileQuery : Query<IEnumerable<string>>
    {
        [Dependency]
        internal IActionContext ActionContext = null;

        private readonly string vplFile;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vplFile">Software Update package file path</param>
        public GetImageFilesFromVplFileQuery(string vplFile)
        {
            this.vplFile = vplFile;
        }

        /// <summary>
        /// Executes query
        /// </summary>
        protected override IEnumerable<string> ExecuteCore()
        {
            GetFileStreamQuery fileStreamQuery =
                new GetFileStreamQuery(this.vplFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            // This runs outside the try, so a failure to open the file surfaces as its own
            // exception and not as "Invalid vpl file".
            this.ActionContext.Execute(fileStreamQuery, this.CancellationToken);
            try
            {
                // DTDs are skipped and no resolver is set, so no external entities or schemas are
                // fetched while loading.
                XElement xml = XElement.Load(XmlReader.Create(fileStreamQuery.Result, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                // Walks Variant/FileList/File. A File without FileType, or a Binary one without
                // FileSubType or Name, makes Element return null and Value throw, and the catch
                // turns that into "Invalid vpl file".
                IEnumerable<string> software = from c in xml.Elements("Variant").Elements("FileList").Elements("File")
                                               where c.Element("FileType").Value == "Binary" && c.Element("FileSubType").Value == "WindowsPhone"
                                               select c.Element("Name").Value;
                // ToList forces the query to run inside the try, so its errors are caught here and
                // the caller receives a finished list.
                return software.ToList();
            }
            catch (System.Exception)
            {
                // The original exception is discarded, so only this fixed message reaches the
                // caller.
                throw new InvalidOperationException("Invalid vpl file");
            }
            finally
            {
                fileStreamQuery.Result.Dispose();
            }
        }
    }
}
