namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Base class for response sub blocks carrying a status and an info value.
    /// </summary>
    public abstract class ResponseSubBlock : SubBlock
    {
        /// <summary>
        /// Both values are 0 unless the (status, info) constructor or the setters assign them.
        /// </summary>
        private int status;
        private int info;

        /// <summary>
        /// Empty Constructor
        /// </summary>
        protected ResponseSubBlock()
        {
        }

        /// <summary>
        /// Constructor using given status and info.
        /// </summary>
        /// <param name="status">Status.</param>
        /// <param name="info">Info.</param>
        protected ResponseSubBlock(int status, int info)
        {
            // Assigns through the properties, so any logic later added to the setters also runs at
            // construction.
            this.Status = status;
            this.Info = info;
        }

        /// <summary>
        /// Info value of the response.
        /// </summary>
        public int Info
        {
            get { return this.info; }
            set { this.info = value; }
        }

        /// <summary>
        /// Status value of the response.
        /// </summary>
        public int Status
        {
            get { return this.status; }
            set { this.status = value; }
        }
    }
}
