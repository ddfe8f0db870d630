/*
 * Calls SuppressEvents on the shared SelectedConnection; UnLockSelectedConnectionCommand makes the
 * matching ResumeEvents call.
 */
namespace Nokia.Antares.Wp8.Connectivity
{
    [Wp8Contract]
    public sealed class LockSelectedConnectionCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal SelectedConnection SelectedConnection;
        protected override void ExecuteCore()
        {
            SelectedConnection.SuppressEvents();
        }
    }
}
