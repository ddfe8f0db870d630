namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// Enum for connection type
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// The first member, 0, so an unset ConnectionType is UnknownConnection.
        /// </summary>
        UnknownConnection,
        Fuse,
        Lucid,
        PCTestServer,
        /// <summary>
        /// An alias with the same value as PCTestServer: the two compare equal, and ToString gives
        /// one name for both.
        /// </summary>
        USB = PCTestServer
    }

    /// <summary>
    /// This interface contains all methods for trace connection
    /// </summary>
    public interface IChiConnection
    {
        /// <summary>
        /// This method is get connection id
        /// </summary>
        /// <returns>Connection id</returns>
        string GetConnectionId();
        /// <summary>
        /// This method is get connection identity
        /// </summary>
        /// <returns>Connection identity</returns>
        ConnectionType ConnectionTypeGet();
    }
}
