/*
 * Posts a prepared request XML to the supply chain server and returns the response body as a raw
 * string, without parsing it. It shares the proxy, cookie container and credentials with
 * GenerateTiaChallengeCommand, so cookies set while getting the challenge go out with this
 * request. Every failure, including HTTP error statuses raised as WebException, is rethrown as
 * InvalidOperationException with the original as the inner exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Nokia.Antares.Command;
using Nokia.Antares.Warranty.Connection;

namespace Nokia.Antares.Warranty.WarrantyCheck
{
    /// <summary>
    /// Command that sends warranty check request to Supply Chain service server.
    /// </summary>
    [WarrantyContract]
    public sealed class WarrantyCheckRequestCommand : Command<string>
    {
        /// <summary>
        /// When true, selects the nfta endpoint; when false, the default, selects the full
        /// endpoint.
        /// </summary>
        private readonly bool useNcom;

        [Dependency]
        internal ProxyProperties ProxyProperties;

        [Dependency]
        internal SupplyChainProperties SupplyChainProperties;
        private readonly string tiaRequest;

        public WarrantyCheckRequestCommand(string tiaRequest, bool useNcom = false)
        {
            this.tiaRequest = tiaRequest;
            this.useNcom = useNcom;
        }

        protected override string ExecuteCore()
        {
            try
            {
                string path = useNcom ? "/api/warrantycheck/nfta/" : "/api/warrantycheck/full/";

                var request = (HttpWebRequest)WebRequest.Create(new Uri(SupplyChainProperties.SupplyChainServerUri, path));
                request.CookieContainer = SupplyChainProperties.CookieContainer;
                request.Proxy = ProxyProperties.WebProxy;
                request.Credentials = SupplyChainProperties.NetworkCredential;

                // ContentLength below is the UTF-8 byte count, not the character count: an é adds
                // two bytes for one character. A null tiaRequest throws here, and the catch wraps
                // it.
                byte[] data = Encoding.UTF8.GetBytes(tiaRequest);

                request.Method = "POST";
                request.UserAgent = "Antares";
                request.ContentType = "application/xml";
                request.Headers.Add("Cookie", "SMCHALLENGE=YES");
                request.Accept = "application/xml";
                request.ContentLength = data.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                    return reader.ReadToEnd();
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Warranty check failed.", e);
            }
        }
    }
}
