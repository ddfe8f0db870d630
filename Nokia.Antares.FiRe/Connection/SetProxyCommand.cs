namespace Nokia.Antares.FiRe.Connection
{
    using System.Net;

    using Nokia.Antares.Command;
    using Nokia.FiRe.Repository;

    /// <summary>
    /// The SetProxy command used to set the web proxy used by PC Suite when accessing internal servers.
    /// </summary>
    [FiReContract]
    public class SetProxyCommand : Command
    {
        /// <summary>
        /// Server access properties
        /// </summary>
        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// Full proxy server address.
        /// </summary>
        private readonly string address;

        /// <summary>
        /// User name to be used for proxy authentication.
        /// </summary>
        private readonly string userName;

        /// <summary>
        /// Password to be used for proxy authentication.
        /// </summary>
        private readonly string password;

        /// <summary>
        /// A value indicating whether the default web proxy should be used.
        /// </summary>
        private readonly bool defaultWebProxy;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetProxyCommand" /> class.
        /// </summary>
        public SetProxyCommand()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetProxyCommand" /> class.
        /// </summary>
        /// <param name="defaultWebProxy">Whether to use default web proxy.</param>
        public SetProxyCommand(bool defaultWebProxy)
        {
            this.defaultWebProxy = defaultWebProxy;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetProxyCommand" /> class.
        /// </summary>
        /// <param name="address">Full proxy server address.</param>
        public SetProxyCommand(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetProxyCommand" /> class.
        /// </summary>
        /// <param name="address">Full proxy server address.</param>
        /// <param name="userName">User name for proxy authentication.</param>
        /// <param name="password">Password for proxy authentication.</param>
        public SetProxyCommand(string address, string userName, string password)
        {
            this.address = address;
            this.userName = userName;
            this.password = password;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        protected override void ExecuteCore()
        {
            // An address takes precedence over the default-proxy flag. With no address and the
            // flag false, as the parameterless constructor leaves it, the proxy is cleared to
            // null.
            if (string.IsNullOrEmpty(this.address))
            {
                if (this.defaultWebProxy)
                {
                    this.ServerAccessProperties.Proxy = WebRequest.GetSystemWebProxy();
                }
                else
                {
                    this.ServerAccessProperties.Proxy = null;
                }
            }
            else if (!string.IsNullOrEmpty(this.userName) && !string.IsNullOrEmpty(this.password))
            {
                // Local addresses are not bypassed, and the bypass list is empty, so every request
                // goes through this proxy.
                this.ServerAccessProperties.Proxy = new WebProxy(this.address, false, new string[] { }, new NetworkCredential(this.userName, this.password));
            }
            else
            {
                this.ServerAccessProperties.Proxy = new WebProxy(this.address);
            }
        }
    }
}
