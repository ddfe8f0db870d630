/*
 * Stops the keypad test by calling KeypadTestStop on a user interface component that the injected
 * factory creates and disposes after the call.
 */
using Nokia.Chi.Product.UserInterface;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.KeypadTest
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.Flashing)]
    public sealed class StopKeypadTestCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override void ExecuteCore()
        {
            using (Factory.Create(out IChiUserInterface componentUI))
            {
                componentUI.KeypadTestStop();
            }
        }
    }
}
