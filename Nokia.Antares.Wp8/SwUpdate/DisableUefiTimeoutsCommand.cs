namespace Nokia.Antares.Wp8.SwUpdate
{
    using Nokia.Antares.Command;
    using Nokia.Murzim.Uefi.BootManager;

    /// <summary>
    /// Command to disable all access timeouts in Uefi mode
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Uefi)]
    public sealed class DisableUefiTimeoutsCommand : Command
    {
        /// <summary>
        /// Gets or sets the components factory.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Disables the Uefi timeouts.
        /// </summary>
        protected override void ExecuteCore()
        {
            IMurzimBootManager bootManagerProxy;

            using (Factory.Create(out bootManagerProxy))
            {
                // RecoveryActivity runs this before rebooting to the flash app, so later reboots
                // do not fall back into UEFI routines.
                bootManagerProxy.DisableTimeouts();
            }             
        }
    }
}
