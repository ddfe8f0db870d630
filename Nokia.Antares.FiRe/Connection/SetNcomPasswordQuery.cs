/*
 * Sends an NCOM user's password change to the supply chain service and returns the resulting code
 * and message as an NcomStatus. It does no strength check itself; ChangeNcomPasswordActivity runs
 * VerifyNcomPasswordQuery before it.
 */
namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.FiRe.Connection.SupplyChain;
    using Nokia.Antares.Query;
    using Nokia.FiRe.Repository;

    [FiReContract]
    public class SetNcomPasswordQuery : Query<NcomStatus>
    {
        private readonly string appName;
        private readonly string baseUrl;
        private readonly string userName;
        private readonly string oldPassword;
        private readonly string newPassword;

        [Dependency]
        internal ServerAccessProperties ServerAccessProperties;

        /// <summary>
        /// Without a base URL the field stays null and SupplyChainApi uses its default address.
        /// </summary>
        public SetNcomPasswordQuery(string appName, string userName, string oldPassword, string newPassword)
        {
            this.appName = appName;
            this.userName = userName;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
        }

        public SetNcomPasswordQuery(string appName, string userName, string oldPassword, string newPassword, string baseUrl)
        {
            this.appName = appName;
            this.userName = userName;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
            this.baseUrl = baseUrl;
        }

        protected override NcomStatus ExecuteCore()
        {
            SupplyChainApi supplyChainApi = new SupplyChainApi(this.baseUrl, this.appName, this.ServerAccessProperties.Proxy);
            string message;
            // The user name and both passwords go into an XML body. If an HTTP error response
            // holds a status document, its code is still returned.
            var statusCode = supplyChainApi.SetPassword(this.userName, this.oldPassword, this.newPassword, out message);
            var status = new NcomStatus(statusCode, message);
            return status;
        }
    }
}
