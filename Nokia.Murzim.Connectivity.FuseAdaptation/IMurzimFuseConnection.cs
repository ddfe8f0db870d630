namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using Nokia.Murzim.Connectivity;
    using FuseLib;

    /// <summary>
    /// Interface that provides Fuse <see cref="IMurzimConnection"/> functionality.
    /// References to this interface are returned from the methods defined in 
    /// <see cref="IMurzimEnvironment"/> to provide Fuse Connectivity to Murzim.
    /// Method to release used Murzim Fuse Messaging resources.
    /// should be called after use.
    /// </summary>
    public interface IMurzimFuseConnection : IInitializable, IReleasable
    {
        /// <summary>
        /// Sets the FuseLoader if it exists.
        /// </summary>
        /// <param name="fuseLoader">FuseLoader instance.</param>
        void SetFuseLoader(FuseLoader fuseLoader);

        /// <summary>
        /// Gets the DtlMessaging.
        /// </summary>
        /// <returns>the DtlMessaging.</returns>
        DtlMessaging GetDtlMessaging();

        /// <summary>
        /// Gets the Detection.
        /// </summary>
        /// <returns>The Detection.</returns>
        Detection GetDetection();

        /// <summary>
        /// Gets the ConnectionServices.
        /// </summary>
        /// <returns>The ConnectionServices.</returns>
        IConnectionServices GetConnectionServices();

        /// <summary>
        /// Gets the DtlConnection.
        /// </summary>
        /// <returns>The DtlConnection.</returns>
        DtlConnection GetDtlConnection();
    }
}
