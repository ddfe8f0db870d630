using Nokia.Lucid.TcpServer;
using Nokia.Lucid.UsbDeviceIo;

namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// This interface contains all methods for Lucid trace connection
    /// </summary>
    public interface IChiLucidConnection : IChiConnection, IInitializable, IReleasable
    {
        /// <summary>
        /// This property is to get/set Lucid device io instance
        /// </summary>
        UsbDeviceIo LucidDeviceIo { get; set; }

        /// <summary>
        /// This property is to get/set TCP server  instance used by connector
        /// </summary>
        TcpServerIo TracingServer { get; set; }

        /// <summary>
        /// This method is get connection id
        /// </summary>
        /// <returns>Connection id</returns>
        string GetConnectionId();

        /// <summary>
        /// This method is to create Lucid messaging interface for supporting
        /// LMCLB/LMCTA
        /// </summary>
        /// <returns>Lucid messaging interface</returns>
        IBaseMessaging CreateMessaging();
        /// <summary>
        /// Redeclares the IChiConnection member, as GetConnectionId above does. One public
        /// implementation serves both interfaces, but an explicit implementation is needed for
        /// each.
        /// </summary>
        ConnectionType ConnectionTypeGet();
    }
}
