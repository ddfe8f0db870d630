namespace Nokia.Antares.Wp8.SwUpdate
{
    using Nokia.Antares.Activity;
    using Nokia.Antares.Command;
    using Nokia.Antares.Untestable;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Flashes the device from an on phone VPL file. Returns once the device is booting from its user data partition again.
    /// </summary>
    [PhoneMode(PhoneMode.Uefi)]
    [Wp8Contract]
    public sealed class RecoveryActivity : Activity
    {
        /// <summary>
        /// The action execution context.
        /// </summary>
        [Dependency]
        internal IActionContext ActionContext;

        private readonly string vplPath;
        /// <summary>
        /// Defaults to true, so the user area is erased unless the caller passes false.
        /// </summary>
        private readonly bool eraseUserArea;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecoveryActivity" /> class.
        /// </summary>
        /// <param name="vplPath">Path to the VPL file.</param>
        /// <param name="eraseUserArea">The erase user area.</param>
        public RecoveryActivity(string vplPath, bool eraseUserArea = true)
        {
            this.vplPath = vplPath;
            this.eraseUserArea = eraseUserArea;
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        protected override void ExecuteCore()
        {
            // Disable UEFI timeouts so that reboots do not return the phone to UEFI routines
            ActionContext.Execute(new DisableUefiTimeoutsCommand(), this.CancellationToken);

            // Boot the device to FlashingApp Uefi mode
            ActionContext.Execute(new UefiRebootToFlashAppCommand(), this.CancellationToken);

            // Give the device time to boot
            ActionContext.Execute(new SleepCommand(10000), this.CancellationToken);

            // Flash the device
            ActionContext.Execute(new FlashDeviceCommand(this.GetImageFilePaths(),this.eraseUserArea), this.CancellationToken);
        }

        private IEnumerable<string> GetImageFilePaths()
        {
            // This runs while ExecuteCore builds FlashDeviceCommand, so the VPL is read after the
            // reboot and the 10000 ms sleep.
            var getImageFilesFromVpl = new GetImageFilesFromVplFileQuery(this.vplPath);
            this.ActionContext.Execute(getImageFilesFromVpl, CancellationToken);
            // File names in the VPL are resolved against the VPL's directory. For a root path
            // GetParent returns null and this line throws.
            string directoryName = Directory.GetParent(vplPath).FullName;

            // Select is deferred, so paths are built only when the flash command enumerates them.
            // For example, C:\img\a.vpl with b.ffu gives C:\img\b.ffu.
            return getImageFilesFromVpl.Result.Select(fileName => Path.Combine(directoryName, fileName));
        }
    }
}
