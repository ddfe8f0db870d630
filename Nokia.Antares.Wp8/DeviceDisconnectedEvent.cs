namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Global device disconnected event.
    /// </summary>
    public class DeviceDisconnectedEvent : IEvent
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="connectionId">Identifier of the connection from which device was disconnected.</param>
        public DeviceDisconnectedEvent(string connectionId)
        {
            // Stored exactly as given, and null is not rejected. Wp8SupportModule passes the
            // PortId of the device that went away.
            ConnectionId = connectionId;
        }

        /// <summary>
        /// Gets an identifier of the connection from which device was disconnected.
        /// </summary>
        public string ConnectionId { get; private set; }        
    }
}
