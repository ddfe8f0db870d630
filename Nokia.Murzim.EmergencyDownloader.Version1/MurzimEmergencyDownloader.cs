using System.Diagnostics.CodeAnalysis;

namespace Nokia.Murzim.EmergencyDownloader.Version1
{
    /// <summary>
    /// Specifies the type of the diagnostic message.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags", Justification = "Design defined in tests.")]
    public enum DiagnosticMessageType
    {
        /// <summary>
        /// Receive information messages.
        /// </summary>
        Information,

        /// <summary>
        /// Receive error messages.
        /// </summary>
        Error
    }

    /// <summary>
    /// Defines interface for executing emergency download procedures
    /// </summary>
    public interface IMurzimEmergencyDownloaderVersion1 : IInitializable, IReleasable
    {
        /// <summary>
        /// Occurs when [diagnostic message received].
        /// </summary>
        event System.EventHandler<DiagnosticMessageEventArgs> DiagnosticMessageReceived;

        /// <summary>
        /// Method to call for executing emergency download procedure.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        void ExecuteEmergencyDownload(string mbnFilePath, string hexFilePath, string ffuFilePath);

        /// <summary>
        /// Method to call for executing emergency download 1 (battery missing) procedure.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        void ExecuteEmergencyDownload1(string mbnFilePath, string hexFilePath, string ffuFilePath);

        /// <summary>
        /// Method to call for executing emergency download 2 (battery missing / Connect button still pressed)
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        void ExecuteEmergencyDownload2(string mbnFilePath, string hexFilePath, string ffuFilePath);
    }
}
