/*
 * Switches wireless charging off through the charging component, as the counterpart of
 * StartWirelessChargingCommand. A false return from WirelessChargingControlOff becomes a
 * DeviceTestResponseException with no error reason.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Charging;

namespace Nokia.Antares.Wp8.Charging
{
    /// <summary>
    /// Stops wireless (induction) charging.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StopWirelessChargingCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            IChiCharging chiChargingComponent;
            // The component object is disposed when the block exits, also when the exception is
            // thrown.
            using (Factory.Create(out chiChargingComponent))
            {
                if (!chiChargingComponent.WirelessChargingControlOff())
                {
                    throw new DeviceTestResponseException(
                        "Failed to stop Wireless charging, device returned FALSE.");
                }
            }
        }
    }
}
