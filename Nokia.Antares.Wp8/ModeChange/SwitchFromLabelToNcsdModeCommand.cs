/*
 * Asks the device, through a label-mode component from the factory, to start the main OS next and
 * to apply a software reset, which moves it out of LABEL mode. The using block disposes the
 * component once the request returns.
 */
using System.Linq;

using Nokia.Antares;
using Nokia.Antares.Wp8;
using Nokia.Murzim.Label.Label;
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Nokia.WindowsPhone8.Definitions.Uefi;


namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// This class shifts the current running operating mode from LABEL to NCSD.
    /// </summary>
    [Wp8Contract]
    public sealed class SwitchFromLabelToNcsdModeCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <inheritdoc />
        protected override void ExecuteCore()
        {
            using (this.Factory.Create(out IMurzimLabel murzim))
            {
                murzim.SetDeviceMode
                (
                    WindowsPhone8UefiStartFlag.StartMainOs,
                    WindowsPhone8ResetMethod.SwReset
                );
            }
        }
    }
}
