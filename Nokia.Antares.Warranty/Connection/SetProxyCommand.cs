/*
 * Replaces the shared ProxyProperties.WebProxy with one of three proxy forms chosen from the
 * constructor arguments: the system proxy or a WebProxy with no address when no address is given,
 * otherwise a proxy at the given address.
 */
using System.Net;
using Nokia.Antares.Command;

namespace Nokia.Antares.Warranty.Connection
{
    [WarrantyContract]
    public class SetProxyCommand : Command.Command
    {
        [Dependency]
        internal ProxyProperties ProxyProperties;
        private readonly string address;
        private readonly string userName;
        private readonly string password;
        private readonly bool defaultWebProxy;

        public SetProxyCommand()
        {
        }

        public SetProxyCommand(bool defaultWebProxy)
        {
            this.defaultWebProxy = defaultWebProxy;
        }

        public SetProxyCommand(string address)
        {
            this.address = address;
        }

        public SetProxyCommand(string address, string userName, string password)
        {
            this.address = address;
            this.userName = userName;
            this.password = password;
        }

        protected override void ExecuteCore()
        {
 	        // A null or empty address takes this branch whatever the user name and password are.
 	        // The parameterless constructor leaves defaultWebProxy false, so it yields a WebProxy
 	        // with no address.
 	        if (string.IsNullOrEmpty(address))
            {
                ProxyProperties.WebProxy = defaultWebProxy ? WebRequest.GetSystemWebProxy() : new WebProxy();
                return;
            }
            
            // Credentials are attached only when both values are non-empty; a user name alone
            // gives a proxy without credentials.
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                ProxyProperties.WebProxy = new WebProxy(address, false, new string[] {},
                    new NetworkCredential(userName, password));
            else
                ProxyProperties.WebProxy = new WebProxy(address);
        }
    }
}
