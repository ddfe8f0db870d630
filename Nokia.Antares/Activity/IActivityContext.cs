namespace Nokia.Antares.Activity
{
    using System.Threading;

    /// <summary>
    /// An activity context interface exposing an execution entry point.
    /// </summary>
    public interface IActivityContext
    {
        /// <summary>
        /// Executes the provided activity.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <param name="token">The cancellation token.</param>        
        /// <exception cref="System.ArgumentNullException">activity</exception>
        void Execute(IActivity activity, CancellationToken token);
    }
}
