/*
 * Makes the connected device whose PortId equals the given id the shared selection.
 */
using System.Linq;

namespace Nokia.Antares.Wp8.Connectivity
{
    [Wp8Contract]
    public sealed class SelectConnectionCommand : Nokia.Antares.Command.Command
    {
        [Dependency]
        internal Wp8Connectivity Wp8Connectivity;
        [Dependency]
        internal SelectedConnection SelectedConnection;
        private readonly string connectionId;
        public SelectConnectionCommand(string connectionId)
        {
            this.connectionId = connectionId;
        }
        protected override void ExecuteCore()
        {
            // First throws InvalidOperationException when no device matches, and the previous
            // selection is then left unchanged.
            SelectedConnection.ConnectedDevice = Wp8Connectivity.GetAllConnectedDevices().First(device => device.PortId == connectionId);
        }
    }
}
