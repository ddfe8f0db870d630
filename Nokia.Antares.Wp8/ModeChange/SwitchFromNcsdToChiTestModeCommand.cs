/*
 * Asks the device, through an NCSD-mode component from the factory, to start MMOS next and to
 * perform a software reset, which moves it from NCSD to CHI TEST mode. The using block disposes
 * the component after the call.
 */
using System.Linq;

using Nokia.Antares;
using Nokia.Antares.Wp8;
using Nokia.Murzim.Ncsd;
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Nokia.WindowsPhone8.Definitions.Uefi;


namespace Nokia.Antares.Wp8.ModeChange
{
    /// <summary>
    /// This class switches the phone from NCSD mode to CHI TEST mode.
    /// </summary>
    [Wp8Contract]
    public sealed class SwitchFromNcsdToChiTestModeCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <inheritdoc />
        protected override void ExecuteCore()
        {
            using (this.Factory.Create(out IMurzimNcsd murzim))
            {
                murzim.SetDeviceMode
                (
                    WindowsPhone8UefiStartFlag.StartMmos,
                    WindowsPhone8ResetMethod.SwReset
                );
            }
        }
    }
}
