/*
 * Reads the battery status from the charging component and returns capacity and voltage as a
 * BatteryStatus. A DeviceTestResponseException is thrown when the reported status is non-zero.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Charging;

namespace Nokia.Antares.Wp8.Charging
{
    /// <summary>
    /// Reads Battery status.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadBatteryStatusQuery : Nokia.Antares.Query.Query<BatteryStatus>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override BatteryStatus ExecuteCore()
        {
            BatteryStatus result;
            IChiCharging chiChargingComponent;
            using (Factory.Create(out chiChargingComponent))
            {
                var response = chiChargingComponent.GetBatteryStatus();
                if (response.TestResultStatus != 0)
                {
                    throw new DeviceTestResponseException(
                        (DeviceTestErrorReason)response.TestResultStatus, "Battery status reading failed.");
                }
                // The raw capacity is in tenths of a percent, so 875 becomes 87.5f; the voltage is
                // passed through unchanged.
                result = new BatteryStatus(response.BatteryCapacityLevel / 10.0f, response.BatteryVoltage);
            }
            return result;
        }
    }
}
