namespace Nokia.Antares.FiRe.Connection
{
    using System;
    using System.Net;

    using Nokia.Antares.Command;
    using Nokia.FiRe.Authentication;
    using Nokia.FiRe.Repository;

    /// <summary>
    /// The SetAuthenticationData command sets credential to be used for all communication with the server.
    /// </summary>
    [FiReContract]
    public class SetAuthenticationDataCommand : Command
    {
        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// The user name to be used as credentials when making http requests to the server.
        /// </summary>
        private readonly string userName;

        /// <summary>
        /// The password to be used as credentials when making http requests to the server.
        /// </summary>
        private readonly string password;

        /// <summary>
        /// Authentication timeout in seconds. If value is equal or less than 0 cookies with data will be used for authentication.
        /// </summary>
        private readonly int timeout;

        /// <summary>
        /// The session ID required for authentication
        /// </summary>
        private readonly string jSessionId;

        /// <summary>
        /// The second cookie (named smSession) required for authentication.
        /// </summary>
        private readonly Cookie smSession;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetAuthenticationDataCommand"/> class.
        /// </summary>
        /// <param name="timeout">Authentication timeout seconds.</param>
        public SetAuthenticationDataCommand(int timeout)
        {
            // Only the timeout is set here, so user name, password, session ID and cookie all stay
            // null.
            this.timeout = timeout;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetAuthenticationDataCommand" /> class.
        /// </summary>
        /// <param name="userName">Authentication username.</param>
        /// <param name="password">Authentication password.</param>
        /// <param name="timeout">Authentication timeout seconds.</param>
        public SetAuthenticationDataCommand(string userName, string password, int timeout)
        {
            this.userName = userName;
            this.password = password;
            this.timeout = timeout;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetAuthenticationDataCommand" /> class.
        /// </summary>
        /// <param name="jSessionId">The session ID required for authentication.</param>
        /// <param name="smSession">The smSession cookie required for authentication.</param>
        public SetAuthenticationDataCommand(string jSessionId, Cookie smSession)
        {
            this.jSessionId = jSessionId;
            this.smSession = smSession;
        }

        /// <summary>
        /// Executes the command by setting the credentials information on all web requests made to the server.
        /// </summary>
        protected override void ExecuteCore()
        {
            ServerAccessProperties.UserName = this.userName;
            ServerAccessProperties.Password = this.password;
            if (ServerAccessProperties.ServerConfiguration == null)
            {
                // Credentials are written before this check, so they stay set even when it throws.
                // SetChannelCommand must have run first, because AuthenticationClient reads the
                // server configuration.
                throw new InvalidOperationException(string.Format("Server channel not set. Use {0} first...", typeof(SetChannelCommand)));
            }

            var authenticationClient = new AuthenticationClient(this.ServerAccessProperties, this.timeout);
            // A positive timeout logs in through the authentication client with the user name and
            // password. Zero or less uses the stored session ID and smSession cookie instead. The
            // cookie constructor leaves timeout at 0, so it always takes this second branch.
            this.ServerAccessProperties.AuthenticationData = this.timeout > 0 ?
                authenticationClient.GetAuthenticationData() :
                new AuthenticationData(this.jSessionId, this.smSession);
        }
    }
}
