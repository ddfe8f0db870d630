using System;
using FuseLib;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.FuseAdaptation;

namespace Nokia.Chi.Product.DeviceStartup
{
    /// <summary>
    /// The FUSE registrations of the client and the creation of Chi FUSE connections
    /// </summary>
    internal partial class FuseClient
    {
        #region private variables

        private bool fuseClientRegistered = false;

        #endregion

        #region public methods

        /// <summary>
        /// Registers the client to the FUSE connection events and to the product presence events,
        /// once; the handlers then follow the connections that are waited for
        /// </summary>
        public void FuseClientRegister()
        {
            // The guard makes a second call a no-op; without it each handler would be added again
            // and would run twice per event.
            if (fuseClientRegistered)
            {
                return;
            }

            // The presence object is kept in a field so that unregistering detaches from the same
            // instance that was attached to.
            fuseProductPresence = fuseDetection.ProductPresence;
            fuseProductPresence.OnProductPresenceChanged += fuseProductPresence_OnProductPresenceChanged;

            connectionServices.OnConnectionAdded += connectionServices_OnConnectionAdded;
            connectionServices.OnConnectionRemoved += connectionServices_OnConnectionRemoved;
            connectionServices.OnConnectionModified += connectionServices_OnConnectionModified;
            connectionServices.OnConnectionOrderChanged += connectionServices_OnConnectionOrderChanged;

            // The flag is set only after every handler is attached, so Unregister never detaches
            // handlers that were not added.
            fuseClientRegistered = true;
            Console.WriteLine("Fuse client registered to connection and product presence events");
        }

        /// <summary>
        /// Unregisters the client from the FUSE connection and product presence events
        /// </summary>
        public void FuseClientUnregister()
        {
            if (!fuseClientRegistered)
            {
                return;
            }

            // Per-connection presence registrations are dropped while the presence object is still
            // in use, before its handler is detached.
            UnRegisterFromProductPresences();
            fuseProductPresence.OnProductPresenceChanged -= fuseProductPresence_OnProductPresenceChanged;

            connectionServices.OnConnectionAdded -= connectionServices_OnConnectionAdded;
            connectionServices.OnConnectionRemoved -= connectionServices_OnConnectionRemoved;
            connectionServices.OnConnectionModified -= connectionServices_OnConnectionModified;
            connectionServices.OnConnectionOrderChanged -= connectionServices_OnConnectionOrderChanged;

            fuseClientRegistered = false;
        }

        /// <summary>
        /// Registers to the product presence events of every existing connection
        /// </summary>
        public void RegisterToProductPresences()
        {
            // The identifiers are read with indices 1 through Count inclusive; the same bounds are
            // used when unregistering.
            for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
            {
                RegisterToProductPresence(connectionServices.ConnectionIdentifiers[i], null);
            }
        }

        /// <summary>
        /// Unregisters from the product presence events of every existing connection
        /// </summary>
        public void UnRegisterFromProductPresences()
        {
            for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
            {
                fuseProductPresence.UnregisterFromProductPresenceEvents(connectionServices.ConnectionIdentifiers[i]);
            }

            Console.WriteLine("Unregistered from Fuse product presences");
        }

        /// <summary>
        /// Registers to the product presence events of one connection only
        /// </summary>
        /// <param name="connectionIdentifier">The connection</param>
        public void FuseClientPresenceRegister(DtlConnectionIdentifier connectionIdentifier)
        {
            RegisterToProductPresence(connectionIdentifier, null);
        }

        /// <summary>
        /// Creates an initialized Chi FUSE connection to the given FUSE connection
        /// </summary>
        /// <param name="connectionIdentifier">The FUSE connection</param>
        /// <returns>The Chi connection, also an IChiFuseConnection</returns>
        public IChiConnection CreateFuseConnection(DtlConnectionIdentifier connectionIdentifier)
        {
            DtlConnection dtlConnection;
            // The DTL connection is discarded; it stays reachable only through the returned Chi
            // connection.
            return CreateFuseConnection(connectionIdentifier, out dtlConnection);
        }

        /// <summary>
        /// Creates an initialized Chi FUSE connection to the given FUSE connection
        /// </summary>
        /// <param name="connectionIdentifier">The FUSE connection</param>
        /// <param name="dtlConnection">The DTL connection created, connected to the media</param>
        /// <returns>The Chi connection, also an IChiFuseConnection</returns>
        public IChiConnection CreateFuseConnection(DtlConnectionIdentifier connectionIdentifier, out DtlConnection dtlConnection)
        {
            // The order is fixed: attach to the identifier, connect to the media, and only then
            // wrap the connected DTL connection.
            dtlConnection = fuseLoader.CreateDtlConnection();
            dtlConnection.Attach(connectionIdentifier);
            dtlConnection.ConnectToMedia();

            IChiFuseConnection chiFuseConnection = ChiFuseConnection.CreateInstance(dtlConnection);
            // The loader is set before Initialize, so initialization can use it.
            chiFuseConnection.SetFuseLoader(fuseLoader);
            chiFuseConnection.Initialize();
            Console.WriteLine("Chi Fuse connection created: " + connectionIdentifier.FriendlyName);

            // The cast throws InvalidCastException if the created instance does not also implement
            // IChiConnection.
            return (IChiConnection)chiFuseConnection;
        }

        #endregion
    }
}
