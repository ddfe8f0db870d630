using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A query reads the Bluetooth MAC address value of phone.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadBluetoothMacQuery : Query<string>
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
            string btId;
            using (Factory.Create(out murzimNcsd))
            {
                // Returned exactly as ReadBtId gives it. ReadWlanMacQuery differs, because it
                // joins the address parts with spaces.
                btId = murzimNcsd.ReadBtId();
            }

            return btId;
        }

        #endregion
    }
}
