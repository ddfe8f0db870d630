// Stand-in for the interop types of the FUSE connectivity COM server (FuseLib), which is not here: the members that the
// FUSE connectivity libraries (device start-up, Chi connectivity, Murzim FUSE adaptation, test server, ENO) call. The
// COM interfaces are interfaces and their coclasses (FuseLoaderClass, ...) managed classes that show the FUSE server's
// view of the stand-in phones (FuseServer.cs). The product-presence event interface and its delegate are the device
// start-up's FuseLib/FuseLib.cs, compiled here (see FuseLib.csproj).
namespace FuseLib
{
    /// <summary>
    /// The FUSE loader: creates the FUSE services.
    /// </summary>
    public interface FuseLoader
    {
        /// <summary>
        /// Creates the connection services.
        /// </summary>
        /// <returns>The connection services (a <see cref="ConnectionServices"/>).</returns>
        IConnectionServices CreateConnectionServices();

        /// <summary>
        /// Creates the product detection.
        /// </summary>
        /// <returns>The detection.</returns>
        Detection CreateDetection();

        /// <summary>
        /// Creates messaging, to be set on a connection.
        /// </summary>
        /// <returns>The messaging.</returns>
        DtlMessaging CreateDtlMessaging();

        /// <summary>
        /// Creates a connection, to be attached to a connection identifier.
        /// </summary>
        /// <returns>The connection.</returns>
        DtlConnection CreateDtlConnection();
    }

    /// <summary>
    /// A FUSE connection to a phone.
    /// </summary>
    public interface DtlConnection : IDtlConnection
    {
    }

    /// <summary>
    /// A FUSE connection: attached to a connection identifier and connected to its medium.
    /// </summary>
    public interface IDtlConnection
    {
        /// <summary>
        /// Attaches the connection to a connection identifier.
        /// </summary>
        /// <param name="connectionIdentifier">The identifier.</param>
        void Attach(DtlConnectionIdentifier connectionIdentifier);

        /// <summary>
        /// Connects to the medium (the USB interface) of the attached identifier.
        /// </summary>
        void ConnectToMedia();

        /// <summary>
        /// Disconnects from the medium.
        /// </summary>
        void DisconnectFromMedia();

        /// <summary>
        /// Detaches the connection from its identifier.
        /// </summary>
        void Detach();

        /// <summary>
        /// Gets the attached connection identifier.
        /// </summary>
        /// <returns>The identifier.</returns>
        DtlConnectionIdentifier GetConnectionIdentifier();
    }

    /// <summary>
    /// The medium information of a connection.
    /// </summary>
    public interface IDtlDcmInfo
    {
        /// <summary>
        /// Reads the information of the connected medium.
        /// </summary>
        /// <returns>The information.</returns>
        IDCMInfo GetCurrentDCMInfo();
    }

    /// <summary>
    /// Information of a medium.
    /// </summary>
    public interface IDCMInfo
    {
        /// <summary>
        /// Gets the medium's own information; for USB an array of the device id and the hardware id.
        /// </summary>
        /// <returns>The information.</returns>
        object GetMediaDependentInformation();
    }

    /// <summary>
    /// FUSE messaging over a connection.
    /// </summary>
    public interface IDtlMessaging
    {
        /// <summary>
        /// Sets the connection that messages go through.
        /// </summary>
        /// <param name="dtlConnection">The connection.</param>
        void SetDtlConnection(DtlConnection dtlConnection);
    }

    /// <summary>
    /// FUSE messaging over a connection.
    /// </summary>
    public interface DtlMessaging : IDtlMessaging
    {
    }

    /// <summary>
    /// Reservation of a connection for the holders of a key.
    /// </summary>
    public interface IConnectionReservation
    {
        /// <summary>
        /// Gets or sets the key of the reservation.
        /// </summary>
        string ReservationKey { get; set; }

        /// <summary>
        /// Reserves the connection for the key, or releases it.
        /// </summary>
        /// <param name="state">The state.</param>
        void SetReservationState(EnumConnectionReservationState state);
    }

    /// <summary>
    /// FUSE product detection.
    /// </summary>
    public interface Detection
    {
        /// <summary>
        /// Gets the product presence.
        /// </summary>
        ProductPresence ProductPresence { get; }

        /// <summary>
        /// Gets the product identification.
        /// </summary>
        ProductIdentification ProductIdentification { get; }
    }

    /// <summary>
    /// Whether a product is present on a connection; raises <see cref="_IProductPresenceEvents_Event.OnProductPresenceChanged"/>
    /// for the connections registered to.
    /// </summary>
    public interface ProductPresence : _IProductPresenceEvents_Event
    {
        /// <summary>
        /// Reads whether a product is present on a connection.
        /// </summary>
        /// <param name="connectionIdentifier">The connection.</param>
        /// <returns>The state.</returns>
        EnumDtlProductPresenceState ReadProductPresence(DtlConnectionIdentifier connectionIdentifier);

