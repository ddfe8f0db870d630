using System.Linq;

using Nokia.Antares;
using Nokia.Antares.Wp8;
using Nokia.Murzim.Uefi.BootManager;


namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// This class reboots the device from UEFI mode into NCSD mode.
    /// </summary>
    [Wp8Contract]
    public sealed class SwitchFromUefiToNcsdModeCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <inheritdoc />
        protected override void ExecuteCore()
        {
            // The boot manager component is disposed once the reboot request has been issued.
            using (this.Factory.Create(out IMurzimBootManager murzim))
            {
                murzim.Reboot();
            }
        }
    }
}
