namespace Nokia.Marvin.Utilities.EventTracer
{
    /// <summary>
    /// The named pipe address of the Event Trace Service.
    /// </summary>
    public sealed class NamedPipeTraceService
    {
        /// <summary>
        /// Gets the base address of the service's endpoints.
        /// </summary>
        public static string BaseURI
        {
            // net.pipe endpoints are reachable only from the same machine, hence localhost.
            get { return "net.pipe://localhost/"; }
        }
    }
}
