using System.Diagnostics;
namespace Nokia.Antares.Tracing
{
    /// <summary>
    /// Provides a thread-safe tracing capability.
    /// </summary>
    public interface IThreadSafeTracer
    {
        /// <summary>
        /// Trace data and push to tracelistener.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="data">The data.</param>
        void TraceData(TraceEventType eventType, params object[] data);

        /// <summary>
        /// Disables the tracing.
        /// </summary>
        void DisableTracing();

        /// <summary>
        /// Enables the tracing.
        /// </summary>
        void EnableTracing();

        /// <summary>
        /// Adds the trace listener.
        /// </summary>
        /// <param name="traceListener">The trace listener.</param>
        void AddTraceListener(TraceListener traceListener);

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();
    }
}
