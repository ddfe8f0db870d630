/*
 * Starts the keypad test by calling KeypadTestStart on a user interface component that the
 * injected factory creates and disposes after the call.
 */
using Nokia.Chi.Product.UserInterface;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.KeypadTest
{
    [PhoneMode(PhoneMode.Flashing)]
    [Wp8Contract]
    public sealed class StartKeypadTestCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            using (Factory.Create(out IChiUserInterface componentUI))
            {
                componentUI.KeypadTestStart();
            }
        }
    }
}
