/*
 * Changes an NCOM account password in two steps. VerifyNcomPasswordQuery first checks the new
 * password against the server's strength rules. SetNcomPasswordQuery then runs only when that
 * check returns Ok. Both run through the injected ActionContext with this activity's cancellation
 * token, and the status of the step that ends the flow is returned.
 */
namespace Nokia.Antares.FiRe.Connection
{
    using Nokia.Antares.Activity;

    [FiReContract]
    public class ChangeNcomPasswordActivity : Activity<NcomStatus>
    {
        private readonly string appName;
        private readonly string userName;
        private readonly string oldPassword;
        private readonly string newPassword;
        private readonly string baseUrl;

        [Dependency]
        internal IActionContext ActionContext;

        public ChangeNcomPasswordActivity(string appName, string userName, string oldPassword, string newPassword)
        {
            this.appName = appName;
            this.userName = userName;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
            // Empty marks that no URL was given; ExecuteCore then picks query constructors without
            // a URL, which leave their URL null so SupplyChainApi uses its default address.
            this.baseUrl = string.Empty;
        }

        public ChangeNcomPasswordActivity(string appName, string userName, string oldPassword, string newPassword, string baseUrl)
        {
            this.appName = appName;
            this.userName = userName;
            this.oldPassword = oldPassword;
            this.newPassword = newPassword;
            this.baseUrl = baseUrl;
        }

        protected override NcomStatus ExecuteCore()
        {
            VerifyNcomPasswordQuery verifyQuery;
            if (this.baseUrl.Equals(string.Empty))
            {
                verifyQuery = new VerifyNcomPasswordQuery(this.appName, this.newPassword);
            }
            else
            {
                verifyQuery = new VerifyNcomPasswordQuery(this.appName, this.newPassword, this.baseUrl);
            }

            this.ActionContext.Execute(verifyQuery, this.CancellationToken);
            NcomStatus result = verifyQuery.Result;
            // A weak password or any other non-Ok status is returned as is, and the change request
            // is never sent. The check also gives Ok when the strength rules cannot be downloaded.
            if (result.Code != NcomStatusCode.Ok)
            {
                return result;
            }

            SetNcomPasswordQuery ncomPasswordQuery;
            if (this.baseUrl.Equals(string.Empty))
            {
                ncomPasswordQuery = new SetNcomPasswordQuery(this.appName, this.userName, this.oldPassword, this.newPassword);
            }
            else
            {
                ncomPasswordQuery = new SetNcomPasswordQuery(this.appName, this.userName, this.oldPassword, this.newPassword, this.baseUrl);
            }

            this.ActionContext.Execute(ncomPasswordQuery, this.CancellationToken);
            result = ncomPasswordQuery.Result;
            return result;
        }
    }
}
