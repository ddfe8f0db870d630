namespace Nokia.Antares.Command
{
    using System.Threading;

    /// <summary>
    /// A common interface for all command actions.
    /// </summary>
    public interface ICommand : IAction
    {
        /// <summary>
        /// Performs a command.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void Execute(CancellationToken token);
    }
}
