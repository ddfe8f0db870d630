/*
 * True when the shared SelectedConnection currently holds a non-null Connection; the query is
 * allowed in every phone mode.
 */
namespace Nokia.Antares.Wp8.Connectivity
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.All)]
    public sealed class IsDeviceSelectedQuery : Nokia.Antares.Query.Query<bool>
    {
        [Dependency]
        internal SelectedConnection SelectedConnection;
        protected override bool ExecuteCore()
        {
            return (SelectedConnection.Connection != null);
        }
    }
}
