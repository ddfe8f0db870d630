namespace Nokia.Antares.Wp8.Connectivity.EventArgs
{
    /// <summary>
    /// A phone connected or disconnected.
    /// </summary>
    public class DeviceConnectedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceConnectedEventArgs"/> class.
        /// </summary>
        /// <param name="connectedDevice">The phone.</param>
        public DeviceConnectedEventArgs(ConnectedDevice connectedDevice)
        {
            // The same type is used for both DeviceConnected and DeviceDisconnected.
            this.ConnectedDevice = connectedDevice;
        }

        /// <summary>
        /// Gets the phone.
        /// </summary>
        public ConnectedDevice ConnectedDevice { get; private set; }
    }

    /// <summary>
    /// A connected phone became ready or not ready.
    /// </summary>
    public class DeviceReadyChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceReadyChangedEventArgs"/> class.
        /// </summary>
        /// <param name="connectedDevice">The phone.</param>
        public DeviceReadyChangedEventArgs(ConnectedDevice connectedDevice)
        {
            // Carries no readiness value. A handler that reads DeviceReady queries the bus again,
            // so it may see a state other than the one that raised the event.
            this.ConnectedDevice = connectedDevice;
        }

        /// <summary>
        /// Gets the phone.
        /// </summary>
        public ConnectedDevice ConnectedDevice { get; private set; }
    }

    /// <summary>
    /// The selected phone was set.
    /// </summary>
    public class SelectedConnectionEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedConnectionEventArgs"/> class.
        /// </summary>
        /// <param name="connectedDevice">The selected phone, or null.</param>
        public SelectedConnectionEventArgs(ConnectedDevice connectedDevice)
        {
            // Null when the selection was released.
            this.ConnectedDevice = connectedDevice;
        }

        /// <summary>
        /// Gets the selected phone, or null.
        /// </summary>
        public ConnectedDevice ConnectedDevice { get; private set; }
    }
}
