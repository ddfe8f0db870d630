namespace Nokia.Antares.Wp8.SimCard
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Sim;

    /// <summary>
    /// Query SIM card status
    /// </summary>
    /// <returns>True if sim status is OK</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.System)]
    public sealed class ReadSimCardStatusQuery : Query<bool>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Both values go to the SIM proxy unchanged; both default to 1 when omitted.
        /// </summary>
        private readonly int slotNumber;
        private readonly int ifType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadSimCardStatusQuery"/> class.
        /// </summary>
        /// <param name="slotNumber">The slot index of a SIM card. Set -1</param>
        /// <param name="ifType">Interface type, Set 1</param>
        public ReadSimCardStatusQuery(int slotNumber = 1, int ifType = 1)
        {
            this.slotNumber = slotNumber;
            this.ifType = ifType;
        }

        /// <summary>
        /// Execute ReadIsSimCardStatusQuery
        /// </summary>
        /// <returns>True if SIM card status is OK</returns>
        protected override bool ExecuteCore()
        {
            IChiSim simProxy;

            using (Factory.Create(out simProxy))
            {
                int simStatus = simProxy.GetDualSimStatus(this.slotNumber, this.ifType);

                // Zero is the only success value, so this query returns true or throws and never
                // returns false.
                if (simStatus == 0)
                {
                    return true;
                }
                else
                {
                    // The nonzero device status becomes the exception reason unchanged.
                    throw new DeviceTestResponseException((DeviceTestErrorReason)simStatus);
                }
            }
        }
    }
}
