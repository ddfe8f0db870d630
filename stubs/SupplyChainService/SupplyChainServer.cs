// Stand-in for Nokia's supply-chain warranty service (/api/tiachallenge/new/, /api/warrantycheck/full/ and /nfta/)
// and the public warranty web page (/wal/warranty/index), servers that are not here. An HttpListener on this machine
// that answers from the accounts and devices of a data file (SupplyChainData.xml). The warranty page's address is fixed
// in the code: point http_proxy at this server and it answers the proxied request too.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace SupplyChainService
{
    /// <summary>
    /// The supply-chain stand-in server.
    /// </summary>
    public sealed class SupplyChainServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly XElement data;

        /// <summary>
        /// Initializes a new instance of the <see cref="SupplyChainServer"/> class and starts serving.
        /// </summary>
        /// <param name="port">The port on this machine.</param>
        /// <param name="dataFile">The data file of accounts and devices.</param>
        public SupplyChainServer(int port, string dataFile)
        {
            this.data = XElement.Load(dataFile);

            // Any host name: the proxied warranty page request names the vendor's host.
            this.listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            this.listener.Start();
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops serving.
        /// </summary>
        public void Dispose()
        {
            this.listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                using (var response = context.Response)
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }

                    var reply = this.Answer(context.Request, body, response);
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private string Answer(HttpListenerRequest request, string body, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (path == "/wal/warranty/index" && request.HttpMethod == "POST")
            {
                response.ContentType = "text/html";
                var device = this.FindDevice(HttpUtility.ParseQueryString(body)["serialNumber"]);
                return device == null
                    ? "<html><body>We could not find this serial number.</body></html>"
                    : string.Format("<html><script>var warrantyStatus = \"{0}\";</script></html>", (string)device.Element("warrantyInfo").Element("estimatedStatus"));
            }

            response.ContentType = "application/xml";
            if (!path.StartsWith("/api/", StringComparison.Ordinal))
            {
                return Fail(response, HttpStatusCode.NotFound, "No such resource.");
            }

            if (!this.IsAuthorized(request.Headers["Authorization"]))
            {
                response.AddHeader("WWW-Authenticate", "Basic realm=\"SupplyChain\"");
                return Fail(response, HttpStatusCode.Unauthorized, "Authentication required.");
            }

            if (path == "/api/tiachallenge/new/" && request.HttpMethod == "GET")
            {
                var challenge = new byte[16];
                using (var random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(challenge);
                }

                return new XElement("TiaChallenge", new XElement("challenge", Convert.ToBase64String(challenge))).ToString();
            }

            if ((path == "/api/warrantycheck/full/" || path == "/api/warrantycheck/nfta/") && request.HttpMethod == "POST")
            {
                string serialNumber;
                try
                {
                    serialNumber = (string)XElement.Parse(body).Element("serialNumber");
                }
                catch (System.Xml.XmlException)
                {
                    return Fail(response, HttpStatusCode.BadRequest, "The TIA request is not XML.");
                }

                var device = this.FindDevice(serialNumber);
                if (device == null)
                {
                    return Fail(response, HttpStatusCode.NotFound, string.Format("Device '{0}' is not known.", serialNumber));
                }

                var warranty = new XElement(device);
                warranty.Element("softwareVersion").AddAfterSelf(new XElement("tiaId", Guid.NewGuid().ToString("N")));
                return warranty.ToString();
            }

            return Fail(response, HttpStatusCode.NotFound, "No such resource.");
        }

        private static string Fail(HttpListenerResponse response, HttpStatusCode status, string message)
        {
            response.StatusCode = (int)status;
            return new XElement("error", new XElement("message", message)).ToString();
        }

        private bool IsAuthorized(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.Ordinal))
            {
                return false;
            }

            var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
            return this.data.Elements("account").Any(a => (string)a.Attribute("userName") == credentials[0] && credentials.Length == 2 && (string)a.Attribute("password") == credentials[1]);
        }

        private XElement FindDevice(string serialNumber)
        {
            return this.data.Elements("DeviceWarranty").FirstOrDefault(d => (string)d.Element("serialNumber") == serialNumber);
        }
    }
}
