namespace Nokia.Antares.FiRe.TestModePackageDownload
{
    using System.IO;
    using System.Threading;
    using Nokia.Antares.Command;
    using Nokia.Packages.TestModePackage;

    /// <summary>
    /// Finds the local version of the Mmos Wim file in the path where the candidate is stored.
    /// </summary>
    [FiReContract]
    public class FindLocalMmosFilePathCommand : Command<string>
    {
        /// <summary>
        /// The directory where the candidate is stored.
        /// </summary>
        private readonly string searchPath;

        /// <summary>
        /// The product type.
        /// </summary>
        private readonly string productType;

        /// <summary>
        /// The software version.
        /// </summary>
        private readonly string softwareVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="FindLocalMmosFilePathCommand"/> class.
        /// </summary>
        /// <param name="searchPath">The path where the candidate is searched.</param>
        /// <param name="productType">The physical device type (product type) of the device connected (MCU).</param>
        /// <param name="softwareVersion">The software version of the device connected (MCU).</param>
        public FindLocalMmosFilePathCommand(string searchPath, string productType, string softwareVersion)
        {
            this.searchPath = searchPath;
            this.productType = productType;
            this.softwareVersion = softwareVersion;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <returns> The Mmos Wim file local path. </returns>
        protected override string ExecuteCore()
        {
            // This uses the same package selection as DownloadTestModePackageCommand but with no
            // network access, so the search path must already hold the DPL and its files.
            string selectedDplFile = TestPackageUtilities.SelectCorrectDplPackage(this.productType, this.softwareVersion, this.searchPath);
            this.CancellationToken.ThrowIfCancellationRequested();

            var package = new DplPackage();
            package.LoadPackage(selectedDplFile);
            var deserializedDplPackage = package.DeserializePackage();
            // The wim path is returned only after the local files have been checked against the
            // package contents.
            TestPackageUtilities.ValidateChecksumOfDownloadedFiles(deserializedDplPackage, this.searchPath);

            this.CancellationToken.ThrowIfCancellationRequested();

            // The same "RF tuning" image name and version are used as in the download command, so
            // both return the same file for the same folder.
            return Path.Combine(this.searchPath, TestPackageUtilities.GetWimImageFileName(deserializedDplPackage, "RF tuning", this.softwareVersion));
        }
    }
}
