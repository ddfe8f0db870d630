// Stand-in for Nokia.FiRe.Authentication, the FiRe sign-in client (a library that is not here). It signs in at the
// channel's authentication URL with the user name and password (Basic authentication) and keeps the session cookies
// (JSESSIONID, SMSESSION) that the sign-in service sets; stubs/SupplyChainService serves such a sign-in at /fire/login.
namespace Nokia.FiRe.Authentication
{
    using System;
    using System.Net;
    using System.Text;
    using Nokia.FiRe.Repository;

    /// <summary>
    /// The session of a sign-in.
    /// </summary>
    public class AuthenticationData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationData"/> class.
        /// </summary>
        /// <param name="jSessionId">The session id.</param>
        /// <param name="smSession">The SMSESSION cookie.</param>
        public AuthenticationData(string jSessionId, Cookie smSession)
        {
            this.JSessionId = jSessionId;
            this.SmSession = smSession;
        }

        public string JSessionId { get; private set; }

        public Cookie SmSession { get; private set; }
    }

    /// <summary>
    /// Signs in at the channel's sign-in service.
    /// </summary>
    public class AuthenticationClient
    {
        private readonly ServerAccessProperties accessProperties;
        private readonly int timeout;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticationClient"/> class.
        /// </summary>
        /// <param name="accessProperties">The server access properties: channel, proxy, user name and password.</param>
        /// <param name="timeout">The sign-in timeout in seconds.</param>
        public AuthenticationClient(ServerAccessProperties accessProperties, int timeout)
        {
            this.accessProperties = accessProperties;
            this.timeout = timeout;
        }

        /// <summary>
        /// Signs in.
        /// </summary>
        /// <returns>The session; empty when the channel needs no sign-in.</returns>
        public AuthenticationData GetAuthenticationData()
        {
            var channel = this.accessProperties.ServerConfiguration;
            if (!channel.AuthenticationRequired)
            {
                return new AuthenticationData(null, null);
            }

            var request = (HttpWebRequest)WebRequest.Create(channel.AuthenticationUrl);
            request.Proxy = this.accessProperties.Proxy;
            request.Timeout = this.timeout * 1000;
            request.CookieContainer = new CookieContainer();
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(this.accessProperties.UserName + ":" + this.accessProperties.Password));
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                var session = response.Cookies["JSESSIONID"];
                if (session == null)
                {
                    throw new WebException("The sign-in service set no session.", WebExceptionStatus.ProtocolError);
                }

                return new AuthenticationData(session.Value, response.Cookies["SMSESSION"]);
            }
        }
    }
}
