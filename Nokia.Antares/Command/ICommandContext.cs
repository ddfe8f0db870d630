namespace Nokia.Antares.Command
{
    using System.Threading;

    /// <summary>
    /// A command context interface exposing an execution entry point.
    /// </summary>
    public interface ICommandContext
    {
        /// <summary>
        /// Executes the provided command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="token">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">command</exception>
        void Execute(ICommand command, CancellationToken token);
    }
}
