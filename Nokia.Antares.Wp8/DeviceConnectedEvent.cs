namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Global device connected event.
    /// </summary>
    public class DeviceConnectedEvent : IEvent
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="connectionId">Identifier of the connection where device was discovered.</param>
        public DeviceConnectedEvent(string connectionId)
        {
            // Stored exactly as given, and null is not rejected. Wp8SupportModule passes the
            // connected device's PortId.
            ConnectionId = connectionId;
        }

        /// <summary>
        /// Gets an identifier of the connection where device was discovered.
        /// </summary>
        public string ConnectionId { get; private set; }        
    }
}
