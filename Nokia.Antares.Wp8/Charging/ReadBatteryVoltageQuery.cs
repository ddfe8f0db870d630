/*
 * Returns GetBatteryVoltage from the charging component unchanged. Unlike ReadBatteryStatusQuery,
 * it checks no status and throws no DeviceTestResponseException of its own.
 */
using Nokia.Chi.Product.Charging;

namespace Nokia.Antares.Wp8.Charging
{
    /// <summary>
    /// Reads battery voltage value.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class ReadBatteryVoltageQuery : Nokia.Antares.Query.Query<int>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override int ExecuteCore()
        {
            IChiCharging chiChargingComponent;
            int outputValue;
            using (Factory.Create(out chiChargingComponent))
            {
                // Copied out so the return follows disposal of the component.
                outputValue = chiChargingComponent.GetBatteryVoltage();
            }
            return outputValue;
        }
    }
}
