/*
 * Calls the supply chain account service over HTTP with WebClient to send a credential heartbeat,
 * fetch the password strength rules, change a password and reset one. Each call appends an
 * endpoint name to the base URL and sends its request through the given proxy. CheckResult reads
 * each XML reply into a numeric statusCode and a statusMessage, using regular expressions instead
 * of an XML parser. On HTTP errors, CheckResultWithException reads the error body and parses it
 * the same way. The strength rules are cached in the instance after the first successful download.
 */
namespace Nokia.Antares.FiRe.Connection.SupplyChain
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;

    internal class SupplyChainApi : ISupplyChainApi
    {
        /// <summary>
        /// Used when the given base URL is null, empty or whitespace.
        /// </summary>
        private const string DefaultBaseUrl = "https://supplychain.example/api/account";

        private readonly string baseUrl;
        private readonly string applicationName;
        private readonly IWebProxy proxy;
        /// <summary>
        /// Stays null until the rules download succeeds, so a failed download is retried on the
        /// next call.
        /// </summary>
        private string passwordRegex;

        public SupplyChainApi(string baseUrl, string appName, IWebProxy proxy)
        {
            this.baseUrl = string.IsNullOrWhiteSpace(baseUrl) ? DefaultBaseUrl : baseUrl;
            this.proxy = proxy;
            this.applicationName = appName;
            if (!this.baseUrl.EndsWith("/"))
            {
                this.baseUrl += '/';
            }
        }

        /// <summary>
        /// Set from the rules' description tag together with the regex; null before that.
        /// </summary>
        public string WrongPasswordMessage { get; private set; }

        public NcomStatusCode SendHeartBeat(string userName, string password, out string supplyChainStatusMessage)
        {
            Tracing.Tracer<SupplyChainApi>.WriteInformation("HeartBeat");
            WebClient webClient = new WebClient { Proxy = proxy };
            // Basic authentication: "user:pass" is encoded as ASCII and then Base64, so characters
            // outside ASCII become '?' first.
            webClient.Headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(userName + ":" + password));

            var url = this.baseUrl + "status/" + applicationName;
            Tracing.Tracer<SupplyChainApi>.WriteInformation("Calling '{0}'", url);

            try
            {
                // DownloadString throws WebException for HTTP error statuses, and the catch below
                // passes it on so the error body can still be parsed.
                var xml = webClient.DownloadString(url);
                Tracing.Tracer<SupplyChainApi>.WriteInformation("XML response: '{0}'", xml);
                return this.CheckResult(xml, out supplyChainStatusMessage);
            }
            catch (WebException ex)
            {
                return CheckResultWithException(ex, out supplyChainStatusMessage);
            }
        }

        public bool VerifyPassword(string password)
        {
            if (this.passwordRegex == null)
            {
                Tracing.Tracer<SupplyChainApi>.WriteInformation("Download password strength regular expression");
                WebClient webClient = new WebClient { Proxy = proxy };
                var url = this.baseUrl + "passwordrules";
                Tracing.Tracer<SupplyChainApi>.WriteInformation("Calling '{0}'", url);

                string xml;
                try
                {
                    xml = webClient.DownloadString(url);
                    Tracing.Tracer<SupplyChainApi>.WriteInformation("XML response: '{0}'", xml);
                }
                catch (WebException exc)
                {
                    Tracing.Tracer<SupplyChainApi>.WriteInformation("Caught exception | Message of exception: '{0}'", exc.Message);
                    // When the rules cannot be fetched, the password is accepted and nothing is
                    // cached.
                    return true;
                }

                // A missing regex tag gives an empty pattern, and Regex.IsMatch accepts any
                // password against it.
                this.passwordRegex = GetXmlTagValue(xml, "regex");
                this.WrongPasswordMessage = GetXmlTagValue(xml, "description");
            }

            Tracing.Tracer<SupplyChainApi>.WriteInformation("Veryfying password");
            return Regex.IsMatch(password, this.passwordRegex);
        }

        public NcomStatusCode SetPassword(string userName, string oldPassword, string newPassword, out string supplyChainStatusMessage)
        {
            Tracing.Tracer<SupplyChainApi>.WriteInformation("SetPassword");
            WebClient webClient = new WebClient { Proxy = proxy };
            webClient.Headers.Add("Content-Type", "application/xml");

            var url = this.baseUrl + "setpassword";
            // Values are escaped before they go into the template, so a password containing '<' or
            // '&' keeps the body well formed.
            var xmlRequest = string.Format("<passwordChange><userName>{0}</userName><oldPassword>{1}</oldPassword><newPassword>{2}</newPassword></passwordChange>", XmlEscape(userName), XmlEscape(oldPassword), XmlEscape(newPassword));
            Tracing.Tracer<SupplyChainApi>.WriteInformation("Calling '{0}'", url);

            try
            {
                var xml = webClient.UploadString(url, xmlRequest);
                Tracing.Tracer<SupplyChainApi>.WriteInformation("XML response: '{0}'", xml);
                return this.CheckResult(xml, out supplyChainStatusMessage);
            }
            catch (WebException ex)
            {
                return CheckResultWithException(ex, out supplyChainStatusMessage);
            }
        }

        public NcomStatusCode ResetPassword(string userName, out string supplyChainStatusMessage)
        {
            Tracing.Tracer<SupplyChainApi>.WriteInformation("ResetPassword");
            WebClient webClient = new WebClient { Proxy = proxy };
            webClient.Headers.Add("Content-Type", "application/xml");

            var url = this.baseUrl + "resetpassword";
            var xmlRequest = string.Format("<passwordReset><userName>{0}</userName></passwordReset>", XmlEscape(userName));
            Tracing.Tracer<SupplyChainApi>.WriteInformation("Calling '{0}'", url);
            try
            {
                var xml = webClient.UploadString(url, xmlRequest);
                Tracing.Tracer<SupplyChainApi>.WriteInformation("XML response: '{0}'", xml);
                return this.CheckResult(xml, out supplyChainStatusMessage);
            }
            catch (WebException wex)
            {
                return CheckResultWithException(wex, out supplyChainStatusMessage);
            }
        }

        /// <summary>
        /// An HTTP error response may still carry a status document, which is parsed like a normal
        /// reply. With no response or stream, as after a connection failure, the code is Unknown
        /// and the message is the exception's.
        /// </summary>
        private NcomStatusCode CheckResultWithException(WebException ex, out string supplyChainStatusMessage)
        {
            Stream receivedStream = null;
            if (ex.Response != null)
            {
                receivedStream = ex.Response.GetResponseStream();
            }

            string xml;
            if (receivedStream != null)
            {
                StreamReader streamReader = new StreamReader(receivedStream);
                xml = streamReader.ReadToEnd();
                Tracing.Tracer<SupplyChainApi>.WriteInformation("Caught exception: XML response of exception: '{0}'", xml);
                return this.CheckResult(xml, out supplyChainStatusMessage);
            }

            supplyChainStatusMessage = ex.Message;
            Tracing.Tracer<SupplyChainApi>.WriteInformation("Caught exception | Response is null: XML response of exception: '{0}'", supplyChainStatusMessage);
            return NcomStatusCode.Unknown;

        }

        private NcomStatusCode CheckResult(string xml, out string supplyChainStatusMessage)
        {
            // A missing tag gives an empty string, which fails the parse below.
            var statusCodeValue = this.GetXmlTagValue(xml, "statusCode").Trim();
            NcomStatusCode statusCode;
            int num;
            if (!int.TryParse(statusCodeValue, out num))
            {
                // ProtocolViolationException is not a WebException, so the callers' catch blocks
                // let it escape the public methods.
                throw new ProtocolViolationException("Invalid XML response:\n" + xml);
            }

            // The integer is cast without a range check, so any number the server sends becomes an
            // NcomStatusCode value.
            statusCode = (NcomStatusCode)num;
            supplyChainStatusMessage = this.GetXmlTagValue(xml, "statusMessage");
            return statusCode;
        }

        private string GetXmlTagValue(string xml, string tagName)
        {
            // The lazy pattern takes the first occurrence of the tag. It needs at least one
            // character between the tags, does not span line breaks and does not match a tag with
            // attributes. An absent tag yields an empty value.
            Match match = Regex.Match(xml, string.Format("<{0}>(.+?)</{0}>", tagName));
            if (2 == match.Groups.Count)
            {
                // Entities are decoded, so "a&amp;b" comes back as "a&b".
                var value = WebUtility.HtmlDecode(match.Groups[1].Value);
                Tracing.Tracer<SupplyChainApi>.WriteInformation("Tag value found: '{0}'='{1}'", tagName, value);
                return value;
            }

            Tracing.Tracer<SupplyChainApi>.WriteInformation("Tag value not found: '{0}'", tagName);
            return string.Empty;
        }
        
        /// <summary>
        /// '&amp;' is replaced first so the entities added afterwards are not escaped twice: "&lt;"
        /// becomes "&amp;lt;", not "&amp;amp;lt;". Null and empty input are returned unchanged.
        /// </summary>
        private string XmlEscape(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return text
                .Replace("&", "&amp;")
                .Replace("\"", "&quot;")
                .Replace("'", "&apos;")
                .Replace("<", "&lt;")
                .Replace(">", "&gt;");
        }
    }
}
