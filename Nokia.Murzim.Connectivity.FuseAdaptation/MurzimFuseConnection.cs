namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using System;
    using System.Runtime.InteropServices;
    using Nokia.Murzim.Connectivity;
    using FuseLib;

    /// <summary>
    /// Murzim connection hiding FUSE connection.
    /// </summary>
    public class MurzimFuseConnection : SynchronizeInvoke, IMurzimFuseConnection, IMurzimConnection
    {
        #region ----- Constructors -----

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFuseConnection"/> class with a
        /// specified <see cref="DtlConnection"/> implementation.
        /// </summary>
        /// <param name="dtlConnection"><see cref="DtlConnection"></see> to use as the connection.</param>
        protected MurzimFuseConnection(DtlConnection dtlConnection)
        {
            this.dtlConnection = dtlConnection;
        }

        #endregion ----- Constructors -----

        #region ----- Method ------

        /// <summary>
        /// Creates and returns an IMurzimConnection.
        /// </summary>
        /// <param name="dtlConnection">Fuse DTL connection to use.</param>
        /// <returns>The connection implementation.</returns>
        public static IMurzimFuseConnection CreateInstance(DtlConnection dtlConnection)
        {
            return new MurzimFuseConnection(dtlConnection);
        }

        /// <summary>
        /// Sets the FuseLoader if it exists.
        /// </summary>
        /// <param name="fuseLoader">FuseLoader instance.</param>
        public void SetFuseLoader(FuseLoader fuseLoader) 
        {
            // Call this before Initialize, which creates its own loader only when none is set. A
            // loader given here stays the caller's, and Release leaves it alone.
            myFuseLoader = fuseLoader;
            doNotDisposeFuseLoader = true;
        }

        /// <summary>
        /// Any instance specific initializations.  Follow the same rules as for the
        /// constructor. 
        /// </summary>
        public void Initialize()
        {
            // When the base reports InvokeRequired, the call is re-run through Invoke and this
            // pass stops, so the checks below run only once.
            if (InvokeRequired)
            {
                Invoke(new InitializeDelegate(Initialize), new object[0]);
                return;
            }

            // detection doubles as the initialized flag. It is assigned after connection services,
            // so a second call after a successful one throws.
            if (this.detection != null)
            {
                throw new InvalidOperationException("Already initialized");
            }

            if (dtlConnection == null)
            {
                throw new InvalidOperationException("dtlConnection null");
            }

            // Throws InvalidCastException if the identifier is not an IDtlConnectionIdentifier.
            string connectionId = ((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid;

            if (connectionId == null)
            {
                throw new InvalidOperationException("connectionId null");
            }

            this.resourcesReleased = false;

            if (myFuseLoader == null)
            {
                myFuseLoader = CreateFuseLoader();
            }

            // All three FUSE objects come from the same loader. The messaging object is bound to
            // the connection here, before CreateMessaging hands it on.
            connectionServices = myFuseLoader.CreateConnectionServices();
            detection = myFuseLoader.CreateDetection();
            dtlMessaging = myFuseLoader.CreateDtlMessaging();
            dtlMessaging.SetDtlConnection(dtlConnection);
        }

        /// <summary>
        /// Releases this instance of <see cref="MurzimFuseConnection"/>.
        /// </summary>
        public void Release()
        {
            if (InvokeRequired)
            {
                Invoke(new ReleaseDelegate(Release), new object[0]);
                return;
            }

            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns objects connection id.
        /// </summary>
        /// <returns>
        /// Connection id.
        /// </returns>
        public string GetConnectionId()
        {
            if (InvokeRequired)
            {
                // The delegate returns object, so the result is cast back to string.
                return (string)Invoke(new GetConnectionIdDelegate(GetConnectionId), new object[0]);
            }

            string connectionId = ((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid;

            if (connectionId == null)
            {
                throw new InvalidOperationException("connectionId null");
            }

            return connectionId;
        }

        /// <summary>
        /// Creates object on interface <see cref="IMurzimMessaging" />.
        /// </summary>
        /// <returns>
        /// Returns new IMurzimMessaging.
        /// </returns>
        public IMurzimMessaging CreateMessaging()
        {
            // Needs Initialize first: dtlMessaging is null before it, and SetMessaging rejects
            // null. Each call takes another reference on the messaging shared by all users of the
            // same connection Guid, and the field keeps only the latest one.
            murzimFuseMessaging = MurzimFuseMessaging.CreateInstance(dtlConnection);
            murzimFuseMessaging.SetMessaging(dtlMessaging);
            ((IInitializable)murzimFuseMessaging).Initialize();
            return murzimFuseMessaging as IMurzimMessaging;
        }

        /// <summary>
        /// Creates object on interface <see cref="IMurzimFuseIdentity" />.
        /// </summary>
        /// <returns>
        /// Returns new IMurzimFuseIdentity.
        /// </returns>
        public IMurzimProductIdentity CreateProductIdentity()
        {
            // Needs Initialize first, so that detection is set.
            murzimFuseIdentity = MurzimFuseIdentity.CreateInstance(dtlConnection);
            murzimFuseIdentity.SetDetection(detection);
            ((IInitializable)murzimFuseIdentity).Initialize();
            return murzimFuseIdentity as IMurzimProductIdentity;
        }

        /// <summary>
        /// Returns detection.
        /// </summary>
        /// <returns>Detection</returns>
        public Detection GetDetection()
        {
            return detection;
        }

        /// <summary>
        /// Returns DtlMessaging.
        /// </summary>
        /// <returns>DtlMessaging</returns>
        public DtlMessaging GetDtlMessaging()
        {
            return dtlMessaging;
        }

        /// <summary>
        /// Returns ConnectionServices.
        /// </summary>
        /// <returns>ConnectionServices</returns>
        public IConnectionServices GetConnectionServices()
        {
            return connectionServices;
        }

        /// <summary>
        /// Returns DtlConnection.
        /// </summary>
        /// <returns>DtlConnection</returns>
        public DtlConnection GetDtlConnection()
        {
            return dtlConnection;
        }

        /// <summary>
        /// Change this if you need to have a different type of Fuse loader as a base for this class.
        /// </summary>
        /// <returns>new <see cref="FuseLoader"/> instance.</returns>
        internal static FuseLoader CreateFuseLoader()
        {
            return new FuseLoaderClass();
        }

        /// <summary>
        /// Releases the specified object.
        /// </summary>
        /// <param name="o">Object to release.</param>
        internal static void ReleaseComObject(object o)
        {
            // Only runtime-callable wrappers are released. Null and managed objects are skipped,
            // so the fields can be passed whether or not Initialize ran.
            if (o != null && Marshal.IsComObject(o))
            {
                Marshal.ReleaseComObject(o);
            }
        }

        /// <summary>
        /// Release is called two different ways. By user, from <see cref="Release"/>, or by garbage
        /// collector in class finalizer.
        /// 
        /// the resources reeased flags to properly handle multiple releases.
        /// </summary>
        /// <param name="releasingResources">If false, been called by Class Finalizer.</param>
        protected void Release(bool releasingResources)
        {
            if (resourcesReleased)
            {
                return;
            }

            // With false nothing is released, but the flag below is still set, so a later
            // Release(true) returns at once.
            if (releasingResources)
            {
                // A loader given through SetFuseLoader belongs to the caller.
                if (!doNotDisposeFuseLoader)
                {
                    ReleaseComObject(myFuseLoader);    
                }

                // The messaging wrapper gives back its per-connection reference here. The FUSE
                // objects it was given are released after it.
                if (murzimFuseMessaging != null)
                {
                    murzimFuseMessaging.Release();
                }

                if (murzimFuseIdentity != null)
                {
                    murzimFuseIdentity.Release();
                }

                ReleaseComObject(dtlMessaging);
                ReleaseComObject(detection);
                ReleaseComObject(connectionServices);
            }

            resourcesReleased = true;
        }

        /// <summary>
        /// Delegate used to get connection id in managed synchronescs context. 
        /// </summary>
        /// <returns>Connection id.</returns>
        public delegate object GetConnectionIdDelegate();

        /// <summary>
        /// Initialize using an asynchronous method.
        /// </summary>
        public delegate void InitializeDelegate();

        /// <summary>
        /// Delegate used to release Fuse loader asynchronously.
        /// </summary>
        public delegate void ReleaseDelegate();
        
        #endregion ----- Method ----
         
        private DtlConnection dtlConnection;
        private bool resourcesReleased;
        private FuseLoader myFuseLoader;
        private bool doNotDisposeFuseLoader;
        private Detection detection;
        private IConnectionServices connectionServices;
        private DtlMessaging dtlMessaging;
        private IMurzimFuseMessaging murzimFuseMessaging;
        private IMurzimFuseIdentity murzimFuseIdentity;
    }
}
