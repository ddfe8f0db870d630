namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using FuseLib;
    using Nokia.Murzim.Connectivity;

    /// <summary>
    /// Interface that provides Fuse messaging functionality
    /// to implement Murzim <see cref="IMurzimMessaging"/>.
    /// References to this interface are returned from the methods defined in 
    /// <see cref="IMurzimConnection"/> to provide access to the Fuse system.
    /// Method to release used Murzim Fuse Messaging resources.
    /// should be called after use.
    /// </summary>
    public interface IMurzimFuseMessaging : IInitializable, IReleasable
    {
        /// <summary>
        /// Sets the DtlMessaging instance.
        /// </summary>
        /// <param name="dtlMessaging">DtlMessaging instance.</param>
        void SetMessaging(DtlMessaging dtlMessaging);
    }
}
