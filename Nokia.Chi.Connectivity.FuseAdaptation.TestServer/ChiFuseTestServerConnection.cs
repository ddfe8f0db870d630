using System;
using System.Reflection;
using Nokia.Chi;
using System.Runtime.InteropServices;
using Nokia.Marvin.Utilities;
using FuseLib;
using Nokia.Chi.Connectivity.FuseAdaptation;
namespace Nokia.Chi.Connectivity.FuseAdaptation.TestServer
{

    /// <summary>
    /// Adapter exposing a modem connection as a test server connection. Create it with
    /// CreateInstance, call Initialize, then CreateMessaging. Calls from other threads are
    /// marshalled to the owning thread.
    /// </summary>
    public class ChiFuseTestServerConnection : SynchronizeInvoke, IChiFuseTestServerConnection, IChiFuseConnection, IChiConnection
    {
        #region Globals
        /// <summary>
        /// Handed to BaseMessaging.CreateInstance, so messaging talks to this modem.
        /// </summary>
        private IChiConnection modemConnection = null; //to get the modems connection ID to TSDLL to communicate with right MODEM
        // These are references to low-level objects that we need to work with.
        private IChiTestServerBase iChiTestServerBase = null;

        // Our state.
        private bool initialized = false;
        /// <summary>
        /// One-way flag: once set, Initialize throws instead of re-initializing.
        /// </summary>
        bool resourcesReleased = false;
        private MarvinTraceSource trace;
        #endregion

        /// <summary>
        /// Releases a COM object.
        /// </summary>
        /// <param name="o">The com object to be released.</param>
        internal static void ReleaseComObject(object o)
        {
            Marshal.ReleaseComObject(o);
        }

        #region Constructor & destructor
        /// <summary>
        /// Creates an instance of IChiFuseTestServerConnection.
        /// </summary>
        protected ChiFuseTestServerConnection(IChiConnection connection)
        {
            if (connection == null)
            {
                throw new ChiFuseConnectionException("connection is null, invalid connection!");
            }
            modemConnection = connection; //Copying the connection reference in order get the connection info
        }

        /// <summary>
        /// A public static method to create an instance of this class.
        /// </summary>
        /// <param name="connection">The modem connection.</param>
        /// <returns>An instance of this class.</returns>
        public static IChiFuseTestServerConnection CreateInstance(IChiConnection connection)
        {
            // Private access to constructor is needed to make sure Initialize() is called after construction.
            IChiFuseTestServerConnection cpAdapter = new ChiFuseTestServerConnection(connection);
            return cpAdapter;
        }
        #endregion

        //
        //Proxy methods
        //

