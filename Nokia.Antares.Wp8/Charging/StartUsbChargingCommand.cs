/*
 * Optionally sets the charging target voltage and input current, then switches USB charging on. A
 * false result from UsbChargingControlOn is raised as a DeviceTestResponseException. The
 * parameterless constructor passes zeros, which leaves both settings untouched.
 */
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Charging;

namespace Nokia.Antares.Wp8.Charging
{
    /// <summary>
    /// Starts USB charging.
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Local)]
    public sealed class StartUsbChargingCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int inputCurrent;
        private readonly int targetVoltage;

        /// <summary>
        /// Starts USB charging.
        /// </summary>
        public StartUsbChargingCommand()
            : this(0, 0)
        {
        }

        /// <summary>
        /// Starts USB charging.
        /// </summary>
        /// <param name="targetVoltage">Target voltage [mV].</param>
        /// <param name="inputCurrent">Input current [mA].</param>
        public StartUsbChargingCommand(int targetVoltage, int inputCurrent)
        {
            this.inputCurrent = inputCurrent;
            this.targetVoltage = targetVoltage;
        }

        protected override void ExecuteCore()
        {
            IChiCharging chiChargingComponent;
            using (Factory.Create(out chiChargingComponent))
            {
                // Zero is treated as not given, so new StartUsbChargingCommand(4200, 0) sets only
                // the target voltage; the constructor takes voltage first and current second.
                if (targetVoltage != 0)
                {
                    chiChargingComponent.SetChargingTargetVoltage(targetVoltage);
                }
                if (inputCurrent != 0)
                {
                    chiChargingComponent.SetChargingInputCurrent(inputCurrent);
                }
                // The settings are applied before charging is switched on, and only this call's
                // result can trigger the exception.
                if (!chiChargingComponent.UsbChargingControlOn())
                {
                    throw new DeviceTestResponseException(
                        "Failed to start USB charging, device returned FALSE.");
                }
            }
        }
    }
}
