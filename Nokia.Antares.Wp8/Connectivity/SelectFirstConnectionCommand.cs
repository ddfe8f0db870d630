/*
 * Picks the first usable connected device and records it in the shared SelectedConnection for
 * later operations. It refuses to run while a connection is already held, walks the devices that
 * Wp8Connectivity reports, stores the first match and returns its port id.
 */
using Nokia.Antares;
using Nokia.Antares.Wp8;
using System;

namespace Nokia.Antares.Wp8.Connectivity
{
    /// <summary>
    /// Finds the first device that matches the protocol of the adaptation to use it for the
    /// next operations.
    /// </summary>
    [Wp8Contract]
    public sealed class SelectFirstConnectionCommand : Command.Command<String>
    {
        [Dependency]
        internal Wp8Connectivity Wp8Connectivity;
        [Dependency]
        internal SelectedConnection SelectedConnection;

        ///<inheritdoc />
        protected override String ExecuteCore() 
        {
            // This is a precondition: an existing selection must be released before another can be
            // made.
            if (this.SelectedConnection.Connection != null)
            {
                throw new InvalidOperationException("Connection already selected. Release the connection to select another.");
            }

            var devices = this.Wp8Connectivity.GetAllConnectedDevices();
            foreach (var device in devices)
            {
                // A device qualifies only if it is connected, ready and has a non-empty type
                // designator. The first such device in enumeration order wins.
                if (device.IsDeviceConnected && device.DeviceReady && !string.IsNullOrEmpty(device.TypeDesignator))
                {
                    this.SelectedConnection.ConnectedDevice = device;
                    var comPort = device.PortId;
                    return comPort;
                }
            }

            throw new InvalidOperationException("No connection found. Verify if device is connected and drivers loaded correctly.");
        }
        
    }
}
