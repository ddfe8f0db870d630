using Nokia.Antares.Command;
using Nokia.Antares.Query;
using Nokia.Murzim.Ncsd;
using Nokia.WindowsPhone8.Definitions;
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// A command to make phase switch from Ncsd mode to Flash application mode.
    /// </summary>
    [Wp8Contract]
    public sealed class SwitchFromNcsdToUefiModeCommand : Nokia.Antares.Command.Command
    {
        #region Variables

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        #endregion

        #region Methods

        /// <summary>
        /// Executes this instance.
        /// </summary>
        protected override void ExecuteCore()
        {
            IMurzimNcsd murzimNcsd;
            // The proxy is released once the request returns, because the phone then restarts.
            using (Factory.Create(out murzimNcsd))
            {
                // This uses a hardware reset, like the label-to-UEFI switch, not the software
                // reset of the NCSD switches.
                murzimNcsd.SetDeviceMode(WindowsPhone8UefiStartFlag.StartUefiFlashApp, WindowsPhone8ResetMethod.HwReset);
            }
        }

        #endregion
    }
}
