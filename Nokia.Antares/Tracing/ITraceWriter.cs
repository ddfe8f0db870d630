using System.Diagnostics;

namespace Nokia.Antares.Tracing
{
    /// <summary>
    /// Represents an trace writer interface to be used by textfilewriter.
    /// </summary>
    public interface ITraceWriter
    {
        /// <summary>
        /// Gets the log file path.
        /// </summary>
        /// <value>
        /// The log file path.
        /// </value>
        string LogFilePath { get; }

        /// <summary>
        /// Traces the data.
        /// </summary>
        /// <param name="eventCache">The event cache.</param>
        /// <param name="source">The source.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="id">The id.</param>
        /// <param name="data">The data.</param>
        void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data);

        /// <summary>
        /// Changes the log folder.
        /// </summary>
        /// <param name="newPath">The new path.</param>
        void ChangeLogFolder(string newPath);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();
    }
}
