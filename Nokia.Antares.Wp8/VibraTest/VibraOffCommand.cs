/*
 * Stops the vibra by asking a haptics component from the factory to turn it off with the
 * PWControlBit control flag. The component is disposed afterwards.
 */
using Nokia.Antares;
using Nokia.Antares.Wp8;
using Nokia.Chi.Product.Haptics;


namespace Nokia.Antares.Wp8.VibraTest
{
    /// <summary>
    /// Turns off the vibra
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Ncsd)]
    public sealed class VibraOffCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <inheritdoc />
        protected override void ExecuteCore()
        {
            using (this.Factory.Create(out IChiHaptics hap))
            {
                hap.VibraOff(VibraControl.PWControlBit);
            }
        }
    }
}
