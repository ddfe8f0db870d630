/*
 * Holds the mutable connection settings shared by the supply chain commands. The constructor fills
 * a default server URI, an empty cookie container and an empty credential, so these are non-null
 * before SetSupplyChainServiceDataCommand runs.
 */
using System;
using System.Net;

namespace Nokia.Antares.Warranty.Connection
{
    public class SupplyChainProperties
    {
        public SupplyChainProperties()
        {
            SupplyChainServerUri = new Uri("https://supplychain.vendor.example/");
            CookieContainer = new CookieContainer();
            NetworkCredential = new NetworkCredential();
        }

        public Uri SupplyChainServerUri { get; set; }

        public CookieContainer CookieContainer { get; set; }
        public NetworkCredential NetworkCredential { get; set; }
    }
}
