// Stand-in for the FUSE connectivity COM server behind FuseLib, which is not here: its view of the stand-in phones
// (stubs/Phone). Each USB interface of a phone that is plugged in becomes a FUSE connection ("USB n") that stays known;
// a product is present on it while the phone shows that interface. FUSE reports new connections to the connection
// services' listeners and presence changes to the product presence listeners registered to the connection, reads the
// product identity from the phone's description, and carries messages to and from the phone, also for the PC test
// server (TestServerTransport.cs), and the messages the phone sends on its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using StandIn;

namespace FuseLib
{
    /// <summary>
    /// The FUSE server: the connections it knows.
    /// </summary>
    internal static class FuseServer
    {
        /// <summary>
        /// The connections, in the order they came.
        /// </summary>
        private static readonly List<DtlConnectionIdentifierClass> Connections = new List<DtlConnectionIdentifierClass>();

        /// <summary>
        /// The product presence objects, which raise presence events for the connections registered to.
        /// </summary>
        private static readonly List<ProductPresenceClass> Presences = new List<ProductPresenceClass>();

        /// <summary>
        /// Initializes static members of the <see cref="FuseServer"/> class: it watches the phones and is the test
        /// server's transport.
        /// </summary>
        static FuseServer()
        {
            Phone.PlugChanged += OnPlugChanged;
            TestServerTransport.Attach();
        }

        /// <summary>
        /// Raised for each new connection.
        /// </summary>
        internal static event ConnectionEventHandler ConnectionAdded;

        /// <summary>
        /// Gets the connections, adding those of the phones present that are not yet known.
        /// </summary>
        internal static IList<DtlConnectionIdentifierClass> All
        {
            get
            {
                Phone.Present.ToList().ForEach(p => Update(p, true));
                lock (Connections)
                {
                    return Connections.ToList();
                }
            }
        }

        /// <summary>
        /// Finds a connection by its GUID.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns>The connection, or null.</returns>
        internal static DtlConnectionIdentifierClass Find(string guid)
        {
            return All.FirstOrDefault(c => c.Guid == guid);
        }

        /// <summary>
        /// Adds a product presence object to those that report presence changes.
        /// </summary>
        /// <param name="presence">The object.</param>
        internal static void Add(ProductPresenceClass presence)
        {
            lock (Presences)
            {
                Presences.Add(presence);
            }
        }

        /// <summary>
        /// Calls an event handler as a COM event source does: a failing listener does not stop the source.
        /// </summary>
        /// <param name="raise">The call.</param>
        internal static void Raise(Action raise)
        {
            try
            {
                raise();
            }
            catch (Exception e)
            {
                Console.WriteLine("FUSE: event listener failed: " + e.Message);
            }
        }

        /// <summary>
        /// Tells the listeners that a phone's interfaces came or went.
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <param name="plugged">Whether they came.</param>
        private static void OnPlugChanged(Phone phone, bool plugged)
        {
            foreach (var known in Update(phone, plugged))
            {
                var state = plugged ? EnumDtlProductPresenceState.eDtlProductStatePresent : EnumDtlProductPresenceState.eDtlProductStateNotPresent;
                List<ProductPresenceClass> presences;
                lock (Presences)
                {
                    presences = Presences.ToList();
                }

                presences.ForEach(p => p.Report(known, state));
            }
        }

        /// <summary>
        /// Adds the connections of a phone's interfaces that are new (and reports them), when it is plugged in.
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <param name="plugged">Whether its interfaces are there.</param>
        /// <returns>Its connections that were known before.</returns>
        private static List<DtlConnectionIdentifierClass> Update(Phone phone, bool plugged)
        {
            var known = new List<DtlConnectionIdentifierClass>();
            var added = new List<DtlConnectionIdentifierClass>();
            lock (Connections)
            {
                foreach (var mi in phone.Interfaces)
                {
                    var connection = Connections.FirstOrDefault(c => c.Phone == phone && c.Interface == mi && c.ProductId == phone.ProductId);
                    if (connection != null)
                    {
                        known.Add(connection);
                    }
                    else if (plugged)
                    {
                        connection = new DtlConnectionIdentifierClass(phone, mi, "USB " + (Connections.Count + 1));
                        Connections.Add(connection);
                        added.Add(connection);
                    }
                }
            }

            var handler = ConnectionAdded;
            foreach (var connection in added.Where(c => handler != null))
            {
                Raise(() => handler(connection));
            }

            return known;
        }
    }

    /// <summary>
    /// The FUSE loader.
    /// </summary>
    public class FuseLoaderClass : FuseLoader
    {
        /// <inheritdoc/>
        public IConnectionServices CreateConnectionServices()
        {
            return new ConnectionServicesClass();
        }

