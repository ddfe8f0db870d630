using System.Threading;

namespace Nokia.Antares
{
    /// <summary>
    /// Base of the events that an action publishes while it runs.
    /// </summary>
    public abstract class ActionEvent : IEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionEvent"/> class.
        /// </summary>
        /// <param name="token">The cancellation token of the publishing action.</param>
        protected ActionEvent(CancellationToken token)
        {
        }
    }
}
