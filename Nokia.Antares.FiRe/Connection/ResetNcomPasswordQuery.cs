/*
 * Asks the supply chain service to reset the given user's password and returns the service's code
 * and message as an NcomStatus.
 */
namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.FiRe.Connection.SupplyChain;
    using Nokia.Antares.Query;
    using Nokia.FiRe.Repository;

    [FiReContract]
    public class ResetNcomPasswordQuery : Query<NcomStatus>
    {
        private readonly string baseUrl;
        private readonly string appName;
        private readonly string userName;

        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// Without a base URL the field stays null and SupplyChainApi uses its default address.
        /// </summary>
        public ResetNcomPasswordQuery(string appName, string userName)
        {
            this.appName = appName;
            this.userName = userName;
        }

        public ResetNcomPasswordQuery(string appName, string userName, string baseUrl)
        {
            this.appName = appName;
            this.userName = userName;
            this.baseUrl = baseUrl;
        }

        protected override NcomStatus ExecuteCore()
        {
            SupplyChainApi supplyChainApi = new SupplyChainApi(this.baseUrl, this.appName, this.ServerAccessProperties.Proxy);
            string message;
            // The request body carries only the user name, escaped for XML; no password is sent.
            var statusCode = supplyChainApi.ResetPassword(this.userName, out message);
            var status = new NcomStatus(statusCode, message);
            return status;
        }
    }
}
