/*
 * Holds the proxy object that supply chain requests are sent through.
 */
using System.Net;

namespace Nokia.Antares.Warranty.Connection
{
    public class ProxyProperties
    {
        public IWebProxy WebProxy { get; set; }
    }
}
