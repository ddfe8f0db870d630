namespace Nokia.Antares.FiRe.Connection
{
    /// <summary>
    /// This structure represent the result of ncom checks 
    /// </summary>
    public struct NcomStatus
    {
        private readonly NcomStatusCode code;
        private readonly string errorMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="NcomStatus" /> class.
        /// </summary>
        /// <param name="code">NCOM status code</param>
        /// <param name="errorMessage">Error message when code is not OK</param>
        public NcomStatus(NcomStatusCode code, string errorMessage)
            : this()
        {
            // errorMessage may be null, for example on a successful strength check.
            this.errorMessage = errorMessage;
            this.code = code;
        }

        /// <summary>
        /// Gets the NCOM status code
        /// <value>Status code returned by the heart beat</value>
        /// </summary>
        public NcomStatusCode Code
        {
            get
            {
                return this.code;
            }
        }

        /// <summary>
        /// Gets error message if return code is not OK
        /// <value>A message that can be displayed to user</value>
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }
        }
    }
}
