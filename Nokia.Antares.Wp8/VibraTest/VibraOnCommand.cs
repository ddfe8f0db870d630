/*
 * Starts the vibra at a stored intensity through a haptics component from the factory, using the
 * PWControlBit control flag.
 */
using Nokia.Antares;
using Nokia.Antares.Wp8;
using Nokia.Chi.Product.Haptics;

namespace Nokia.Antares.Wp8.VibraTest
{
    /// <summary>
    /// Turns on the vibra
    /// </summary>
    [Wp8Contract]
    [PhoneMode(PhoneMode.Ncsd)]
    public sealed class VibraOnCommand : Command.Command
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int intensity;

        public VibraOnCommand()
            : this(40)
        {
        }

        public VibraOnCommand(int intensity)
        {
            // The intensity is reduced modulo 101, so 0 to 100 pass unchanged, 150 becomes 49 and
            // negative values stay negative. The default constructor passes 40.
            this.intensity = intensity % 101;
        }

        /// <inheritdoc />
        protected override void ExecuteCore()
        {
            using (this.Factory.Create(out IChiHaptics hap))
            {
                hap.VibraOn(this.intensity, VibraControl.PWControlBit);
            }
        }
    }
}
