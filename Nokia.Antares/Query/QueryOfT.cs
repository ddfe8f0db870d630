namespace Nokia.Antares.Query
{
    using System.Threading;

    /// <summary>
    /// An abstract base implementation of the query interface for queries with a result.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    public abstract class Query<T> : IQuery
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
        /// Performs actual query execution.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void IQuery.Execute(CancellationToken token)
        {
            // Stored first so that ExecuteCore can hand the token on to the actions it starts.
            CancellationToken = token;
            // A query whose token is already cancelled throws here and never runs.
            CancellationToken.ThrowIfCancellationRequested();
            // Assigned only after a normal return; otherwise the previous Result stays.
            this.Result = this.ExecuteCore();
        }

        /// <summary>
        /// Implements query logic.
        /// </summary>
        /// <returns>The result.</returns>
        protected abstract T ExecuteCore();
    }
}
