using System;
using System.Linq;
using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A query to detect if dynamic loading is supported.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadIfDynamicLoadingIsSupportedQuery : Query<bool>
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes this instance.
        /// </summary>
        /// <returns>Returns if the query succeeded.</returns>
        protected override bool ExecuteCore()
        {
            IMurzimNcsd murzimNcsd;
            // The catch sits inside the using block, so the object from Create is disposed on both
            // paths.
            using (Factory.Create(out murzimNcsd))
            {
                // Dynamic loading is supported if USB is among the supported test mode boot methods.
                try
                {
                    return murzimNcsd.ReadSupportedTestModeBootMethods().Contains("USB");
                }
                catch (System.Exception)
                {
                    // Every exception from the read is swallowed here, so a failed read and a
                    // missing USB entry both return false.
                    return false;
                }
            }
        }

        #endregion
    }
}
