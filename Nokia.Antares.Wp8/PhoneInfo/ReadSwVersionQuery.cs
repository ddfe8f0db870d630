using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A Query that reads the Software version.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadSwVersionQuery : Query<string>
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
            string swVersion;
            using (Factory.Create(out murzimNcsd))
            {
                // GetDeviceDiagnosticDataActivity prints this as its "Sw ver" line; the value is
                // returned as ReadSwVersion gives it, with no trimming or parsing.
                swVersion = murzimNcsd.ReadSwVersion();
            }
            return swVersion;
        }

        #endregion
    }
}