        public FuseLib.DtlConnection GetDtlConnection() { trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name); return null; }
        /// <summary>
        /// These proxies use trace, which is only set by Initialize and cleared by Release, so they
        /// must run in between.
        /// </summary>
        public IConnectionServices GetConnectionServices() { trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name); return null; }
        /// <summary>
        /// Always USB, whatever modemConnection is.
        /// </summary>
        public ConnectionType ConnectionTypeGet() { return ConnectionType.USB; }
        public Detection GetDetection() { trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name); return null; }
        public IDtlMessaging GetDtlMessaging() { trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name); return null; }
        public void SetFuseLoader(FuseLoader fuseLoader) { }
        /// <summary>
        /// Connection Id delegate
        /// </summary>
        /// <returns>connection Id string</returns>
        public delegate object GetConnectionIdDelegate();
        /// <summary>
        /// Fetches string from underlying node connection implementation.
        /// </summary>
        /// <returns>M2 CHI interface registry GUID string as a string object.</returns>
        public string GetConnectionId()
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the call has run on the owning thread.
                return ((string)(Invoke(new GetConnectionIdDelegate(GetConnectionId))));
            }
            // A fixed id, not taken from modemConnection.
            return "ChiFuseTestServerConnectionTempId";
        }

        /// <summary>
        /// Creates an IBaseMessaging object.
        /// </summary>
        /// <returns></returns>
        public IBaseMessaging CreateMessaging()
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
            // Creates messaging only on the first call; later calls return the same object.
            InitializeMessaging(null);
            return (IBaseMessaging)iChiTestServerBase;
        }

        /// <summary>
        /// Initialize this connection.
        /// </summary>
        internal virtual void InitializeMessaging(IChiTestServerBase chiTestServerBase)
        {
            MethodBase currMethod;
            currMethod = MethodBase.GetCurrentMethod();
            if (iChiTestServerBase == null)
            {
                // An injected object is used as is, and neither it nor its test server part is
                // initialized here.
                if (chiTestServerBase != null)
                {
                    iChiTestServerBase = chiTestServerBase;
                }
                else
                {
                    // The created messaging must implement IChiTestServerBase, or the cast yields
                    // null and the next call throws.
                    IBaseMessaging baseMessaging = BaseMessaging.CreateInstance(modemConnection);
                    iChiTestServerBase = baseMessaging as IChiTestServerBase;
                    ((IInitializable)iChiTestServerBase).Initialize();
                    // Runs after Initialize on the messaging object, so the test server starts on
                    // a ready object.
                    this.InitializeTestServer(); //Initializing TS dll stuff
                }
            }
        }

        /// <summary>
        /// Initialize delegate
        /// </summary>
        public delegate void InitializeDelegate();

        /// <summary>
        /// Initialize object isData this must be called after construction and 
        /// before performing operations against the object.
        /// </summary>
        public void Initialize()
        {
            // Release is final for this object.
            if (resourcesReleased)
            {
                throw new System.InvalidOperationException("Already Released!");
            }

            if (initialized)
            {
                // It is already initialized.
                return;
            }

            // Start our operation in the thread our object is associated with.
            if (InvokeRequired)
            {
                Invoke(new InitializeDelegate(Initialize));
                return;
            }

            MethodBase me = MethodBase.GetCurrentMethod();

            // trace exists only from here on, so initialized is set after it.
            trace = new MarvinTraceSource(me.DeclaringType.Namespace); 

            trace.TraceVerbose("{0} being initialized.", me.Name);

            initialized = true;

        }


        /// <summary>
        /// Initializes test server part of internal resources
        /// </summary>
        public void InitializeTestServer()
        {
            if (iChiTestServerBase == null)
            {
                throw new InvalidOperationException("iChiTestServerBase: Messaging Not initialized.");
            }

            iChiTestServerBase.InitializeTsServer();
        }

        /// <summary>
        /// Releases all internal resources
        /// </summary>
        public delegate void ReleaseDelegate();

        /// <summary>
        /// Release object isData 
        /// </summary>
        public void Release()
        {
            // A second Release does nothing, but Release before Initialize throws.
            if (resourcesReleased)
            {
                return;
            }

            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized!");
            }

            // Start our operation in the thread our object is associated with.
            if (InvokeRequired)
            {
                Invoke(new ReleaseDelegate(Release));
                return;
            }
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With false, only the state flags change, and messaging and trace are left alone.
        /// </summary>
        protected void Release(bool releasingResources)
        {
            if (!initialized)
            {
                return;
            }

            if (releasingResources)
            {
                // Must run before initialized is cleared, because ReleaseMessaging returns early
                // when not initialized.
                ReleaseMessaging();
                modemConnection = null;
                trace.Close();
                trace = null;
            }
            
            initialized = false;
            resourcesReleased = true;
        }

        private void ReleaseMessaging()
        {
            if (!initialized)
            {
                return;
            }

            // Start our operation in the thread our object is associated with.
            if (InvokeRequired)
            {
                Invoke(new ReleaseDelegate(ReleaseMessaging));
                return;
            }

            // MessagingInterface releasing.
            if (iChiTestServerBase != null)
            {
                ((IReleasable)iChiTestServerBase).Release();
                // Cleared so a released object is never handed out or released twice.
                iChiTestServerBase = null;
            }
        }

        /// <summary>
        /// Releases test server part of internal resources
        /// </summary>
        public void ReleaseTestServer()
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            // Initialize alone does not create iChiTestServerBase; CreateMessaging must have run
            // first.
            iChiTestServerBase.ReleaseTsServer();
        }

    }

}
