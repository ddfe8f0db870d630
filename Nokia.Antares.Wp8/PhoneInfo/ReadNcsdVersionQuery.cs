using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A query to read the Ncsd version of phone.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadNcsdVersionQuery : Query<string>
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        /// <returns>Returns the result of the query.</returns>
        protected override string ExecuteCore()
        {
            IMurzimNcsd murzimNcsd;
            string ncsdVersion;
            using (Factory.Create(out murzimNcsd))
            {
                // GetDeviceDiagnosticDataActivity prints this value as its "NCSd ver" line, after
                // switching to normal mode; it is returned as given.
                ncsdVersion = murzimNcsd.ReadNcsdVersion();
            }
            return ncsdVersion;
        }
        #endregion
    }
}
