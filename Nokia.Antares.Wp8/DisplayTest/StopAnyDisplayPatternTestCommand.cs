/*
 * Opens a device control component from the injected factory, calls ReadDeviceState on it without
 * using any result, and then disposes the component.
 */
using Nokia.Chi.Product.DeviceControl;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.DisplayTest
{
    [PhoneMode(PhoneMode.Flashing)]
    [Wp8Contract]
    public sealed class StopAnyDisplayPatternTestCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            IChiDeviceControl chiDeviceControl;
            using (Factory.Create(out chiDeviceControl))
            {
                chiDeviceControl.ReadDeviceState();
            }
        }
    }
}
