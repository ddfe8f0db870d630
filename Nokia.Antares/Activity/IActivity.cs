namespace Nokia.Antares.Activity
{
    using System.Threading;

    /// <summary>
    /// A common interface for all activity actions.
    /// </summary>
    public interface IActivity : IAction
    {
        /// <summary>
        /// Performs activity.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void Execute(CancellationToken token);
    }
}
