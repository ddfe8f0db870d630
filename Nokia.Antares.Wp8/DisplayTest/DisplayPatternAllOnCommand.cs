/*
 * Lights one display fully by showing the AllWhite test picture through a user interface component
 * that the injected factory creates and disposes after the call.
 */
using Nokia.Chi.Product.UserInterface;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.DisplayTest
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.Flashing)]
    public sealed class DisplayPatternAllOnCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int displayId;

        /// <summary>
        /// Display 0 is used when no id is given.
        /// </summary>
        public DisplayPatternAllOnCommand(int displayId = 0)
        {
            this.displayId = displayId;
        }

        protected override void ExecuteCore()
        {
            using (Factory.Create(out IChiUserInterface componentUI))
            {
                componentUI.DisplayTestPicture(displayId, DisplayPattern.AllWhite);
            }
        }
    }
}
