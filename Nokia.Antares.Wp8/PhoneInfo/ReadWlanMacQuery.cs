using System;
using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A query reads the WLAN MAC address of phone.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadWlanMacQuery : Query<String>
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
            string murzimMacAddress;
            using (Factory.Create(out murzimNcsd))
            {
                // The address parts are joined with single spaces, so parts A, B and C become "A B
                // C", and an empty sequence gives an empty string.
                murzimMacAddress = String.Join(" ", murzimNcsd.ReadWlanMacAddress());
            }

            return murzimMacAddress;
        }

        #endregion
    }
}
