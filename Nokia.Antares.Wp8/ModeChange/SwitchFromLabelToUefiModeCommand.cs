using Nokia.Antares.Command;
using Nokia.Antares.Query;
using Nokia.Murzim.Label.Label;
using Nokia.WindowsPhone8.Definitions;
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// A command to make phase switch from label mode to UEFI flash app mode.
    /// </summary>
    [Wp8Contract]
    public sealed class SwitchFromLabelToUefiModeCommand : Nokia.Antares.Command.Command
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
            IMurzimLabel murzimLabel;
            // The proxy is released once the request returns, because the phone then restarts.
            using (Factory.Create(out murzimLabel))
            {
                // This uses a hardware reset, unlike the software reset used for the NCSD and CHI
                // switches.
                murzimLabel.SetDeviceMode(WindowsPhone8UefiStartFlag.StartUefiFlashApp, WindowsPhone8ResetMethod.HwReset);
            }
        }

        #endregion
    }
}
