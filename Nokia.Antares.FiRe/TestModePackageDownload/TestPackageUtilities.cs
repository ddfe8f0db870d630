namespace Nokia.Antares.FiRe.TestModePackageDownload
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Xml;

    using Nokia.Packages.TestModePackage;
    using Nokia.Packages.VariantPackage.DataPackage20;

    /// <summary>
    /// Reads list of wim images from test package job file.
    /// </summary>
    internal class TestPackageUtilities
    {
        /// <summary>
        /// Selects correct dpl package according to the given parameters
        /// </summary>
        /// <param name="productType">Product type</param>
        /// <param name="softwareVersion">software version</param>
        /// <param name="searchPath">Path to search .dpl package</param>
        /// <returns>Qualified dpl package name.</returns>
        public static string SelectCorrectDplPackage(string productType, string softwareVersion, string searchPath)
        {
            // Only the top level of searchPath is scanned. The full list is kept so the error
            // message can report how many .dpl files were found.
            var files = Directory.EnumerateFiles(searchPath, "*.dpl", SearchOption.TopDirectoryOnly).ToList();
            // Sorting ascending by revision with the numeric Comparer and taking the last element
            // picks the highest revision, so "1.10" wins over "1.9". A null result means no file
            // qualified.
            var file = files.Where(dpl =>
                {
                    // Any failure while loading, deserializing or checking a file just excludes
                    // that file from the candidates.
                    try
                    {
                        var package = new DplPackage();
                        package.LoadPackage(dpl);
                        var deserializedDplPackage = package.DeserializePackage();
                        // IsPackageSuitableForDevice throws when the Identification extension is
                        // missing, and the catch below turns that into a rejection. The use case
                        // is fixed to "RF tuning", so a package qualifies only if its MMOS WIM
                        // range for that use case covers softwareVersion.
                        return IsPackageSuitableForDevice(deserializedDplPackage, "RF tuning", productType, softwareVersion);
                    }
                    catch (Exception)
                    {
                        // This file might not correspond to a test mode package, ignore
                        return false;
                    }
                }).OrderBy(dpl =>
                    {
                        // Each remaining file is loaded and deserialized a second time to read its
                        // revision. This step is outside the try block, so a failure here
                        // propagates to the caller.
                        var package = new DplPackage();
                        package.LoadPackage(dpl);
                        var deserializedDplPackage = package.DeserializePackage();
                        return deserializedDplPackage.Content.PackageDescription.Revision;
                    }, new Comparer()).LastOrDefault();

            if (file == null)
            {
                // The count is of all .dpl files in the folder, not only those that loaded.
                throw new InvalidOperationException(string.Format("Cannot locate proper test mode package for {0} (from {1} available).", productType, files.Count()));
            }

            return file;
        }

        /// <summary>
        /// Validates the checksum of downloaded files.
        /// </summary>
        /// <param name="deserializedDplPackage">Deserialized DPL package object</param>
        /// <param name="searchPath">Search path to validate the files.</param>
        /// <exception cref="System.InvalidOperationException">Thrown if file not exists or checksum for the file is invalid.</exception>
        public static void ValidateChecksumOfDownloadedFiles(Package deserializedDplPackage, string searchPath)
        {
            // Checking stops at the first missing or mismatching file, which throws
            // InvalidOperationException.
            var allFiles = deserializedDplPackage.GetAllFilesFromPackage();
            foreach (var file in allFiles)
            {
                ValidateChecksumOfDownloadedFile(file, searchPath);
            }
        }

        /// <summary>
        /// Validates the checksum of downloaded file.
        /// </summary>
        /// <param name="file">Validates the file corresponding to the file type.</param>
        /// <param name="searchPath">Search path to validate the file.</param>
        /// <exception cref="System.InvalidOperationException">Thrown if file not exists or checksum for the file is invalid.</exception>
        public static void ValidateChecksumOfDownloadedFile(FileType file, string searchPath)
        {
            // Package file names are looked up directly under searchPath, with no subfolder.
            var fileInWim = new FileInfo(Path.Combine(searchPath, file.Name));
            if (!fileInWim.Exists)
            {
                throw new InvalidOperationException(string.Format("File \"{0}\" not exist.", fileInWim.Name));
            }

            // The digest method is whatever a newly constructed DigestType carries. The same
            // method selects the expected digest and computes the actual one.
            var digestType = new DigestType();
            string requiredHash = file.GetDigest(digestType.method);
            string hash = file.CalculateHashFor(fileInWim, digestType.method);
            // The computed hash comes back as Base64 and is re-encoded as lowercase hex to match
            // the stored form, so bytes 0A FF become "0aff".
            string resultHash = ToHexString(Convert.FromBase64String(hash));
            // The comparison is case-sensitive, so the digest stored in the package must be
            // lowercase hex.
            if (string.Compare(resultHash, requiredHash, false, CultureInfo.InvariantCulture) != 0)
            {
                throw new InvalidOperationException(string.Format("File \"{0}\" has invalid checksum.", fileInWim.Name));
            }
        }

        /// <summary>
        /// Executes the following Tests on the given Deserialized Package
        /// 1. Checks if the test mode package serves the produc type passed
        /// 2. Checks if the software version is not empty
        /// 3. Checks if the dpl package has atleast one file from the SW update use case list
        /// File type and file useCase is validated to ensure that the correct MMOS/WIM Image is fetched
        /// for SOftware Update
        /// </summary>
        /// <param name="package">Deserialized DPL Package</param>
        /// <param name="serviceToolUseCase">Service Tool Use case</param>
        /// <param name="productType">The Product Type to be updated</param>
        /// <param name="softwareVersion">The Software version to be updated</param>
        /// <returns>True or False based  on the package file</returns>
        public static bool IsPackageSuitableForDevice(Package package, string serviceToolUseCase, string productType, string softwareVersion)
        {
            // Verify DPL Package is suitable or not for the given product type
            return package.Content.PackageDescription.Extensions.Any.First(e => e.Name == "typedes:Identification").ChildNodes.Cast<XmlNode>().Any(n => n.Name == "TypeDesignator" && n.InnerText.Equals(productType)) &&

                   // Check if there is a valid Software version Present
                   !string.IsNullOrWhiteSpace(package.Content.PackageDescription.Revision) &&

                   // Checks if there are any MMOS wim images corresponding to the Software Update usecase
                   package.GetAllFilesFromPackage().Any(f =>
                                                        f.Extensions.Any.Any(n => n.Name == "ft:FileType" && n.InnerText.Equals("MmosWimImage")) &&
                                                        f.Extensions.Any.Any(n =>
                                                            {
                                                                // Only the first Range under a Compatibility for the
                                                                // requested use case is used. Both bounds and the
                                                                // actual version are trimmed by three characters
                                                                // before comparing, and both ends are inclusive.
                                                                if (n.Name == "typedes:MmosWimFile")
                                                                {
                                                                    XmlNodeList compatibilities = n.SelectNodes("./UseCaseCompatibilities/Compatibility[@useCase='" + serviceToolUseCase + "']/Range");
                                                                    if (compatibilities != null && compatibilities.Count > 0)
                                                                    {
                                                                        XmlNode range = compatibilities[0];
                                                                        if (range.Attributes != null)
                                                                        {
                                                                            var fromMinus1Version = TrimVariantVersionDigits(range.Attributes["from"].Value);
                                                                            var toPlus1Version = TrimVariantVersionDigits(range.Attributes["to"].Value);
                                                                            var actualVersion = TrimVariantVersionDigits(softwareVersion);

                                                                            // Check if the given software version falls between from and to
                                                                            return SwVersionComparer.CompareVersions(fromMinus1Version, actualVersion) != SwVersionComparisonResult.LeftVersionBigger &&
                                                                                   !(SwVersionComparer.CompareVersions(toPlus1Version, actualVersion) == SwVersionComparisonResult.LeftVersionSmaller);
                                                                        }
                                                                    }
                                                                }

                                                                // Any other extension node, or one without a
                                                                // matching range, does not qualify the file.
                                                                return false;
                                                            }));
        }

        /// <summary>
        /// Gets the wim image file name.
        /// </summary>
        /// <param name="package">Processed package</param>
        /// <param name="serviceToolUseCase">Required type of service tool use case.</param>
        /// <param name="softwareVersion">Software version of the element.</param>
        /// <returns>Name of the first MMOS wim image corresponding to the Software Update usecase</returns>
        public static string GetWimImageFileName(Package package, string serviceToolUseCase, string softwareVersion)
        {
            // This applies the same file test as IsPackageSuitableForDevice, so keep the two in
            // step. The first match in package order wins, and First throws
            // InvalidOperationException when no file matches.
            return package.GetAllFilesFromPackage().First(f =>
                                                          f.Extensions.Any.Any(n => n.Name == "ft:FileType" && n.InnerText.Equals("MmosWimImage")) &&
                                                          f.Extensions.Any.Any(n =>
                                                              {
                                                                  if (n.Name == "typedes:MmosWimFile")
                                                                  {
                                                                      XmlNodeList compatibilities = n.SelectNodes("./UseCaseCompatibilities/Compatibility[@useCase='" + serviceToolUseCase + "']/Range");
                                                                      if (compatibilities != null && compatibilities.Count > 0)
                                                                      {
                                                                          XmlNode range = compatibilities[0];
                                                                          if (range.Attributes != null)
                                                                          {
                                                                              var fromMinus1Version = TrimVariantVersionDigits(range.Attributes["from"].Value);
                                                                              var toPlus1Version = TrimVariantVersionDigits(range.Attributes["to"].Value);
                                                                              var actualVersion = TrimVariantVersionDigits(softwareVersion);

                                                                              // Check if the given software version falls between from and to
                                                                              return SwVersionComparer.CompareVersions(fromMinus1Version, actualVersion) != SwVersionComparisonResult.LeftVersionBigger &&
                                                                                     !(SwVersionComparer.CompareVersions(toPlus1Version, actualVersion) == SwVersionComparisonResult.LeftVersionSmaller);
                                                                          }
                                                                      }
                                                                  }

                                                                  return false;
                                                              })).Name;
        }

        /// <summary>
        /// Copies a sequence of bytes to a hex string representation.
        /// </summary>
        /// <param name="bytes">Byte sequence to be converted to hex string.</param>
        /// <returns>Hex string representation of a byte sequence.</returns>
        private static string ToHexString(IEnumerable<byte> bytes)
        {
            // Each byte becomes two lowercase hex digits with no separators. An empty input gives
            // an empty string.
            var result = new StringBuilder();
            foreach (var b in bytes)
            {
                result.Append(b.ToString("x2"));
            }

            return result.ToString();
        }

        /// <summary>
        /// Trims the variant version digits.
        /// </summary>
        /// <param name="versionString">The version string.</param>
        /// <returns>Trimmed version string.</returns>
        private static string TrimVariantVersionDigits(string versionString)
        {
            return versionString.Substring(0, versionString.Count() - 3);
        }
    }

    /// <summary>
    /// Comparer class used to sort the version strings.
    /// </summary>
    internal class Comparer : IComparer<string>
    {
        /// <summary>
        /// Compare method to compare two strings.
        /// </summary>
        /// <param name="x">first string</param>
        /// <param name="y">second string</param>
        /// <returns>int value to indicate the digits</returns>
        public int Compare(string x, string y)
        {
            // Dot-separated parts are compared as integers, so "1.10" sorts after "1.9". A
            // non-numeric part makes int.Parse throw FormatException.
            string[] xParts = x.Split(new[] { "." }, StringSplitOptions.None);
            string[] yParts = y.Split(new[] { "." }, StringSplitOptions.None);

            var returnValue = 0;

            // Only the common prefix is compared, so "1.2" and "1.2.5" compare as equal.
            for (int i = 0; i < xParts.Length && i < yParts.Length; i++)
            {
                // The result is the difference of the first unequal parts, so "2.7" against "2.3"
                // gives 4. Only its sign matters to a sort.
                returnValue = int.Parse(xParts[i]) - int.Parse(yParts[i]);
                if (returnValue != 0)
                {
                    break;
                }
            }

            return returnValue;
        }
    }
}
