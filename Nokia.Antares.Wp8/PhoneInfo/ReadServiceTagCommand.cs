using Nokia.Antares.Command;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A command that reads the service tag.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadServiceTagCommand : Command<byte[]>
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Stored by reference, not copied, so changing the array before execution changes the
        /// challenge that is sent.
        /// </summary>
        private readonly byte[] challengeData;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadServiceTagCommand" /> class.
        /// </summary>
        /// <param name="challengeData">The challenge data.</param>
        public ReadServiceTagCommand(byte[] challengeData)
        {
            this.challengeData = challengeData;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>Returns the result of the query.</returns>
        protected override byte[] ExecuteCore()
        {
            IMurzimNcsd murzimNcsd;
            byte[] serviceTag;
            using (Factory.Create(out murzimNcsd))
            {
                // The challenge is passed unchanged, null included, and the tag bytes are returned
                // exactly as ReadServiceTag gives them.
                serviceTag = murzimNcsd.ReadServiceTag(this.challengeData);
            }
            return serviceTag;
        }

        #endregion
    }
}
