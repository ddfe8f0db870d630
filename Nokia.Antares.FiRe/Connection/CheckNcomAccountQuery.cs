/*
 * Checks NCOM account credentials by sending a heartbeat to the supply chain service and wraps the
 * returned code and message in an NcomStatus.
 */
namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.FiRe.Connection.SupplyChain;
    using Nokia.Antares.Query;
    using Nokia.FiRe.Repository;

    [FiReContract]
    public class CheckNcomAccountQuery : Query<NcomStatus>
    {
        private readonly string baseUrl;
        private readonly string appName;
        private readonly string userName;
        private readonly string password;

        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// Leaves baseUrl null, which SupplyChainApi replaces with its default address.
        /// </summary>
        public CheckNcomAccountQuery(string appName, string userName, string password)
        {
            this.appName = appName;
            this.userName = userName;
            this.password = password;
        }

        public CheckNcomAccountQuery(string appName, string userName, string password, string baseUrl)
        {
            this.appName = appName;
            this.userName = userName;
            this.password = password;
            this.baseUrl = baseUrl;
        }

        protected override NcomStatus ExecuteCore()
        {
            SupplyChainApi supplyChainApi = new SupplyChainApi(this.baseUrl, this.appName, this.ServerAccessProperties.Proxy);
            string message;
            // A network failure without a response body comes back as Unknown with the exception
            // message. A reply without a numeric status code throws ProtocolViolationException out
            // of this method.
            NcomStatusCode statusCode = supplyChainApi.SendHeartBeat(this.userName, this.password, out message);
            NcomStatus result = new NcomStatus(statusCode, message);

            return result;
        }
    }
}
