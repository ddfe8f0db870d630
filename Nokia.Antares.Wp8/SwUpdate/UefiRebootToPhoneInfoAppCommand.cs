/*
 * Asks the UEFI boot manager of a phone in flash mode to reboot into the phone info application,
 * via the injected factory's boot manager.
 */
using Nokia.Antares.Command;
using Nokia.Antares.Wp8.ModeChange;

namespace Nokia.Antares.Wp8.SwUpdate
{
    /// <summary>
    /// Reboot to phone info mode
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.FlashMode)]
    public sealed class UefiRebootToPhoneInfoAppCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory = null;

        protected override void ExecuteCore()
        {
            Murzim.Uefi.BootManager.IMurzimBootManager bootManager;
            using (Factory.Create(out bootManager))
            {
                // The call runs inside using, so disposal happens even if the call throws.
                bootManager.RebootToPhoneInfoApp();
            }
        }
    }
}
