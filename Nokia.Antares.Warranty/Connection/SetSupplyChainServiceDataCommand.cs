/*
 * Points the shared SupplyChainProperties at a new server and login, and swaps in an empty cookie
 * container so cookies from the earlier server are not sent on.
 */
using System;
using System.Net;
using Nokia.Antares.Command;

namespace Nokia.Antares.Warranty.Connection
{
    [WarrantyContract]
    public class SetSupplyChainServiceDataCommand : Command.Command
    {
        [Dependency]
        internal SupplyChainProperties SupplyChainProperties;
        private readonly string url;
        private readonly string userName;
        private readonly string password;

        public SetSupplyChainServiceDataCommand(string url, string userName, string password)
        {
            this.url = url;
            this.userName = userName;
            this.password = password;
        }

        protected override void ExecuteCore()
        {
            // This runs before the Uri parse, so a null, malformed or relative url throws after
            // the cookies are cleared but leaves the URI and credential unchanged.
            SupplyChainProperties.CookieContainer = new CookieContainer();
            SupplyChainProperties.SupplyChainServerUri = new Uri(url);
            SupplyChainProperties.NetworkCredential = new NetworkCredential(userName, password);
        }
    }
}
