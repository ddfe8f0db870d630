using System;
using System.IO;
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Untestable;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;
using Nokia.Antares.Wp8.PhoneInfo;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// An activity to make phase switch from normal mode to test mode.
    /// </summary>
    [PhoneMode(PhoneMode.Unspecified), Wp8Contract]
    public sealed class SwitchToTestModeActivity : Nokia.Antares.Activity.Activity
    {
        #region Variables

        [Dependency]
        internal IActionContext ActionContext;

        [Dependency]
        internal SelectedConnection SelectedConnection;

        private readonly int timeoutSeconds;
        /// <summary>
        /// This is null when the timeout-only constructor was used, and then no test package is
        /// ever flashed.
        /// </summary>
        private readonly string mmosFilePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToTestModeActivity" /> class.
        /// </summary>
        /// <param name="timeoutSecondsCount">Timeout seconds count.</param>
        public SwitchToTestModeActivity(int timeoutSecondsCount = 180)
        {
            this.timeoutSeconds = timeoutSecondsCount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchToTestModeActivity" /> class.
        /// Switches to CHI test mode and updates the test package when dynamic loading is supported.
        /// </summary>
        /// <param name="mmosFilePath">The MMOS file path. Path to the file that the test package will be updated with.</param>
        /// <param name="timeoutSecondsCount">Timeout seconds count.</param>
        /// <exception cref="System.ArgumentException">Given test package image file does not exist.</exception>
        public SwitchToTestModeActivity(string mmosFilePath, int timeoutSecondsCount = 180)
        {
            // File.Exists also returns false for a null or empty path, so those throw here too.
            if (!File.Exists(mmosFilePath))
            {
                throw new ArgumentException("Given test package image file does not exist.");
            }

            this.mmosFilePath = mmosFilePath;
            this.timeoutSeconds = timeoutSecondsCount;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Performs activities that does mode switch from normal to test.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Cannot change the mode.</exception>
        protected override void ExecuteCore()
        {
            // Lock the SelectedConnection for the switching phase.
            ActionContext.Execute(new LockSelectedConnectionCommand(), this.CancellationToken);

            // The finally unlocks and refreshes the connection even when a switch throws or times
            // out.
            try
            {
                // NCSD is tried before UEFI. A phone already in CHI test mode needs no switch, and
                // only a phone in none of the three modes fails.
                if (SelectedConnection.MurzimNcsdIsReady)
                {
                    this.SwitchFromNcsd();
                }
                else if (SelectedConnection.MurzimUefiIsReady)
                {
                    this.SwitchFromUefi();
                }
                else if (!SelectedConnection.ChiTestIsReady)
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

        /// <summary>
        /// This path has two reboots, each with the full timeout, so it can wait about twice
        /// timeoutSeconds plus the fixed sleeps.
        /// </summary>
        private void SwitchFromUefi()
        {
            // Switch to Murzim mode
            SwitchFromUefiToNcsdModeCommand uefiSwitchCommandExecutor = new SwitchFromUefiToNcsdModeCommand();
            ActionContext.Execute(uefiSwitchCommandExecutor, this.CancellationToken);

            // Wait until Murzim mode available
            this.WaitForNcsdMode();
            
            // Switch to CHI
            this.SwitchFromNcsd();
        }

        private void SwitchFromNcsd()
        {
            ReadIfDynamicLoadingIsSupportedQuery dynamicLoadingSupportedQuery = new ReadIfDynamicLoadingIsSupportedQuery();
            ActionContext.Execute(dynamicLoadingSupportedQuery, this.CancellationToken);
            
            // Flashing happens only when the phone supports dynamic loading and a package path was
            // given. Otherwise the phone switches straight to CHI, even when a path is set.
            if (dynamicLoadingSupportedQuery.Result && this.mmosFilePath != null)
            {
                // Switch workaround to UEFI
                SwitchToFlashModeActivity uefiSwitchActivity = new SwitchToFlashModeActivity();
                // The nested activity uses its default 180 s timeout, not timeoutSeconds, and runs
                // its own lock, unlock and refresh. CancellationToken.None keeps a cancel of this
                // activity from interrupting the UEFI switch or the flashing.
                ActionContext.Execute(uefiSwitchActivity, CancellationToken.None);
                
                // Update Factory Test Package
                FlashTestModePackageCommand flashCommand = new FlashTestModePackageCommand(mmosFilePath);
                ActionContext.Execute(flashCommand, CancellationToken.None);
            }
            else
            {
                // Switch to CHI directly
                SwitchFromNcsdToChiTestModeCommand chiSwitchCommandExecutor = new SwitchFromNcsdToChiTestModeCommand();
                ActionContext.Execute(chiSwitchCommandExecutor, this.CancellationToken);
            }
            
            // Both branches end here, so after flashing the phone is expected to come up in CHI
            // test mode.
            this.WaitForChiMode();
        }

        private void WaitForChiMode()
        {
            // This gives 36 polls of 5 s for 180 s, rounded up, and at least one poll even for 0.
            int tries = (int)Math.Ceiling(this.timeoutSeconds / 5.0M);
            bool ready = false;
            
            // Wait until phone reboots and is in CHI mode.
            while (!ready)
            {
                try
                {
                    // Connection errors during the reboot count as not ready instead of ending the
                    // wait.
                    ready = SelectedConnection.ChiTestIsReady;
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
                    throw new TimeoutException("Could not switch to test mode.");
                }
            }

            // The workaround may reset ActionExecutor creation if done too early; wait for a while here.
            ActionContext.Execute(new SleepCommand(16000), this.CancellationToken);
        }

        private void WaitForNcsdMode()
        {
            // This gives 36 polls of 5 s for 180 s, rounded up, and at least one poll even for 0.
            int tries = (int)Math.Ceiling(this.timeoutSeconds / 5.0M);
            bool ready = false;

            // Wait until phone reboots and is in normal mode.
            while (!ready)
            {
                try
                {
                    // Connection errors during the reboot count as not ready instead of ending the
                    // wait.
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

                if (!ready && tries <= 0)
                {
                    throw new TimeoutException("Could not switch to normal mode.");
                }
            }

            // The workaround may reset ActionExecutor creation if done too early; wait for a while here.
            ActionContext.Execute(new SleepCommand(20000), this.CancellationToken);
        }

        #endregion
    }
}
