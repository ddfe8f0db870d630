using System.Diagnostics;
using System.Globalization;

namespace Nokia.Antares.Tracing
{
    /// <summary>
    /// Static tracing for the Antares classes, on the "AntaresTraceSource" trace source that the application configures.
    /// </summary>
    /// <typeparam name="T">The tracing class; its name prefixes every message.</typeparam>
    public static class Tracer<T>
    {
        /// <summary>
        /// The trace source shared by all tracing classes.
        /// </summary>
        private static readonly TraceSource Source = new TraceSource("AntaresTraceSource");

        /// <summary>
        /// Writes an information message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void WriteInformation(string message)
        {
            // The message is prefixed with the class name, e.g. "SleepCommand: started".
            Source.TraceEvent(TraceEventType.Information, 0, "{0}: {1}", typeof(T).Name, message);
            // Flushing after every message makes it reach the listeners at once, even if the
            // process ends abruptly.
            Source.Flush();
        }

        /// <summary>
        /// Writes a formatted information message.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The format arguments.</param>
        public static void WriteInformation(string format, params object[] args)
        {
            // Invariant culture keeps numbers the same on every machine, e.g. 1.5 never turns into
            // "1,5". Fewer args than placeholders throws FormatException.
            WriteInformation(string.Format(CultureInfo.InvariantCulture, format, args));
        }
    }
}
