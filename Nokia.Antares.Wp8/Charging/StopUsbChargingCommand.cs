/*
 * Switches USB charging off through the charging component. A false return from
 * UsbChargingControlOff becomes a DeviceTestResponseException with no error reason, and the
 * component is disposed either way.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Charging;

namespace Nokia.Antares.Wp8.Charging
{
    /// <summary>
    /// Stops USB charging.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StopUsbChargingCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            IChiCharging chiChargingComponent;
            using (Factory.Create(out chiChargingComponent))
            {
                // Settings written by StartUsbChargingCommand are left as they are.
                if (!chiChargingComponent.UsbChargingControlOff())
                {
                    throw new DeviceTestResponseException(
                        "Failed to stop USB charging, device returned FALSE.");
                }
            }
        }
    }
}
