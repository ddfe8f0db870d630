namespace Nokia.Antares.Wp8.SimCard
{
    using Nokia.Antares.Command;
    using Nokia.Chi.Product.Sim;

    /// <summary>
    /// Command runs SIM NFC test
    /// </summary>
    /// <returns>True if OK, False SIM NFC test was unsuccessful</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.System)]
    public sealed class RunSimNfcTestCommand : Command<bool>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Execute RunSimNfcTestCommand
        /// </summary>
        /// <returns>True if OK, False SIM NFC test was unsuccessful</returns>
        protected override bool ExecuteCore()
        {
            IChiSim simProxy;

            using (Factory.Create(out simProxy))
            {
                // An unsuccessful test comes back as false rather than an exception, so callers
                // must check the result.
                return simProxy.SimNfcTest();
            }
        }
    }
}
