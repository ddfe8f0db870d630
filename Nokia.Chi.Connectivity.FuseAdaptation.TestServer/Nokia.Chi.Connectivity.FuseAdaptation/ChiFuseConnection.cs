namespace Nokia.Chi.Connectivity.FuseAdaptation
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using FuseLib;
    using Nokia.Marvin.Utilities;

    /// <summary>
    /// Chi connection over a FUSE connection (<see cref="DtlConnection"/>); its messaging goes through a FUSE message stream.
    /// </summary>
    public class ChiFuseConnection : SynchronizeInvoke, IChiFuseConnection, IChiConnection
    {
        /// <summary>
        /// The FUSE connection.
        /// </summary>
        private readonly DtlConnection dtlConnection;

        /// <summary>
        /// The GUID of the FUSE connection, read at initialization.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// The FUSE loader.
        /// </summary>
        private FuseLoader fuseLoader;

        /// <summary>
        /// True if the FUSE loader was given by <see cref="SetFuseLoader"/> and is not released here.
        /// </summary>
        private bool doNotReleaseFuseLoader;

        /// <summary>
        /// The FUSE detection.
        /// </summary>
        private Detection detection;

        /// <summary>
        /// The FUSE connection services.
        /// </summary>
        private IConnectionServices connectionServices;

        /// <summary>
        /// The FUSE messaging set on the connection.
        /// </summary>
        private DtlMessaging dtlMessaging;

        /// <summary>
        /// True if the object has been initialized.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// True if the object has been released.
        /// </summary>
        private bool resourcesReleased;

        /// <summary>
        /// The trace.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiFuseConnection"/> class.
        /// </summary>
        /// <param name="dtlConnection">The FUSE connection, attached and connected to its medium.</param>
        protected ChiFuseConnection(DtlConnection dtlConnection)
        {
            // No FUSE objects are created until Initialize.
            this.dtlConnection = dtlConnection;
        }

        /// <summary>
        /// Creates a Chi connection over a FUSE connection; call <see cref="Initialize"/> before use.
        /// </summary>
        /// <param name="dtlConnection">The FUSE connection, attached and connected to its medium.</param>
        /// <returns>The connection.</returns>
        /// <exception cref="ChiFuseConnectionException"><paramref name="dtlConnection"/> is null.</exception>
        public static IChiFuseConnection CreateInstance(DtlConnection dtlConnection)
        {
            // A null connection is reported as ChiFuseConnectionException, not
            // ArgumentNullException.
            if (dtlConnection == null)
            {
                throw new ChiFuseConnectionException("dtlConnection is null, invalid connection!");
            }

            return new ChiFuseConnection(dtlConnection);
        }

        /// <summary>
        /// Sets the FUSE loader to create the FUSE services with; the caller keeps and releases it.
        /// </summary>
        /// <param name="fuseLoader">The FUSE loader.</param>
        public void SetFuseLoader(FuseLoader fuseLoader)
        {
            this.fuseLoader = fuseLoader;
            // This only affects the services if called before Initialize, which creates them from
            // the loader.
            this.doNotReleaseFuseLoader = true;
        }

        /// <summary>
        /// Creates the FUSE services and sets the FUSE messaging on the connection.
        /// </summary>
        /// <exception cref="ObjectDisposedException">The connection has been released.</exception>
        public void Initialize()
        {
            if (this.resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            if (this.initialized)
            {
                return;
            }

            // From another thread the call goes through Invoke, and the checks above run again
            // there.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Initialize));
                return;
            }

            this.trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            // The field is still null here, so this reads the GUID from the FUSE connection. Later
            // calls return the cached value.
            this.connectionId = this.GetConnectionId();
            // A loader set by SetFuseLoader before this point is used. Otherwise one is created
            // here, and Release releases it.
            if (this.fuseLoader == null)
            {
                this.fuseLoader = new FuseLoaderClass();
            }

            this.connectionServices = this.fuseLoader.CreateConnectionServices();
            this.detection = this.fuseLoader.CreateDetection();
            this.dtlMessaging = this.fuseLoader.CreateDtlMessaging();
            // BaseMessaging opens its message stream on this messaging, bound to the FUSE
            // connection here.
            this.dtlMessaging.SetDtlConnection(this.dtlConnection);
            this.trace.TraceVerbose("Chi FUSE connection {0} initialized.", this.connectionId);
            this.initialized = true;
        }

        /// <summary>
        /// Releases the FUSE services; the FUSE connection stays with its owner.
        /// </summary>
        public void Release()
        {
            if (!this.initialized || this.resourcesReleased)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Release));
                return;
            }

            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            // The loader is released only if it was created in Initialize.
            if (!this.doNotReleaseFuseLoader)
            {
                ReleaseComObject(this.fuseLoader);
            }

            ReleaseComObject(this.dtlMessaging);
            ReleaseComObject(this.detection);
            ReleaseComObject(this.connectionServices);
            this.trace.Close();
            this.resourcesReleased = true;
            this.initialized = false;
        }

        /// <summary>
        /// Returns the GUID of the FUSE connection.
        /// </summary>
        /// <returns>The GUID.</returns>
        public string GetConnectionId()
        {
            // Before Initialize, every call asks the FUSE connection for its identifier.
            return this.connectionId ?? ((IDtlConnectionIdentifier)this.dtlConnection.GetConnectionIdentifier()).Guid;
        }

        /// <summary>
        /// Returns the connection type.
        /// </summary>
        /// <returns><see cref="ConnectionType.Fuse"/>.</returns>
        public ConnectionType ConnectionTypeGet()
        {
            return ConnectionType.Fuse;
        }

        /// <summary>
        /// Creates the messaging of the connection (shared by all users of the connection).
        /// </summary>
        /// <returns>The messaging; the caller initializes and releases it.</returns>
        /// <exception cref="InvalidOperationException">The connection is not initialized.</exception>
        public IBaseMessaging CreateMessaging()
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            // Connections with the same GUID share one BaseMessaging. Each call adds a reference
            // that needs one Release.
            return BaseMessaging.CreateInstance(this);
        }

        /// <summary>
        /// Returns the FUSE messaging set on the connection.
        /// </summary>
        /// <returns>The FUSE messaging.</returns>
        public IDtlMessaging GetDtlMessaging()
        {
            return this.dtlMessaging;
        }

        /// <summary>
        /// Returns the FUSE detection.
        /// </summary>
        /// <returns>The detection.</returns>
        public Detection GetDetection()
        {
            return this.detection;
        }

        /// <summary>
        /// Returns the FUSE connection services.
        /// </summary>
        /// <returns>The connection services.</returns>
        public IConnectionServices GetConnectionServices()
        {
            return this.connectionServices;
        }

        /// <summary>
        /// Returns the FUSE connection.
        /// </summary>
        /// <returns>The FUSE connection.</returns>
        public DtlConnection GetDtlConnection()
        {
            return this.dtlConnection;
        }

        /// <summary>
        /// Releases a COM object.
        /// </summary>
        /// <param name="o">The object.</param>
        internal static void ReleaseComObject(object o)
        {
            // Null and non-COM objects are skipped. For a COM object, this drops one reference of
            // its runtime callable wrapper.
            if (o != null && Marshal.IsComObject(o))
            {
                Marshal.ReleaseComObject(o);
            }
        }
    }
}
