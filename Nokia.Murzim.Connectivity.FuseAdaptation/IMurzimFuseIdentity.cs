namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using FuseLib;
    using Nokia.Murzim.Connectivity;

    /// <summary>
    /// Interface that provides Fuse identity functionality
    /// to implement Murzim <see cref="IMurzimProductIdentity"/>.
    /// References to this interface are returned from the methods defined in 
    /// <see cref="IMurzimConnection"/> to provide access to the Fuse system.
    /// </summary>
    public interface IMurzimFuseIdentity : IInitializable, IReleasable
    {
        /// <summary>
        /// Sets the Detection instance.
        /// </summary>
        /// <param name="detection">Detection instance.</param>
        void SetDetection(Detection detection);
    }
}
