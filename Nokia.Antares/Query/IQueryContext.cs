namespace Nokia.Antares.Query
{
    using System.Threading;

    /// <summary>
    /// A query context interface exposing an execution entry point.
    /// </summary>
    public interface IQueryContext
    {
        /// <summary>
        /// Executes the provided query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="token">The cancellation token.</param>        
        /// <exception cref="System.ArgumentNullException">query</exception>
        void Execute(IQuery query, CancellationToken token);
    }
}
