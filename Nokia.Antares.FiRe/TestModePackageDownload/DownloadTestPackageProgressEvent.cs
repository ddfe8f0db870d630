namespace Nokia.Antares.FiRe.TestModePackageDownload
{
    using System.Threading;

    /// <summary>
    ///     The DownloadTestPackageProgressEvent class provides an event for the UI to get test package download progress and display it to the user.
    /// </summary>
    public class DownloadTestPackageProgressEvent : ActionEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadTestPackageProgressEvent" /> class.
        /// </summary>
        /// <param name="percentage">Percentage of the test package download progress.</param>
        /// <param name="token">Token to cancel the operation</param>
        public DownloadTestPackageProgressEvent(int percentage, CancellationToken token)
            : base(token)
        {
            // The value is not clamped; the shown producers send 0 to 100, and 100 only after
            // validation.
            this.Percentage = percentage;
        }

        /// <summary>
        ///     Gets the percentage of the download operation which has been completed.
        /// </summary>
        public int Percentage { get; private set; }
    }
}
