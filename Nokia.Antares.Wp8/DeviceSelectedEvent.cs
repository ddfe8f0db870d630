namespace Nokia.Antares.Wp8
{
    /// <summary>
    /// Global device selected event.
    /// </summary>
    public class DeviceSelectedEvent : IEvent
    {
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="connectionId">Identifier of the connection where device was selected.</param>
        public DeviceSelectedEvent(string connectionId)
        {
            // Stored exactly as given, and null is not rejected. Wp8SupportModule passes the
            // PortId of the selected device.
            ConnectionId = connectionId;
        }

        /// <summary>
        /// Gets an identifier of the connection where device was selected.
        /// </summary>
        public string ConnectionId { get; private set; }        
    }
}
