/*
 * Returns the PortId of each device Wp8Connectivity reports as connected, as a read-only list of
 * strings; these ids are the values SelectConnectionCommand matches on.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Nokia.Antares.Wp8.Connectivity
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.All)]
    public sealed class GetAllConnectionsCommand : Nokia.Antares.Command.Command<ReadOnlyCollection<string>>
    {
        [Dependency]
        internal Wp8Connectivity Wp8Connectivity;
        protected override ReadOnlyCollection<string> ExecuteCore()
        {
            return new ReadOnlyCollection<string>(Wp8Connectivity.GetAllConnectedDevices()
                .Select(param => param.PortId)
                .ToArray());
        }
    }
}
