using System;
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// An activity to make phase switch from test mode to uefi flash app mode.
    /// </summary>
    [PhoneMode(PhoneMode.Unspecified), Wp8Contract]
    public sealed class SwitchToFlashModeActivity : Nokia.Antares.Activity.Activity
    {
        #region Variables

        [Dependency]
        internal IActionContext ActionContext;

        [Dependency]
        internal SelectedConnection SelectedConnection;
        private readonly int timeoutSeconds;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToFlashModeActivity" /> class.
        /// </summary>
        /// <param name="timeoutSecondsCount">Timeout seconds count.</param>
        public SwitchToFlashModeActivity(int timeoutSecondsCount = 180)
        {
            this.timeoutSeconds = timeoutSecondsCount;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Performs activities that does mode switch from test to uefi.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Cannot change the mode.</exception>
        protected override void ExecuteCore()
        {
            // Lock the SelectedConnection for the switching phase.
            ActionContext.Execute(new LockSelectedConnectionCommand(), this.CancellationToken);

            // The finally unlocks and refreshes the connection even when the switch throws or
            // times out, so a failed switch does not leave it locked.
            try
            {
                // NCSD is tried before label. A phone already in UEFI needs no switch, and only a
                // phone in none of the three modes fails.
                if (SelectedConnection.MurzimNcsdIsReady)
                {
                    SwitchFromNcsd();
                }
                else if (SelectedConnection.MurzimLabelIsReady)
                {
                    this.SwitchFromLabel();
                }
                else if (!SelectedConnection.MurzimUefiIsReady)
                {
                    throw new InvalidOperationException("Cannot change the mode.");
                }
            }
            finally
            {
                // Unlock the SelectedConnection so the connectivity will begin to activate again.
                ActionContext.Execute(new UnLockSelectedConnectionCommand(), this.CancellationToken);

                // Refresh selected connection to remove selected connection based on previous mode.
                ActionContext.Execute(new RefreshSelectedConnectionCommand(), this.CancellationToken);
            }
        }

        private void SwitchFromLabel()
        {
            ActionContext.Execute(new SwitchFromLabelToUefiModeCommand(), this.CancellationToken);
            this.WaitForUefiMode();
        }

        private void SwitchFromNcsd()
        {
            ActionContext.Execute(new SwitchFromNcsdToUefiModeCommand(), this.CancellationToken);
            this.WaitForUefiMode();
        }

        /// <summary>
        /// Wait until correct mode found.
        /// </summary>
        private void WaitForUefiMode()
        {
            // This polls every 5 s, and decimal division rounds up: 180 s gives 36 tries and 7 s
            // gives 2. With 0, one poll still runs, because tries is checked after the sleep.
            int tries = (int)Math.Ceiling(this.timeoutSeconds / 5.0M);
            bool ready = false;
            while (!ready)
            {
                try
                {
                    // Connection errors while the phone reboots count as not ready instead of
                    // ending the wait.
                    ready = SelectedConnection.MurzimUefiIsReady;
                }
                catch (DeviceNotConnectedException)
                {
                }
                catch (DeviceNotReadyException)
                {
                }

                ActionContext.Execute(new SleepCommand(5000), this.CancellationToken);

                tries--;

                if (!ready && tries <= 0)
                {
                    throw new TimeoutException("Could not switch to flash app mode.");
                }
            }

            // Even when ready, the loop has already slept once. This adds a further 5 s before the
            // connection is refreshed.
            ActionContext.Execute(new SleepCommand(5000), this.CancellationToken);
        }

        #endregion
    }
}
