namespace Nokia.Antares.Command
{
    using System.Threading;

    /// <summary>
    /// An abstract base implementation of the command interface for commands with a result.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    /// <remarks>
    /// Like <see cref="Command"/>, it does not check the token before it runs.
    /// </remarks>
    public abstract class Command<T> : ICommand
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
        /// Performs actual command execution.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        void ICommand.Execute(CancellationToken token)
        {
            // No cancellation check follows, so the command runs even when the token is already
            // cancelled.
            CancellationToken = token;
            // Result is set only when ExecuteCore returns; if it throws, the previous execution's
            // value stays.
            this.Result = this.ExecuteCore();
        }

        /// <summary>
        /// Implements command logic.
        /// </summary>
        /// <returns>The result.</returns>
        protected abstract T ExecuteCore();
    }
}
