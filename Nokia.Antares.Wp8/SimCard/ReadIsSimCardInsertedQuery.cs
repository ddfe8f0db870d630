namespace Nokia.Antares.Wp8.SimCard
{
    using Nokia.Antares.Query;
    using Nokia.Chi.Product.Sim;

    /// <summary>
    /// Query whether SIM card is inserted
    /// </summary>
    /// <returns>True if sim inserted</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.System)]
    public sealed class ReadIsSimCardInsertedQuery : Query<bool>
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
        /// Initializes a new instance of the <see cref="ReadIsSimCardInsertedQuery"/> class.
        /// </summary>
        /// <param name="slotNumber">The slot index of a SIM card. Set -1</param>
        /// <param name="ifType">Interface type, Set 1</param>
        public ReadIsSimCardInsertedQuery(int slotNumber = 1, int ifType = 1)
        {
            this.slotNumber = slotNumber;
            this.ifType = ifType;
        }

        /// <summary>
        /// Execute ReadIsSimCardInsertedQuery
        /// </summary>
        /// <returns>True if SIM card inserted</returns>
        protected override bool ExecuteCore()
        {
            IChiSim simProxy;

            using (Factory.Create(out simProxy))
            {
                // The device answer is returned as is, with no status check, so false means not
                // inserted rather than an error.
                return simProxy.IsSimInserted(this.slotNumber, this.ifType);
            }
        }
    }
}
