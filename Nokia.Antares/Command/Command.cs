namespace Nokia.Antares.Command
{
    using System.Threading;

    /// <summary>
    /// An abstract base implementation of the command interface, providing <see cref="IAction" />, <see cref="ICommand" /> 
    /// and implementation-specific services respectively.
    /// </summary>
    /// <remarks>
    /// A command does not check the token before it runs: activities execute their clean-up commands
    /// (vibra off, lights off) in finally blocks with a token that may already be cancelled.
    /// </remarks>
    public abstract class Command : ICommand
    {
        /// <summary>
        /// Gets the cancellation token.
        /// </summary>
        /// <value>
        /// The cancellation token.
        /// </value>
        protected CancellationToken CancellationToken { get; private set; }

        /// <summary>
        /// Performs actual command execution.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void ICommand.Execute(CancellationToken token)
        {
            // Stored for ExecuteCore to use; nothing here throws for a token that is already
            // cancelled.
            CancellationToken = token;
            // Any cancellation check is left to the derived command, as SleepCommand does after
            // its wait.
            this.ExecuteCore();
        }

        /// <summary>
        /// Implements command logic.
        /// </summary>
        protected abstract void ExecuteCore();
    }
}
