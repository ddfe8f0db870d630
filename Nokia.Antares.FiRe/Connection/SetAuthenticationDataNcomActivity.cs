/*
 * Checks NCOM credentials and stores them only when the server accepts them. ExecuteCore runs
 * CheckNcomAccountQuery through the injected ActionContext. On an Ok code it runs
 * SetAuthenticationDataCommand with the user name, password and timeout.
 */
namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.Activity;

    [FiReContract]
    public class SetAuthenticationDataNcomActivity : Activity<NcomStatus>
    {
        private readonly string userName;
        private readonly string password;
        private readonly int timeout;
        private readonly string appName;
        private readonly string baseUrl;

        [Dependency]
        internal IActionContext ActionContext;

        public SetAuthenticationDataNcomActivity(string appName, string userName, string password, int timeout)
        {
            this.appName = appName;
            this.userName = userName;
            this.password = password;
            this.timeout = timeout;
            // Empty marks that no URL was given; ExecuteCore then uses the query constructor
            // without a URL.
            this.baseUrl = string.Empty;
        }

        public SetAuthenticationDataNcomActivity(string appName, string userName, string password, int timeout, string baseUrl)
        {
            this.appName = appName;
            this.userName = userName;
            this.password = password;
            this.timeout = timeout;
            this.baseUrl = baseUrl;
        }

        protected override NcomStatus ExecuteCore()
        {
            var checkNcomAccountQuery = this.baseUrl.Equals(string.Empty)
                ? new CheckNcomAccountQuery(appName, userName, password)
                : new CheckNcomAccountQuery(appName, userName, password, baseUrl);

            this.ActionContext.Execute(checkNcomAccountQuery, this.CancellationToken);

            if (NcomStatusCode.Ok == checkNcomAccountQuery.Result.Code)
            {
                this.ActionContext.Execute(new SetAuthenticationDataCommand(this.userName, this.password, this.timeout), this.CancellationToken);
            }

            // The account check's status is returned whether or not the credentials were stored,
            // so callers also get the server's code and message on failure.
            return checkNcomAccountQuery.Result;
        }
    }
}
