namespace Nokia.Antares.Activity
{
    using System.Threading;

    /// <summary>
    /// An abstract base implementation of the activity interface for activities with a result.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    public abstract class Activity<T> : IActivity
    {
        /// <summary>
        /// Gets the result of the last execution.
        /// </summary>
        public T Result { get; private set; }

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
            // Stored first so that ExecuteCore can hand the token on to the actions it starts.
            CancellationToken = token;
            CancellationToken.ThrowIfCancellationRequested();
            // Result is assigned only after a normal return; after a cancellation or an exception
            // it still holds the previous execution's value.
            this.Result = this.ExecuteCore();
        }

        /// <summary>
        /// Implements activity logic.
        /// </summary>
        /// <returns>The result.</returns>
        protected abstract T ExecuteCore();
    }
}
