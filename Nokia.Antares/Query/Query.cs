namespace Nokia.Antares.Query
{
    using System.Threading;

    /// <summary>
    /// An abstract base implementation of the query interface, providing <see cref="IAction" />, <see cref="IQuery" /> 
    /// and implementation-specific services respectively.
    /// </summary>
    public abstract class Query : IQuery
    {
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
            // Stored before ExecuteCore runs, so the derived query reads this call's token through
            // CancellationToken.
            CancellationToken = token;
            // An already cancelled token throws OperationCanceledException here, so ExecuteCore
            // never starts.
            CancellationToken.ThrowIfCancellationRequested();
            this.ExecuteCore();
        }

        /// <summary>
        /// Implements query logic.
        /// </summary>
        protected abstract void ExecuteCore();
    }
}
