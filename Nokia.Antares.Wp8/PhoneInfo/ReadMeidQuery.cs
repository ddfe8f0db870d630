using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A Query that reads MEID.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadMeidQuery : Query<string>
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
            string meid;
            using (Factory.Create(out murzimNcsd))
            {
                // Returned exactly as ReadMeid gives it; the local is assigned inside the block so
                // disposal happens before the return.
                meid = murzimNcsd.ReadMeid();
            }
            return meid;
        }
        #endregion
    }
}
