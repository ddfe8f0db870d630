using System.Threading;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.SwUpdate
{
    /// <summary>
    /// Event is published after each SWU flashing block has been programmed 
    /// </summary>
    public class FlashDeviceProgressEvent : ActionEvent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="percentage">Progress percentage</param>
        /// <param name="token">Cancellation token</param>
        public FlashDeviceProgressEvent(int percentage, CancellationToken token) : base(token)
        {
            // Stored unchanged and not clamped; staying within 0-100 depends on the value the
            // publisher passes in.
            Percentage = percentage;
        }

        /// <summary>
        /// Current flashing progress (0-100)
        /// </summary>
        public int Percentage { get; private set; }
    }
}
