using Nokia.Antares.Language;

namespace Nokia.Antares.Untestable
{
    /// <summary>
    /// Command that waits for the given time, or until the execution is cancelled.
    /// </summary>
    [SDKContract]
    public sealed class SleepCommand : Command.Command
    {
        /// <summary>
        /// Time to wait in milliseconds.
        /// </summary>
        private readonly int milliseconds;

        /// <summary>
        /// Initializes a new instance of the <see cref="SleepCommand"/> class.
        /// </summary>
        /// <param name="milliseconds">Time to wait in milliseconds.</param>
        public SleepCommand(int milliseconds)
        {
            // The value goes to WaitOne: -1 waits until cancellation, and any other negative value
            // throws when the command runs.
            this.milliseconds = milliseconds;
        }

        /// <summary>
        /// Waits; throws <see cref="System.OperationCanceledException"/> when cancelled.
        /// </summary>
        protected override void ExecuteCore()
        {
            // Waiting on the token's handle ends early as soon as cancellation is signalled.
            this.CancellationToken.WaitHandle.WaitOne(this.milliseconds);
            // The Command base never checks the token, so this is what turns a cancelled wait into
            // an exception. A full wait ends normally.
            this.CancellationToken.ThrowIfCancellationRequested();
        }
    }
}
