/*
 * Fetches a new challenge with a GET that uses the shared proxy, cookies and credentials, and
 * returns the text of the challenge element in the XML reply.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using System.Xml.XPath;
using Nokia.Antares.Command;
using Nokia.Antares.Warranty.Connection;

namespace Nokia.Antares.Warranty.WarrantyCheck
{
    /// <summary>
    /// Command that generates TIA challenge from Supply Chain service.
    /// </summary>
    [WarrantyContract]
    public sealed class GenerateTiaChallengeCommand : Command<string>
    {
        [Dependency]
        internal ProxyProperties ProxyProperties;

        [Dependency]
        internal SupplyChainProperties SupplyChainProperties;

        protected override string ExecuteCore()
        {
            try
            {
                // The leading slash makes the path absolute, so it replaces any path in the base
                // URI: a base of host/x/ becomes host/api/tiachallenge/new/.
                var request = (HttpWebRequest)WebRequest.Create(new Uri(SupplyChainProperties.SupplyChainServerUri, "/api/tiachallenge/new/"));
                // The shared container keeps the cookies the server sets, so later requests built
                // from the same SupplyChainProperties send them back.
                request.CookieContainer = SupplyChainProperties.CookieContainer;
                request.Proxy = ProxyProperties.WebProxy;
                request.Credentials = SupplyChainProperties.NetworkCredential;
                request.Method = "GET";
                request.UserAgent = "Antares";
                request.ContentType = "application/xml";
                request.Headers.Add("Cookie", "SMCHALLENGE=YES");
                request.Accept = "application/xml";

                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                    return XDocument.Load(stream).XPathSelectElement("/TiaChallenge/challenge").Value;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Generate TIA challange failed.", e);
            }
        }
    }
}
