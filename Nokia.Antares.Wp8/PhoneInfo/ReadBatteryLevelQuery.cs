using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;

namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A query to read the battery level of phone in percentages.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Normal)]
    public sealed class ReadBatteryLevelQuery : Query<int>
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
        protected override int ExecuteCore()
        {
            IMurzimNcsd murzamNcsd;
            int batteryLevel;
            using (Factory.Create(out murzamNcsd))
            {
                // Read inside the block and returned after it, so the object from Create is
                // disposed first; the level is passed on exactly as ReadBatteryLevel gives it.
                batteryLevel = murzamNcsd.ReadBatteryLevel();
            }
            return batteryLevel;
        }

        #endregion
    }
}
