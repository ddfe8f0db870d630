/*
 * Registers the module's shared services as dependencies and turns connectivity events into events
 * on the global pipe. The constructor builds one Wp8Connectivity, one SelectedConnection and a
 * Wp8ComponentsFactory that shares that SelectedConnection. It hooks the connectivity and
 * selection events and only then starts connectivity. Connect, ready-change and disconnect
 * notifications refresh the selected connection when their port matches it and publish events;
 * Dispose detaches the handlers and stops connectivity.
 */
using System;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.EventArgs;
using Nokia.Antares.Tracing;

namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Support module for automatic device discovery.
    /// </summary>
    public sealed class Wp8SupportModule : SupportModule, IDisposable
    {
        /// <summary>
        /// Every event raised by the handlers below is published on this pipe.
        /// </summary>
        private readonly EventPipe antaresEvents;

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="events">Global event pipe.</param>
        /// <param name="antaresTraceManager">Trace manager.</param>
        public Wp8SupportModule(EventPipe events, AntaresTraceManager antaresTraceManager)
        {
            antaresEvents = events;
            AddDependency(typeof(AntaresTraceManager), antaresTraceManager);
            AddDependency(typeof(EventPipe), antaresEvents);

            var wp8Connectivity = new Wp8Connectivity();            
            AddDependency(typeof(Wp8Connectivity), wp8Connectivity);

            var selectedConnection = new SelectedConnection();
            AddDependency(typeof(SelectedConnection), selectedConnection);
            var wp8Components = new Wp8ComponentsFactory(selectedConnection);
            AddDependency(typeof(Wp8ComponentsFactory), wp8Components);
            
            // Handlers are attached before Start so they are in place when connectivity begins
            // reporting. Ready changes go to the overload that takes DeviceReadyChangedEventArgs.
            GetDependency<Wp8Connectivity>().DeviceConnected += HandleWp8ConnectivityConnectionUpdated;
            GetDependency<Wp8Connectivity>().DeviceReadyChanged += HandleWp8ConnectivityConnectionUpdated;
            GetDependency<Wp8Connectivity>().DeviceDisconnected += HandleWp8ConnectivityEventDisconnection;
            GetDependency<SelectedConnection>().ConnectionChanged += HandleSelectedConnectionChanged;
            wp8Connectivity.Start();
        }

        /// <summary>
        /// Determines whether a command or activity contract is supported by this module.
        /// </summary>
        /// <param name="contractAttribute">Contract metadata attribute</param>
        /// <returns>True if a command or activity contract is validated by this module.</returns>
        public override bool VerifyContract(ContractAttribute contractAttribute)
        {
            // The is test also accepts attributes derived from Wp8ContractAttribute.
            return contractAttribute is Wp8ContractAttribute;
        }

        /// <summary>
        /// Dispose data object.
        /// </summary>
        public void Dispose()
        {
            // Detaches the same four handlers attached in the constructor, then stops
            // connectivity.
            GetDependency<SelectedConnection>().ConnectionChanged -= HandleSelectedConnectionChanged;
            GetDependency<Wp8Connectivity>().DeviceConnected -= HandleWp8ConnectivityConnectionUpdated;
            GetDependency<Wp8Connectivity>().DeviceReadyChanged -= HandleWp8ConnectivityConnectionUpdated;
            GetDependency<Wp8Connectivity>().DeviceDisconnected -= HandleWp8ConnectivityEventDisconnection;
            GetDependency<Wp8Connectivity>().Stop();
        }

        private void HandleWp8ConnectivityConnectionUpdated(object sender, DeviceReadyChangedEventArgs e)
        {
            // Rewraps the device in DeviceConnectedEventArgs so that ready changes follow the same
            // path as connections.
            HandleWp8ConnectivityConnectionUpdated(sender, new DeviceConnectedEventArgs(e.ConnectedDevice));
        }

        private void HandleSelectedConnectionChanged(object sender, SelectedConnectionEventArgs e)
        {
            // A DeviceSelectedEvent needs a non-null device that is both connected and ready; any
            // other selection change, including clearing the selection to null, is published as
            // SelectedConnectionReleasedEvent.
            if (e.ConnectedDevice != null &&
                e.ConnectedDevice.IsDeviceConnected &&
                e.ConnectedDevice.DeviceReady)
            {
                antaresEvents.Publish(new DeviceSelectedEvent(e.ConnectedDevice.PortId));
                return;
            }

            antaresEvents.Publish(new SelectedConnectionReleasedEvent());
        }

        private void HandleWp8ConnectivityConnectionUpdated(object sender, DeviceConnectedEventArgs e)
        {
            var selectedConnection = GetDependency<SelectedConnection>();
            var connectedDevice = e.ConnectedDevice;            

            // Updates the selection only when the event's port matches the selected connection;
            // events for other devices go straight to publishing.
            if (selectedConnection.Connection != null &&
                selectedConnection.Connection == e.ConnectedDevice.PortId)
            {
                try
                {
                    selectedConnection.ConnectedDevice = connectedDevice;
                }
                catch (InvalidOperationException exception)
                {
                    // Only the blocked-selection InvalidOperationException, matched by its exact
                    // message text, is swallowed. The update is skipped but the event below is
                    // still published; any other InvalidOperationException propagates.
                    if (exception.Message != "Connection selection is blocked.")
                    {
                        throw;
                    }
                }
            }

            // Publishes only for a device that is both connected and ready, so a change to not
            // ready publishes nothing here.
            if (e.ConnectedDevice.IsDeviceConnected &&
                e.ConnectedDevice.DeviceReady)
            {
                antaresEvents.Publish(new DeviceConnectedEvent(e.ConnectedDevice.PortId));               
            }
        }

        private void HandleWp8ConnectivityEventDisconnection(object sender, DeviceConnectedEventArgs e)
        {
            // Refreshes the selected connection with the device's new state first; the
            // disconnected event is then published in every case.
            HandleWp8ConnectivityConnectionUpdated(sender, e);
            antaresEvents.Publish(new DeviceDisconnectedEvent(e.ConnectedDevice.PortId));
        }    
    }
}
