/*
 * Turns every LED channel off through a CHI user interface that the injected factory creates and
 * the using block releases once the call returns.
 */
using Nokia.Antares.Command;
using Nokia.Chi.Product.UserInterface;

namespace Nokia.Antares.Wp8.LightTest
{
    /// <summary>
    /// A command to clear light channels.
    /// </summary>
    [PhoneMode(PhoneMode.Test), Wp8Contract]
    public sealed class SetAllChannelsOffCommand : Nokia.Antares.Command.Command
    {
        #region Variables

        /// <summary>
        /// Set by dependency injection; ExecuteCore needs it assigned before it runs.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes the core.
        /// </summary>
        protected override void ExecuteCore()
        {
            IChiUserInterface chiUserInterface;
            using (Factory.Create(out chiUserInterface))
            {
                chiUserInterface.AllLedOff();
            }
        }

        #endregion
    }
}
