using System.Diagnostics;
using System.Text;

namespace Nokia.Tests.Antares
{
    /// <summary>
    /// Trace listener that tests/App.config puts on the "AntaresTraceSource": every instance writes to one log.
    /// </summary>
    public sealed class TraceLog : TraceListener
    {
        /// <summary>
        /// Static, so every listener instance appends to this one log, which tests read through
        /// Text.
        /// </summary>
        private static readonly StringBuilder Log = new StringBuilder();

        public static string Text
        {
            // Locked because listeners may be written to from several threads while a test reads
            // the log.
            get { lock (Log) { return Log.ToString(); } }
        }

        public override void Write(string message)
        {
            lock (Log) { Log.Append(message); }
        }

        public override void WriteLine(string message)
        {
            lock (Log) { Log.AppendLine(message); }
        }
    }
}
