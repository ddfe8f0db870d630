namespace Nokia.Antares.Query
{
    using System.Threading;

    /// <summary>
    /// A common interface for all query actions.
    /// </summary>
    public interface IQuery : IAction
    {
        /// <summary>
        /// Perform a query. Exact query type and return type depend on an implementation.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void Execute(CancellationToken token);
    }
}
