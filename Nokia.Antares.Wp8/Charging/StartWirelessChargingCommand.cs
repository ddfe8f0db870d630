/*
 * Switches wireless charging on through the charging component. A false return raises a
 * DeviceTestResponseException without an error reason.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Charging;

namespace Nokia.Antares.Wp8.Charging
{
    /// <summary>
    /// Starts wireless (induction) charging.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StartWirelessChargingCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            IChiCharging chiChargingComponent;
            using (Factory.Create(out chiChargingComponent))
            {
                // Unlike StartUsbChargingCommand, no voltage or current is set before switching
                // on; the component is disposed either way.
                if (!chiChargingComponent.WirelessChargingControlOn())
                {
                    throw new DeviceTestResponseException(
                        "Failed to start Wireless charging, device returned FALSE.");
                }
            }
        }
    }
}