        /// <inheritdoc/>
        public Detection CreateDetection()
        {
            return new DetectionClass();
        }

        /// <inheritdoc/>
        public DtlMessaging CreateDtlMessaging()
        {
            return new DtlMessagingClass();
        }

        /// <inheritdoc/>
        public DtlConnection CreateDtlConnection()
        {
            return new DtlConnectionClass();
        }
    }

    /// <summary>
    /// A FUSE connection identifier: one USB interface of a phone, in the mode it had when it came.
    /// </summary>
    public class DtlConnectionIdentifierClass : DtlConnectionIdentifier
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtlConnectionIdentifierClass"/> class.
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <param name="mi">The interface number.</param>
        /// <param name="friendlyName">The connection's name.</param>
        internal DtlConnectionIdentifierClass(Phone phone, int mi, string friendlyName)
        {
            this.Phone = phone;
            this.Interface = mi;
            this.ProductId = phone.ProductId;
            this.VendorId = phone.VendorId;
            this.DevicePath = phone.DevicePaths.ElementAt(Array.IndexOf(phone.Interfaces, mi));
            this.FriendlyName = friendlyName;
            this.Guid = System.Guid.NewGuid().ToString("B").ToUpperInvariant();
        }

        /// <inheritdoc/>
        public string Guid { get; private set; }

        /// <inheritdoc/>
        public string FriendlyName { get; private set; }

        /// <summary>
        /// Gets the phone.
        /// </summary>
        internal Phone Phone { get; private set; }

        /// <summary>
        /// Gets the USB interface number.
        /// </summary>
        internal int Interface { get; private set; }

        /// <summary>
        /// Gets the USB product id of the phone's mode.
        /// </summary>
        internal string ProductId { get; private set; }

        /// <summary>
        /// Gets the interface's device path.
        /// </summary>
        internal string DevicePath { get; private set; }

        /// <summary>
        /// Gets the USB vendor id of the phone's mode (0421; 05C6 in emergency download mode).
        /// </summary>
        internal string VendorId { get; private set; }

        /// <summary>
        /// Gets or sets the key the connection is reserved for, or null.
        /// </summary>
        internal string ReservationKey { get; set; }

