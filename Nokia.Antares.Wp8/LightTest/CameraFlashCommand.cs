/*
 * Starts the self test with the single listed id, through a self test component that the injected
 * factory creates and disposes after the call.
 */
using Nokia.Chi.Product.Selftest;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.LightTest
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.Flashing)]
    public sealed class CameraFlashCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            using (Factory.Create(out IChiSelftest selftest))
            { 
                selftest.StartListedTests(new[] { 0x79 }); 
            }
        }
    }
}
