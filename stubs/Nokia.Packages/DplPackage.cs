// Stand-in for Nokia.Packages.TestModePackage, the test mode package (DPL) library (a library that is not here).
// A DPL here is plain XML: <Package><Content>…</Content><Digest method="SHA256">hex</Digest></Package>, where Content
// holds <PackageDescription><Revision/><Extensions/></PackageDescription> and <Files><File><Name/><Digest method="SHA256">hex
// </Digest><Extensions/></File></Files>; Extensions hold any elements (ft:FileType, typedes:MmosWimFile, typedes:Identification).
// The package digest is the digest of Content written without formatting (UTF-8).
namespace Nokia.Packages.TestModePackage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using Nokia.Packages.VariantPackage.DataPackage20;

    /// <summary>
    /// A DPL package file.
    /// </summary>
    public class DplPackage
    {
        private XDocument document;

        /// <summary>
        /// Gets the path of the loaded package file.
        /// </summary>
        public string PackageFileName { get; private set; }

        /// <summary>
        /// Loads the package file.
        /// </summary>
        /// <param name="fileName">The DPL file.</param>
        public void LoadPackage(string fileName)
        {
            this.document = XDocument.Load(fileName);
            this.PackageFileName = fileName;
        }

        /// <summary>
        /// Verifies the package digest against the package content.
        /// </summary>
        /// <exception cref="CryptographicException">The digest is missing or does not match.</exception>
        public void VerifyPackage()
        {
            var content = this.document.Root.Element("Content");
            var digest = this.document.Root.Element("Digest");
            using (var algorithm = digest == null ? null : HashAlgorithm.Create((string)digest.Attribute("method") ?? string.Empty))
            {
                if (content == null || algorithm == null ||
                    !string.Equals(DigestType.ToHex(algorithm.ComputeHash(Encoding.UTF8.GetBytes(content.ToString(SaveOptions.DisableFormatting)))), digest.Value.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    throw new CryptographicException(string.Format("Package '{0}' does not match its digest.", this.PackageFileName));
                }
            }
        }

        /// <summary>
        /// Reads the package content.
        /// </summary>
        /// <returns>The package.</returns>
        public Package DeserializePackage()
        {
            using (var reader = XmlReader.Create(this.PackageFileName))
            {
                return (Package)new XmlSerializer(typeof(Package)).Deserialize(reader);
            }
        }
    }

    /// <summary>
    /// The content of a DPL package.
    /// </summary>
    [XmlRoot("Package")]
    public class Package
    {
        public ContentType Content { get; set; }

        /// <summary>
        /// Gets every file that the package lists.
        /// </summary>
        /// <returns>The files.</returns>
        public IEnumerable<FileType> GetAllFilesFromPackage()
        {
            return this.Content.Files ?? Enumerable.Empty<FileType>();
        }
    }
}

namespace Nokia.Packages.TestModePackage.Contracts.Definitions
{
    /// <summary>
    /// The XML namespaces of the DPL extension elements.
    /// </summary>
    public static class DplNamespaces
    {
        /// <summary>
        /// The namespace of ft:FileType.
        /// </summary>
        public const string FileType = "urn:nokia:packages:filetype";

        /// <summary>
        /// The namespace of typedes:Identification and typedes:MmosWimFile.
        /// </summary>
        public const string TypeDesignator = "urn:nokia:packages:typedesignator";
    }
}
