namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.Command;
    using Nokia.FiRe.Repository;

    /// <summary>
    /// The SetChannel command used to set the channel used when accessing PC suite repository. All PC suite commands use this information to connect to the server.
    /// </summary>
    [FiReContract]
    public class SetChannelCommand : Command
    {
        /// <summary>
        /// Injected from the ServerAccessProperties that FiReSupportModule registers, so other FiRe
        /// commands see the configuration written here.
        /// </summary>
        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// The channel reference name.
        /// </summary>
        private readonly string channelName;

        /// <summary>
        /// The authentication URL to authenticate against to get the JSessionId cookie - needed for subsequent servers requests
        /// </summary>
        private readonly string authenticationUrl;

        /// <summary>
        /// The repository URL.
        /// </summary>
        private readonly string repositoryUrl;

        /// <summary>
        /// Determines whether authentication is required to get cookie.
        /// </summary>
        private readonly bool authenticationRequired;

        /// <summary>
        /// The authentication method is passed unchanged into the ServerConfiguration.
        /// </summary>
        private readonly ChannelAuthenticationMethod authenticationMethod;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetChannelCommand"/> class
        /// </summary>
        /// <param name="channelName">The channel reference name</param>
        /// <param name="authenticationUrl">The authentication URL to authenticate against to get the JSessionId cookie - needed for subsequent servers requests.</param>
        /// <param name="repositoryUrl">The repository URL</param>
        /// <param name="authenticationRequired">True if authentication is needed.</param>
        /// <param name="authenticationMethod">The type of authentication method.</param>
        public SetChannelCommand(string channelName, string authenticationUrl, string repositoryUrl, bool authenticationRequired, ChannelAuthenticationMethod authenticationMethod)
        {
            this.channelName = channelName;
            this.authenticationUrl = authenticationUrl;
            this.repositoryUrl = repositoryUrl;
            this.authenticationRequired = authenticationRequired;
            this.authenticationMethod = authenticationMethod;
        }

        /// <summary>
        /// Executes the command by setting the channel in the server access properties which is used in all communication with the server.
        /// </summary>
        protected override void ExecuteCore()
        {
            // Each run replaces the whole configuration, so the last channel set wins.
            // SetAuthenticationDataCommand throws until this has run at least once.
            this.ServerAccessProperties.ServerConfiguration = new ServerConfiguration(this.channelName, this.authenticationUrl, this.repositoryUrl, this.authenticationRequired, this.authenticationMethod);
        }
    }
}
