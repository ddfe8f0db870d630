using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.TouchTest
{
    /// <summary>
    /// Starts Touchpad test in connected Nokia phone
    /// Requires Service Mode
    /// </summary>
    [PhoneMode(PhoneMode.ServiceMode)]
    [Wp8Contract]
    public sealed class StartTouchTestCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;

        /// <summary>
        /// Executes command
        /// </summary>
        protected override void ExecuteCore()
        {
           Chi.Product.UserInterface.IChiUserInterface userInterface;
           using (Factory.Create(out userInterface))
           {               
               // Only starts the test; StopTouchTestCommand ends it, opening its own user
               // interface from the factory.
               userInterface.TouchTestStart();                 
           }
        }
    }
}
