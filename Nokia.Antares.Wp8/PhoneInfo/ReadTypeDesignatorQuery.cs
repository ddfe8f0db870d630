/*
 * Returns the type designator of the device held in SelectedConnection, such as the one
 * SelectFirstConnectionCommand stores.
 */
namespace Nokia.Antares.Wp8.PhoneInfo
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8;
    using Nokia.Antares.Wp8.Connectivity;

    /// <summary>
    /// This query returns the type designator of the device.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Switched)]
    public sealed class ReadTypeDesignatorQuery : Query<string>
    {
        [Dependency]
        internal SelectedConnection SelectedConnection;

        /// <inheritdoc />
        protected override string ExecuteCore()
        {
            // A device must have been selected earlier, because nothing here queries the device
            // itself.
            var connectedDevice = this.SelectedConnection.ConnectedDevice;
            return connectedDevice.TypeDesignator;
        }
    }
}
