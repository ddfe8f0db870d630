using System.Threading;
using Nokia.Antares.Command;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// Event is published after each block has been programmed 
    /// </summary>
    public class FlashDeviceTestPackageProgressEvent : ActionEvent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="percentage">Progress percentage</param>
        /// <param name="token">Cancellation token</param>
        public FlashDeviceTestPackageProgressEvent(int percentage, CancellationToken token) : base(token)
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
