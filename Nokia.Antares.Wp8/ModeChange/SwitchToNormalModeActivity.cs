using System;
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// An activity to make phase switch from test mode to normal mode.
    /// </summary>
    [PhoneMode(PhoneMode.Unspecified), Wp8Contract]
    public sealed class SwitchToNormalModeActivity : Nokia.Antares.Activity.Activity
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
        /// Initializes a new instance of the <see cref="SwitchToNormalModeActivity" /> class.
        /// </summary>
        /// <param name="timeoutSecondsCount">Timeout seconds count.</param>
        public SwitchToNormalModeActivity(int timeoutSecondsCount = 180)
        {
            this.timeoutSeconds = timeoutSecondsCount;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Performs activities that does mode switch from test to normal.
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
                // UEFI is tried before label. A phone already in NCSD needs no switch, and only a
                // phone in none of the three modes fails.
                if (SelectedConnection.MurzimUefiIsReady)
                {
                    this.SwitchFromUefi();
                }
                else if (SelectedConnection.MurzimLabelIsReady)
                {
                    this.SwitchFromLabel();
                }
                else if (!SelectedConnection.MurzimNcsdIsReady)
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
            SwitchFromLabelToNcsdModeCommand ncsdSwitchCommandExecutor = new SwitchFromLabelToNcsdModeCommand();
            this.ActionContext.Execute(ncsdSwitchCommandExecutor, this.CancellationToken);
            this.WaitForNcsdMode();
        }

        private void SwitchFromUefi()
        {
            SwitchFromUefiToNcsdModeCommand ncsdSwitchCommandExecutor = new SwitchFromUefiToNcsdModeCommand();
            this.ActionContext.Execute(ncsdSwitchCommandExecutor, this.CancellationToken);
            this.WaitForNcsdMode();
        }

        private void WaitForNcsdMode()
        {
            // This polls every 5 s, and decimal division rounds up: 180 s gives 36 tries and 7 s
            // gives 2. With 0, one poll still runs.
            int tries = (int)Math.Ceiling(this.timeoutSeconds / 5.0M);
            bool ready = false;

            // Wait until phone reboots and is in normal mode.
            while (!ready)
            {
                try
                {
                    // Connection errors while the phone reboots count as not ready instead of
                    // ending the wait.
                    ready = SelectedConnection.MurzimNcsdIsReady;
                }
                catch (DeviceNotConnectedException)
                {
                }
                catch (DeviceNotReadyException)
                {
                }

                ActionContext.Execute(new SleepCommand(5000), this.CancellationToken);

                tries--;

                // The check follows the sleep, so every poll waits 5 s even once ready, and
                // readiness seen on the last try still succeeds.
                if (!ready && tries <= 0)
                {
                    throw new TimeoutException("Could not switch to normal mode.");
                }
            }

            // The workaround may reset ActionExecutor creation if done too early; wait for a while here.
            ActionContext.Execute(new SleepCommand(5000), this.CancellationToken);
        }

        #endregion
    }
}
