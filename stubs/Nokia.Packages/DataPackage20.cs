// Stand-in for Nokia.Packages.VariantPackage.DataPackage20, the data package schema types of the Nokia.Packages
// library (a library that is not here): the package content, its files and their digests, and SW version comparison.
namespace Nokia.Packages.VariantPackage.DataPackage20
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The result of a SW version comparison.
    /// </summary>
    public enum SwVersionComparisonResult
    {
        LeftVersionSmaller,
        Equal,
        LeftVersionBigger,
    }

    /// <summary>
    /// The content of a package.
    /// </summary>
    public class ContentType
    {
        public PackageDescriptionType PackageDescription { get; set; }

        [XmlArray("Files")]
        [XmlArrayItem("File")]
        public FileType[] Files { get; set; }
    }

    /// <summary>
    /// The description of a package.
    /// </summary>
    public class PackageDescriptionType
    {
        public string Revision { get; set; }

        public ExtensionsType Extensions { get; set; }
    }

    /// <summary>
    /// Extension elements of any kind.
    /// </summary>
    public class ExtensionsType
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// A digest of a file.
    /// </summary>
    public class DigestType
    {
        public DigestType()
        {
            this.method = "SHA256";
        }

        /// <summary>
        /// Gets or sets the digest method, a hash algorithm name (SHA256 by default).
        /// </summary>
        [XmlAttribute]
        public string method { get; set; }

        /// <summary>
        /// Gets or sets the digest as hex.
        /// </summary>
        [XmlText]
        public string Value { get; set; }

        internal static string ToHex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }

    /// <summary>
    /// A file of a package.
    /// </summary>
    public class FileType
    {
        public string Name { get; set; }

        [XmlElement("Digest")]
        public DigestType[] Digest { get; set; }

        public ExtensionsType Extensions { get; set; }

        /// <summary>
        /// Gets the digest that the package lists for the file.
        /// </summary>
        /// <param name="method">The digest method.</param>
        /// <returns>The digest as lower-case hex, or null.</returns>
        public string GetDigest(string method)
        {
            var digest = (this.Digest ?? new DigestType[0]).FirstOrDefault(d => string.Equals(d.method, method, StringComparison.OrdinalIgnoreCase));
            return digest == null ? null : digest.Value.Trim().ToLowerInvariant();
        }

        /// <summary>
        /// Calculates the digest of a file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="method">The digest method.</param>
        /// <returns>The digest as base64.</returns>
        public string CalculateHashFor(FileInfo file, string method)
        {
            using (var algorithm = HashAlgorithm.Create(method))
            using (var stream = file.OpenRead())
            {
                return Convert.ToBase64String(algorithm.ComputeHash(stream));
            }
        }
    }

    /// <summary>
    /// Compares SW versions: dot-separated parts, numbers by value, other parts as text.
    /// </summary>
    public static class SwVersionComparer
    {
        public static SwVersionComparisonResult CompareVersions(string left, string right)
        {
            var leftParts = left.Split('.');
            var rightParts = right.Split('.');
            var result = leftParts.Length - rightParts.Length;
            for (int i = 0; i < Math.Min(leftParts.Length, rightParts.Length); i++)
            {
                long leftNumber, rightNumber;
                var partResult = long.TryParse(leftParts[i], out leftNumber) && long.TryParse(rightParts[i], out rightNumber)
                    ? leftNumber.CompareTo(rightNumber)
                    : string.CompareOrdinal(leftParts[i], rightParts[i]);
                if (partResult != 0)
                {
                    result = partResult;
                    break;
                }
            }

            return result < 0 ? SwVersionComparisonResult.LeftVersionSmaller : result > 0 ? SwVersionComparisonResult.LeftVersionBigger : SwVersionComparisonResult.Equal;
        }
    }
}
