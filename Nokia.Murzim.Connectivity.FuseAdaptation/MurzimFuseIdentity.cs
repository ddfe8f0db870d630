 namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using System;
    using System.Collections.Generic;
    using Nokia.Murzim.Connectivity;
    using Nokia.Murzim.Diagnostics;
    using FuseLib;

    /// <summary>
    /// Murzim identity hiding FUSE detection.
    /// </summary>
    public class MurzimFuseIdentity : IMurzimFuseIdentity, IMurzimProductIdentity
    {
        #region ----- Constructors -----

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFuseIdentity"/> class with a
        /// specified <see cref="DtlConnection"/> implementation.
        /// </summary>
        /// <param name="dtlConnection"><see cref="DtlConnection"></see> to use as the connection.</param>
        protected MurzimFuseIdentity(DtlConnection dtlConnection)
        {
            // The connection GUID is the key into the shared instance table, and Release uses it
            // to find and decrement this instance's entry.
            connectionId = ((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid;
            this.dtlConnection = dtlConnection;
        }

        #endregion ----- Constructors -----

        #region ----- Methods -----

        /// <summary>
        /// Reference counter that controls if the connection can be released.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Returns object on interface <see cref="IMurzimFuseIdentity" />.
        /// </summary>
        /// <param name="dtlConnection">Used DTL connection.</param>
        /// <returns>
        /// Murzim identity instance.
        /// </returns>
        /// <exception cref="ArgumentNullException"><i>dtlConnection</i> is <b>null</b>.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">Attempt to create resource more than once.</exception>
        public static IMurzimFuseIdentity CreateInstance(DtlConnection dtlConnection)
        {
            if (dtlConnection == null)
            {
                 throw new ArgumentNullException("dtlConnection");
            }

            // Waits at most 5000 ms for the table lock. If another thread holds it longer, the
            // call throws SimultaneousResourceHandlingException instead of blocking.
            if (System.Threading.Monitor.TryEnter(MurzimFuseIdentityInstancesFlagLock, 5000) == false)
            {
                Tracer<MurzimFuseIdentity>.WriteInformation("The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // There is one shared instance per connection GUID. Later calls for the same
                // connection return the existing object, keeping the detection and initialization
                // it already has.
                if (!MurzimFuseIdentityInstances.ContainsKey(((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid))
                {
                    MurzimFuseIdentityInstances[((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid] = new MurzimFuseIdentity(dtlConnection);
                }

                // Each successful call adds one reference, so each call must be matched by one
                // Release. For example, two calls give a count of 2 and need two releases.
                MurzimFuseIdentityInstances[((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid].ReferenceCount += 1;

                return MurzimFuseIdentityInstances[((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid];
            }
            finally
            {
                // Exiting in finally frees the lock even when reading the connection identifier
                // throws.
                System.Threading.Monitor.Exit(MurzimFuseIdentityInstancesFlagLock);
            }
        }

        /// <summary>
        /// Sets the detection instance.
        /// </summary>
        /// <param name="detection">Detection instance</param>
        /// <exception cref="ArgumentNullException">Detection instance is null</exception>
        public void SetDetection(Detection detection)
        {
            if (detection == null)
            {
                throw new ArgumentNullException("detection");
            }

            this.detection = detection;
        }

        /// <summary>
        /// Gets the DUT product type.
        /// 1. Validates the presence of the product, using the detection.
        /// 2. Validates for an exception.
        /// 3. Reads the product type.
        /// </summary>
        /// <returns>Product type.</returns>
        public string ProductType()
        {
            return ReadIdentityValue(EnumProductIdentification.ProductSalesTypeCode);
        }

        /// <summary>
        /// Gets the DUT product name.
        /// 1. Validates the presence of the product, using the detection.
        /// 2. Validates for an exception.
        /// 3. Reads the product name.
        /// </summary>
        /// <returns>Product name.</returns>
        public string ProductName()
        {
            return ReadIdentityValue(EnumProductIdentification.ProductName);
        }

        /// <summary>
        /// Gets the DUT product VIP PID.
        /// 1. Validates the presence of the product, using the detection.
        /// 2. Validates for an exception.
        /// 3. Reads the product VIP pid.
        /// </summary>
        /// <returns>Product VIP PID.</returns>
        public string VipPid()
        {
            return ReadIdentityValue(EnumProductIdentification.ProductVipPid);
        }

        /// <summary>
        /// Any instance specific initializations.  Follow the same rules as for the
        /// constructor. 
        /// </summary>
        public void Initialize()
        {
            // The released check comes first, so a fully released instance throws even if it was
            // initialized earlier.
            if (resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            if (initialized)
            {
                return;
            }

            // SetDetection must be called before the first Initialize, or this throws.
            if (detection == null)
            {
                throw new ArgumentNullException("detection");
            }

            // These objects are cached once. Because a second Initialize returns early, a later
            // SetDetection does not change them.
            productPresence = detection.ProductPresence;
            productIdentification = detection.ProductIdentification;
            initialized = true;
        }

        /// <summary>
        /// Releases this instance of <see cref="MurzimFuseIdentity"/>.
        /// </summary>
        public void Release()
        {
            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// the resources reeased flags to properly handle multiple releases.
        /// </summary>
        /// <param name="releasingResources">If false, been called by Class Finalizer.</param>
        protected virtual void Release(bool releasingResources)
        {
            // Once the last reference is gone, further Release calls do nothing.
            if (resourcesReleased)
            {
                return;
            }

            // The shared count is decremented first. While other holders remain (count still above
            // zero), this instance stays registered and usable.
            ReleaseInstance(this.connectionId);

            if (ReferenceCount > 0)
            {
                return;
            }

            resourcesReleased = true;
            // By this point the table entry was already removed, because the count reached zero.
            connectionId = string.Empty;
        }

        /// <summary>
        /// Release guid instance.
        /// </summary>
        /// <param name="connectionId">Guid for murzim identity instance.</param>
        /// <exception cref="SimultaneousResourceHandlingException">Simultaneous resource handling.</exception>
        private static void ReleaseInstance(string connectionId)
        {
            // Uses the same 5000 ms limit as CreateInstance and the same exception on timeout.
            if (System.Threading.Monitor.TryEnter(MurzimFuseIdentityInstancesFlagLock, 5000) == false)
            {
                Tracer<MurzimFuseIdentity>.WriteInformation("The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (MurzimFuseIdentityInstances.ContainsKey(connectionId))
                {
                    MurzimFuseIdentity murzimFuseIdentity = MurzimFuseIdentityInstances[connectionId];
                    murzimFuseIdentity.ReferenceCount -= 1;

                    // The entry is removed at zero, so the next CreateInstance for this connection
                    // builds a new instance.
                    if (murzimFuseIdentity.ReferenceCount <= 0)
                    {
                        MurzimFuseIdentityInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(MurzimFuseIdentityInstancesFlagLock);
            }
        }

        /// <summary>
        /// Validates the product presence and reads the product identity
        /// </summary>
        /// <param name="eProductIdentificationProductType">The Fuse identification type to read</param>
        /// <returns>Fuse identification value.</returns>
        private string ReadIdentityValue(EnumProductIdentification eProductIdentificationProductType)
        {
            // Any failure, including a call before Initialize while the cached objects are still
            // null, is logged and yields an empty string.
            try
            {
                //Check for the presence of the product
                EnumDtlProductPresenceState eDtlProductPresenceState = productPresence.ReadProductPresence(dtlConnection.GetConnectionIdentifier());

                if (eDtlProductPresenceState == EnumDtlProductPresenceState.ProductPresent)
                {
                    ProductIdentity productIdentity = productIdentification.ReadProductIdentity(dtlConnection.GetConnectionIdentifier(), (uint)eProductIdentificationProductType);

                    // The requested type is used as a bit mask. If the device does not report that
                    // bit as available, the result is empty.
                    if ((productIdentity.AvailableIdentificationValues & (uint)eProductIdentificationProductType) != 0)
                    {
                        // A null value is returned as an empty string, so callers never receive
                        // null.
                        var productIdentityString = productIdentity.GetIdentityValue(eProductIdentificationProductType) ?? string.Empty;
                        Tracer<MurzimFuseIdentity>.WriteInformation(productIdentityString);
                        return productIdentityString;
                    }
                }
                else
                {
                    Tracer<MurzimFuseIdentity>.WriteInformation("Product presence: " + eDtlProductPresenceState);
                }
            }
            catch (Exception e)
            {
                Tracer<MurzimFuseIdentity>.WriteError("Error: " + e + ", ", eProductIdentificationProductType);
            }

            // An empty string covers an absent product, an unavailable value and an error alike,
            // so callers cannot tell these cases apart.
            return string.Empty;
        }

        #endregion ----- Methods -----

        private static readonly Dictionary<string, MurzimFuseIdentity> MurzimFuseIdentityInstances;
        private static readonly object MurzimFuseIdentityInstancesFlagLock;
        private readonly DtlConnection dtlConnection;
        private bool resourcesReleased;
        private bool initialized;
        private string connectionId;
        private Detection detection;
        private ProductPresence productPresence;
        private ProductIdentification productIdentification;

        #region ----- Constructors -----

        /// <summary>
        /// Class initializations.
        /// </summary>
        static MurzimFuseIdentity()
        {
            MurzimFuseIdentityInstancesFlagLock = new object();
            MurzimFuseIdentityInstances = new Dictionary<string, MurzimFuseIdentity>();
        }

        #endregion ----- Constructors -----
    }
}
