// Stand-in for Nokia's supply-chain warranty service (/api/tiachallenge/new/, /api/warrantycheck/full/ and /nfta/),
// the NCOM supply-chain account service (/api/account/: status/{app}, passwordrules, setpassword, resetpassword),
// the FiRe sign-in service (/fire/login) and the public warranty web page (/wal/warranty/index), servers that are not
// here. An HttpListener on this machine that answers from the accounts, password rules and devices of a data file
// (SupplyChainData.xml); password changes and resets last while it runs. The warranty page's address is fixed
// in the code: point http_proxy at this server and it answers the proxied request too.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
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
        private const string AccountPath = "/api/account/";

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
                    // One request a connection: Mono's client may otherwise reuse a connection the listener has let go.
                    response.KeepAlive = false;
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
            if (path.StartsWith(AccountPath, StringComparison.Ordinal))
            {
                return this.AnswerAccount(request, path.Substring(AccountPath.Length), body, response);
            }

            if (path == "/fire/login")
            {
                var account = this.FindAccount(request.Headers["Authorization"]);
                if (account == null)
                {
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"FiRe\"");
                    return Fail(response, HttpStatusCode.Unauthorized, "Wrong user name or password.");
                }

                // One header: Mono's listener writes only the last of several Set-Cookie headers.
                response.AddHeader("Set-Cookie", string.Format("JSESSIONID={0}; Path=/, SMSESSION={1}; Path=/", Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N")));
                return new XElement("session", new XElement("userName", (string)account.Attribute("userName"))).ToString();
            }

            if (!path.StartsWith("/api/", StringComparison.Ordinal))
            {
                return Fail(response, HttpStatusCode.NotFound, "No such resource.");
            }

            if (this.FindAccount(request.Headers["Authorization"]) == null)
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

        private static string Status(int code, string message)
        {
            return new XElement("status", new XElement("statusCode", code), new XElement("statusMessage", message)).ToString();
        }

        private XElement FindAccount(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.Ordinal))
            {
                return null;
            }

            var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2);
            return this.data.Elements("account").FirstOrDefault(a => (string)a.Attribute("userName") == credentials[0] && credentials.Length == 2 && (string)a.Attribute("password") == credentials[1]);
        }

        /// <summary>
        /// Answers the NCOM account service: status codes 10 Ok, 30 wrong user or password, 40 application not allowed,
        /// 80 weak password, 120 password used before, or the status that the data file gives the account.
        /// </summary>
        private string AnswerAccount(HttpListenerRequest request, string resource, string body, HttpListenerResponse response)
        {
            var rules = this.data.Element("passwordRules");
            if (resource == "passwordrules" && request.HttpMethod == "GET")
            {
                return rules.ToString();
            }

            if (resource.StartsWith("status/", StringComparison.Ordinal) && request.HttpMethod == "GET")
            {
                var account = this.FindAccount(request.Headers["Authorization"]);
                if (account == null)
                {
                    response.StatusCode = (int)HttpStatusCode.Unauthorized;
                    return Status(30, "Wrong user name or password.");
                }

                var applications = (string)account.Attribute("applications");
                if (applications != null && !applications.Split(',').Contains(Uri.UnescapeDataString(resource.Substring(7))))
                {
                    return Status(40, "The account may not use this application.");
                }

                return Status((int?)account.Attribute("status") ?? 10, (string)account.Attribute("statusMessage") ?? "OK");
            }

            XElement change;
            try
            {
                change = XElement.Parse(body);
            }
            catch (System.Xml.XmlException)
            {
                return Fail(response, HttpStatusCode.BadRequest, "The request is not XML.");
            }

            var user = this.data.Elements("account").FirstOrDefault(a => (string)a.Attribute("userName") == (string)change.Element("userName"));
            if (resource == "setpassword" && request.HttpMethod == "POST")
            {
                var newPassword = (string)change.Element("newPassword") ?? string.Empty;
                if (user == null || (string)user.Attribute("password") != (string)change.Element("oldPassword"))
                {
                    response.StatusCode = (int)HttpStatusCode.Unauthorized;
                    return Status(30, "Wrong user name or password.");
                }

                if (newPassword == (string)user.Attribute("password"))
                {
                    return Status(120, "The password was used before.");
                }

                if (!Regex.IsMatch(newPassword, (string)rules.Element("regex")))
                {
                    return Status(80, "Weak password, it should contain: " + (string)rules.Element("description"));
                }

                user.SetAttributeValue("password", newPassword);
                user.SetAttributeValue("status", null);
                user.SetAttributeValue("statusMessage", null);
                return Status(10, "Password changed.");
            }

            if (resource == "resetpassword" && request.HttpMethod == "POST")
            {
                if (user == null)
                {
                    response.StatusCode = (int)HttpStatusCode.NotFound;
                    return Status(30, "Unknown user name.");
                }

                user.SetAttributeValue("password", Guid.NewGuid().ToString("N"));
                user.SetAttributeValue("status", 90);
                user.SetAttributeValue("statusMessage", "First login: change the password that was sent to you.");
                return Status(10, "A new password was sent to the account's e-mail address.");
            }

            return Fail(response, HttpStatusCode.NotFound, "No such resource.");
        }

        private XElement FindDevice(string serialNumber)
        {
            return this.data.Elements("DeviceWarranty").FirstOrDefault(d => (string)d.Element("serialNumber") == serialNumber);
        }
    }
}
