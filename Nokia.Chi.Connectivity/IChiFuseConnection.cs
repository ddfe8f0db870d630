using Nokia.Lucid.UsbDeviceIo;
using Nokia.Lucid.TcpServer;
using Nokia.Connectivity.Messaging.Messages;
using FuseLib;

namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// This interface contains all methods for Fuse trace connection
    /// </summary>
    public interface IChiFuseConnection : IInitializable, IReleasable
    {
        /// <summary>
        /// This method is to set fuse loader object instance
        /// </summary>
        /// <param name="fuseLoader">FuseLoader instance</param>
        void SetFuseLoader(FuseLoader fuseLoader);

        /// <summary>
        /// This method is to get DTL messaging interface
        /// </summary>
        /// <returns>DTL messaging interface</returns>
        IDtlMessaging GetDtlMessaging();

        /// <summary>
        /// This method is to get Detection interface
        /// </summary>
        /// <returns>Detection interface</returns>
        Detection GetDetection();

        /// <summary>
        /// This method is to get connection services interface
        /// </summary>
        /// <returns>Connection services interface</returns>
        IConnectionServices GetConnectionServices();

        /// <summary>
        /// This method is to get DTL connection interface
        /// </summary>
        /// <returns>DTL connection interface</returns>
        DtlConnection GetDtlConnection();

        /// <summary>
        /// This method is to create Fuse messaging interface
        /// </summary>
        /// <returns>Fuse messaging interface</returns>
        IBaseMessaging CreateMessaging();
        /// <summary>
        /// This method is to get the connection type. Unlike the other accessors here, it is named
        /// ConnectionTypeGet rather than GetConnectionType, so implementers and callers must use
        /// this exact name.
        /// </summary>
        ConnectionType ConnectionTypeGet();
    }
}
