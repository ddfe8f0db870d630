using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A Query that reads product serial number (PSN)
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadPsnQuery : Query<string>
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>
        /// Returns the result of the query.
        /// </returns>
        protected override string ExecuteCore()
        {
            IMurzimNcsd murzimNcsd;
            string psn;
            using (Factory.Create(out murzimNcsd))
            {
                // The serial number is returned exactly as ReadPsn gives it; the local is assigned
                // inside the block so disposal happens before the return.
                psn = murzimNcsd.ReadPsn();
            }
            return psn;
        }
        #endregion
    }
}
