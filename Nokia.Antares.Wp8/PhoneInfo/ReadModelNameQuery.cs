using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Connectivity;


namespace Nokia.Antares.Wp8.PhoneInfo
{
    /// <summary>
    /// A Query that reads the Model name of the connected device.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Unspecified)]
    public sealed class ReadModelNameQuery : Query<string>
    {
        #region Variables

        [Dependency]
        internal SelectedConnection SelectedConnection;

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
            // Reads from the stored connection and makes no device call; ConnectedDevice must be
            // non-null, or a NullReferenceException is thrown.
            return SelectedConnection.ConnectedDevice.SalesName;
        }
        #endregion
    }
}
