/*
 * Checks a new password against the strength rules served by the supply chain service. It returns
 * WeakPassword with an explanatory message, or Ok with a null message.
 */
namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.FiRe.Connection.SupplyChain;
    using Nokia.Antares.Query;
    using Nokia.FiRe.Repository;

    [FiReContract]
    public class VerifyNcomPasswordQuery : Query<NcomStatus>
    {
        private readonly string appName;
        private readonly string baseUrl;
        private readonly string newPassword;

        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// Without a base URL the field stays null and SupplyChainApi uses its default address.
        /// </summary>
        public VerifyNcomPasswordQuery(string appName, string newPassword)
        {
            this.appName = appName;
            this.newPassword = newPassword;
        }

        public VerifyNcomPasswordQuery(string appName, string newPassword, string baseUrl)
        {
            this.appName = appName;
            this.newPassword = newPassword;
            this.baseUrl = baseUrl;
        }

        protected override NcomStatus ExecuteCore()
        {
            // A new SupplyChainApi is built on each run, so the rules are downloaded again every
            // time.
            SupplyChainApi supplyChainApi = new SupplyChainApi(this.baseUrl, this.appName, this.ServerAccessProperties.Proxy);
            if (!supplyChainApi.VerifyPassword(this.newPassword))
            {
                // WrongPasswordMessage holds the rules' description text, which is appended to the
                // fixed prefix.
                var message = "Weak password, it should contain: " + supplyChainApi.WrongPasswordMessage;
                Tracing.Tracer<VerifyNcomPasswordQuery>.WriteInformation(message);
                return new NcomStatus(NcomStatusCode.WeakPassword, message);
            }

            return new NcomStatus(NcomStatusCode.Ok, null);
        }
    }
}
