namespace Nokia.Antares.Activity
{
    using System.Threading;

    /// <summary>
    /// An abstract base implementation of the activity interface, providing <see cref="IAction" />, <see cref="IActivity" /> 
    /// and implementation-specific services respectively.
    /// </summary>
    public abstract class Activity : IActivity
    {
        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        /// <value>
        /// The cancellation token.
        /// </value>
        protected CancellationToken CancellationToken { get; private set; }

        /// <summary>
        /// Performs actual activity execution.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void IActivity.Execute(CancellationToken token)
        {
            // The token is stored before the check so that ExecuteCore can hand it on to the
            // actions it starts.
            CancellationToken = token;
            // A token cancelled before start throws OperationCanceledException here, so
            // ExecuteCore never begins.
            CancellationToken.ThrowIfCancellationRequested();
            this.ExecuteCore();
        }

        /// <summary>
        /// Implements activity logic.
        /// </summary>
        protected abstract void ExecuteCore();
    }
}
