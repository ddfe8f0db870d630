/*
 * Shows the AllCrosstalkpattern test picture on one display through a user interface component
 * that the injected factory creates and disposes right after the call.
 */
using Nokia.Chi.Product.UserInterface;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.DisplayTest
{
    [PhoneMode(PhoneMode.Flashing)]
    [Wp8Contract]
    public sealed class DisplayPatternCrosstalkPatternCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int displayId;

        /// <summary>
        /// Display 0 is used when no id is given.
        /// </summary>
        public DisplayPatternCrosstalkPatternCommand(int displayId = 0)
        {
            this.displayId = displayId;
        }

        protected override void ExecuteCore()
        {
            using (Factory.Create(out IChiUserInterface componentUI))
            {   
                componentUI.DisplayTestPicture(displayId, DisplayPattern.AllCrosstalkpattern);
            }
        }
    }
}