        /// <summary>
        /// Registers to the presence events of a connection.
        /// </summary>
        /// <param name="connectionIdentifier">The connection.</param>
        void RegisterToProductPresenceEvents(DtlConnectionIdentifier connectionIdentifier);

        /// <summary>
        /// Unregisters from the presence events of a connection.
        /// </summary>
        /// <param name="connectionIdentifier">The connection.</param>
        void UnregisterFromProductPresenceEvents(DtlConnectionIdentifier connectionIdentifier);
    }

    /// <summary>
    /// The source interface of the product presence events.
    /// </summary>
    public interface _IProductPresenceEvents
    {
        /// <summary>
        /// A product came or went.
        /// </summary>
        /// <param name="pIDtlConnectionIdentifier">The connection.</param>
        /// <param name="eDtlProductPresenceState">The new state.</param>
        void OnProductPresenceChanged(DtlConnectionIdentifier pIDtlConnectionIdentifier, EnumDtlProductPresenceState eDtlProductPresenceState);
    }

    /// <summary>
    /// Identification of the product on a connection.
    /// </summary>
    public interface ProductIdentification
    {
        /// <summary>
        /// Reads the identity of the product on a connection.
        /// </summary>
        /// <param name="connectionIdentifier">The connection.</param>
        /// <param name="mask">The <see cref="EnumProductIdentification"/> values wanted.</param>
        /// <returns>The identity.</returns>
        ProductIdentity ReadProductIdentity(DtlConnectionIdentifier connectionIdentifier, uint mask);
    }

    /// <summary>
    /// The identity of a product.
    /// </summary>
    public interface ProductIdentity
    {
        /// <summary>
        /// Gets the <see cref="EnumProductIdentification"/> values read.
        /// </summary>
        uint AvailableIdentificationValues { get; }

        /// <summary>
        /// Gets one value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The value, or null when not read.</returns>
        string GetIdentityValue(EnumProductIdentification value);
    }

    /// <summary>
    /// The FUSE connection services.
    /// </summary>
    public interface IConnectionServices
    {
        /// <summary>
        /// Gets the connections (a 1-based collection).
        /// </summary>
        IDtlConnectionIdentifiers ConnectionIdentifiers { get; }

        /// <summary>
        /// Gets a connection by its GUID.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns>The connection.</returns>
        DtlConnectionIdentifier GetConnectionIdentifier(string guid);
    }

    /// <summary>
    /// The FUSE connection services, with their events.
    /// </summary>
    public interface ConnectionServices : IConnectionServices
    {
        /// <summary>
        /// A connection was added.
        /// </summary>
        event ConnectionEventHandler OnConnectionAdded;

        /// <summary>
        /// A connection was removed.
        /// </summary>
        event ConnectionEventHandler OnConnectionRemoved;

        /// <summary>
        /// A connection was modified.
        /// </summary>
        event ConnectionEventHandler OnConnectionModified;

        /// <summary>
        /// The order of the connections changed.
        /// </summary>
        event System.Action OnConnectionOrderChanged;
    }

    /// <summary>
    /// A connection event.
    /// </summary>
    /// <param name="pIDtlConnectionIdentifier">The connection.</param>
    public delegate void ConnectionEventHandler(DtlConnectionIdentifier pIDtlConnectionIdentifier);

    /// <summary>
    /// The connections of the connection services; the first is at 1.
    /// </summary>
    public interface IDtlConnectionIdentifiers
    {
        /// <summary>
        /// Gets the number of connections.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets a connection.
        /// </summary>
        /// <param name="index">Its index, from 1.</param>
        /// <returns>The connection.</returns>
        DtlConnectionIdentifier this[int index] { get; }
    }

    /// <summary>
    /// The identifier of a FUSE connection.
    /// </summary>
    public interface IDtlConnectionIdentifier
    {
        /// <summary>
        /// Gets the GUID of the connection.
        /// </summary>
        string Guid { get; }
    }

    /// <summary>
    /// The identifier of a FUSE connection, with its name.
    /// </summary>
    public interface DtlConnectionIdentifier : IDtlConnectionIdentifier
    {
        /// <summary>
        /// Gets the name of the connection, e.g. "USB 1".
        /// </summary>
        string FriendlyName { get; }
    }

    /// <summary>
    /// Whether a product is present. Both spellings of the FUSE interop versions that the callers use.
    /// </summary>
    public enum EnumDtlProductPresenceState
    {
        eDtlProductStateNotPresent = 0,
        eDtlProductStatePresent = 1,
        ProductPresent = eDtlProductStatePresent
    }

    /// <summary>
    /// The values of a product identity (flags). Both spellings of the FUSE interop versions that the callers use.
    /// </summary>
    public enum EnumProductIdentification : uint
    {
        eProductIdentificationProductType = 1,
        ProductSalesTypeCode = eProductIdentificationProductType,
        ProductName = 2,
        ProductVipPid = 4,
        eProductIdentificationAll = 0xFFFFFFFF
    }

    /// <summary>
    /// The reservation of a connection.
    /// </summary>
    public enum EnumConnectionReservationState
    {
        Reserved,
        ReleaseAllFromReservation
    }
}