        /// <summary>
        /// Gets whether the product is present.
        /// </summary>
        internal bool Present
        {
            get { return Phone.Find(this.DevicePath) == this.Phone; }
        }
    }

    /// <summary>
    /// The FUSE connection services.
    /// </summary>
    public class ConnectionServicesClass : ConnectionServices, IDtlConnectionIdentifiers
    {
        /// <inheritdoc/>
        public event ConnectionEventHandler OnConnectionAdded
        {
            add { FuseServer.ConnectionAdded += value; }
            remove { FuseServer.ConnectionAdded -= value; }
        }

        /// <summary>
        /// Never raised: the FUSE server keeps the connections it has seen.
        /// </summary>
        public event ConnectionEventHandler OnConnectionRemoved
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Never raised: connections are not modified here.
        /// </summary>
        public event ConnectionEventHandler OnConnectionModified
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Never raised: the connections keep their order.
        /// </summary>
        public event Action OnConnectionOrderChanged
        {
            add { }
            remove { }
        }

        /// <inheritdoc/>
        public IDtlConnectionIdentifiers ConnectionIdentifiers
        {
            get { return this; }
        }

        /// <inheritdoc/>
        public int Count
        {
            get { return FuseServer.All.Count; }
        }

        /// <inheritdoc/>
        public DtlConnectionIdentifier this[int index]
        {
            get { return FuseServer.All[index - 1]; }
        }

        /// <inheritdoc/>
        public DtlConnectionIdentifier GetConnectionIdentifier(string guid)
        {
            var connection = FuseServer.Find(guid);
            if (connection == null)
            {
                throw new COMException("No FUSE connection " + guid);
            }

            return connection;
        }
    }

    /// <summary>
    /// A FUSE connection.
    /// </summary>
    public class DtlConnectionClass : DtlConnection, IDtlDcmInfo, IDCMInfo
    {
        /// <summary>
        /// The attached connection identifier.
        /// </summary>
        private DtlConnectionIdentifierClass identifier;

        /// <summary>
        /// Whether the connection is connected to its medium.
        /// </summary>
        private bool connected;

        /// <inheritdoc/>
        public void Attach(DtlConnectionIdentifier connectionIdentifier)
        {
            this.identifier = (DtlConnectionIdentifierClass)connectionIdentifier;
        }

        /// <inheritdoc/>
        public void ConnectToMedia()
        {
            if (!this.Identifier.Present)
            {
                throw new COMException("No product on " + this.identifier.FriendlyName);
            }

            this.connected = true;
        }

        /// <inheritdoc/>
        public void DisconnectFromMedia()
        {
            this.connected = false;
        }

        /// <inheritdoc/>
        public void Detach()
        {
            this.identifier = null;
        }

        /// <inheritdoc/>
        public DtlConnectionIdentifier GetConnectionIdentifier()
        {
            return this.identifier;
        }

        /// <inheritdoc/>
        public IDCMInfo GetCurrentDCMInfo()
        {
            if (!this.connected)
            {
                throw new COMException("Not connected to media.");
            }

            return this;
        }

        /// <summary>
        /// Gets the USB information: the device id (vendor, product, the phone's instance and the interface number
        /// after the last '&amp;') and the hardware id with the interface (MI_xx).
        /// </summary>
        /// <returns>The two strings.</returns>
        public object GetMediaDependentInformation()
        {
            var phone = this.identifier.Phone;
            return new[]
            {
                string.Format(CultureInfo.InvariantCulture, @"USB\VID_{3}&PID_{0}\{1}&{2}", this.identifier.ProductId, phone.Serial, this.identifier.Interface, this.identifier.VendorId),
                string.Format(CultureInfo.InvariantCulture, @"USB\VID_{2}&PID_{0}&MI_{1:00}", this.identifier.ProductId, this.identifier.Interface, this.identifier.VendorId)
            };
        }

        /// <summary>
        /// Gets the attached identifier.
        /// </summary>
        internal DtlConnectionIdentifierClass Identifier
        {
            get
            {
                if (this.identifier == null)
                {
                    throw new COMException("The connection is not attached.");
                }

                return this.identifier;
            }
        }
    }

    /// <summary>
    /// FUSE messaging over a connection; Nokia.Connectivity.Messaging's MessageStream sends through it.
    /// </summary>
    public class DtlMessagingClass : DtlMessaging, IConnectionReservation
    {
        /// <summary>
        /// The connection.
        /// </summary>
        private DtlConnectionClass connection;

        /// <summary>
        /// The phone listeners that <see cref="MessageSent"/> added, by listener.
        /// </summary>
        private readonly Dictionary<Action<byte[]>, Action<string, byte[]>> sentListeners = new Dictionary<Action<byte[]>, Action<string, byte[]>>();

        /// <summary>
        /// Raised with each message that the phone sends on its own on the connection's interface.
        /// </summary>
        public event Action<byte[]> MessageSent
        {
            add
            {
                var identifier = this.Connection;
                Action<string, byte[]> listener = (path, message) =>
                {
                    if (path == identifier.DevicePath)
                    {
                        value(message);
                    }
                };
                this.sentListeners[value] = listener;
                identifier.Phone.Sent += listener;
            }

            remove
            {
                Action<string, byte[]> listener;
                if (this.sentListeners.TryGetValue(value, out listener))
                {
                    this.sentListeners.Remove(value);
                    this.connection.Identifier.Phone.Sent -= listener;
                }
            }
        }

        /// <inheritdoc/>
        public string ReservationKey { get; set; }

        /// <inheritdoc/>
        public void SetDtlConnection(DtlConnection dtlConnection)
        {
            this.connection = (DtlConnectionClass)dtlConnection;
        }

        /// <inheritdoc/>
        public void SetReservationState(EnumConnectionReservationState state)
        {
            this.Connection.ReservationKey = state == EnumConnectionReservationState.Reserved ? this.ReservationKey : null;
        }

        /// <summary>
        /// Sends a message to the phone and gives its reply.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="reservationKey">The sender's reservation key.</param>
        /// <returns>The reply, or null when the phone stays silent.</returns>
        /// <exception cref="COMException">The connection is reserved for another key.</exception>
        /// <exception cref="System.IO.IOException">The phone is gone.</exception>
        public byte[] Transfer(byte[] message, string reservationKey)
        {
            var identifier = this.Connection;
            if (identifier.ReservationKey != null && identifier.ReservationKey != reservationKey)
            {
                throw new COMException("The connection " + identifier.FriendlyName + " is reserved.");
            }

            return identifier.Phone.Answer(identifier.DevicePath, message);
        }

        /// <summary>
        /// Gets the connection's identifier.
        /// </summary>
        private DtlConnectionIdentifierClass Connection
        {
            get
            {
                if (this.connection == null)
                {
                    throw new COMException("No connection set.");
                }

                return this.connection.Identifier;
            }
        }
    }

    /// <summary>
    /// FUSE product detection.
    /// </summary>
    public class DetectionClass : Detection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetectionClass"/> class.
        /// </summary>
        public DetectionClass()
        {
            this.ProductPresence = new ProductPresenceClass();
            this.ProductIdentification = new ProductIdentificationClass();
        }

        /// <inheritdoc/>
        public ProductPresence ProductPresence { get; private set; }

        /// <inheritdoc/>
        public ProductIdentification ProductIdentification { get; private set; }
    }

    /// <summary>
    /// Product presence.
    /// </summary>
    public class ProductPresenceClass : ProductPresence
    {
        /// <summary>
        /// The connections registered to.
        /// </summary>
        private readonly HashSet<DtlConnectionIdentifierClass> registered = new HashSet<DtlConnectionIdentifierClass>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductPresenceClass"/> class.
        /// </summary>
        public ProductPresenceClass()
        {
            FuseServer.Add(this);
        }

        /// <inheritdoc/>
        public event _IProductPresenceEvents_OnProductPresenceChangedEventHandler OnProductPresenceChanged;

        /// <inheritdoc/>
        public EnumDtlProductPresenceState ReadProductPresence(DtlConnectionIdentifier connectionIdentifier)
        {
            return ((DtlConnectionIdentifierClass)connectionIdentifier).Present ? EnumDtlProductPresenceState.eDtlProductStatePresent : EnumDtlProductPresenceState.eDtlProductStateNotPresent;
        }

        /// <inheritdoc/>
        public void RegisterToProductPresenceEvents(DtlConnectionIdentifier connectionIdentifier)
        {
            lock (this.registered)
            {
                this.registered.Add((DtlConnectionIdentifierClass)connectionIdentifier);
            }
        }

        /// <inheritdoc/>
        public void UnregisterFromProductPresenceEvents(DtlConnectionIdentifier connectionIdentifier)
        {
            lock (this.registered)
            {
                this.registered.Remove((DtlConnectionIdentifierClass)connectionIdentifier);
            }
        }

        /// <summary>
        /// Raises the presence event, if the connection is registered to.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="state">The new state.</param>
        internal void Report(DtlConnectionIdentifierClass connection, EnumDtlProductPresenceState state)
        {
            bool isRegistered;
            lock (this.registered)
            {
                isRegistered = this.registered.Contains(connection);
            }

            var handler = this.OnProductPresenceChanged;
            if (isRegistered && handler != null)
            {
                FuseServer.Raise(() => handler(connection, state));
            }
        }
    }

    /// <summary>
    /// Product identification: the product type and name from the phone's description ("RM-914 | Lumia 520"), and
    /// the USB vendor and product id. A phone in UEFI mode is a product in flash mode.
    /// </summary>
    public class ProductIdentificationClass : ProductIdentification
    {
        /// <inheritdoc/>
        public ProductIdentity ReadProductIdentity(DtlConnectionIdentifier connectionIdentifier, uint mask)
        {
            var connection = (DtlConnectionIdentifierClass)connectionIdentifier;
            var values = new Dictionary<EnumProductIdentification, string>();
            if (connection.Present)
            {
                var description = connection.Phone.Description.Split('|');
                var type = description[0].Trim();
                values[EnumProductIdentification.eProductIdentificationProductType] = connection.Phone.Mode == "Uefi" ? type + " (flash mode)" : type;
                values[EnumProductIdentification.ProductName] = description.Length > 1 ? description[1].Trim() : string.Empty;
                values[EnumProductIdentification.ProductVipPid] = connection.VendorId + " " + connection.ProductId;
            }

            return new ProductIdentityClass(values.Where(v => ((uint)v.Key & mask) != 0).ToDictionary(v => v.Key, v => v.Value));
        }
    }

    /// <summary>
    /// The identity of a product.
    /// </summary>
    public class ProductIdentityClass : ProductIdentity
    {
        /// <summary>
        /// The values read.
        /// </summary>
        private readonly Dictionary<EnumProductIdentification, string> values;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductIdentityClass"/> class.
        /// </summary>
        /// <param name="values">The values read.</param>
        internal ProductIdentityClass(Dictionary<EnumProductIdentification, string> values)
        {
            this.values = values;
        }

        /// <inheritdoc/>
        public uint AvailableIdentificationValues
        {
            get { return this.values.Keys.Aggregate(0u, (all, v) => all | (uint)v); }
        }

        /// <inheritdoc/>
        public string GetIdentityValue(EnumProductIdentification value)
        {
            string text;
            return this.values.TryGetValue(value, out text) ? text : null;
        }
    }
}
