#region Using Directives

using System;
using Nokia.Antares.Command;
using Nokia.Antares.Wp8.Connectivity;

#endregion

namespace Nokia.Antares.Wp8.Adaptation
{
    /// <summary>
    /// Verifies whether adaptation is ready for communication (and sets the connection in the process).
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class VerifyLabelReadyCommand : Command.Command
    {
        [Dependency()]
        internal SelectedConnection SelectedConnection;

        /// <summary>
        /// Execution of the action, all the commands for this action are here.
        /// </summary>
        protected override void ExecuteCore()
        {
            // The command does nothing on success. Throwing is its only failure signal, so callers
            // stop when MurzimLabelIsReady is false.
            if (!this.SelectedConnection.MurzimLabelIsReady)
            {
                throw new InvalidOperationException("Adaptation not ready.");
            }
        }
    }
}
