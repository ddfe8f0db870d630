namespace Nokia.Antares.Wp8.SelfTest
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Selftest;

    /// <summary>
    /// This query reads the self-test description.
    /// </summary>
    /// <returns>Self-test description for selected case</returns>
    /// <exception cref="DeviceTestException">Device is not in expected mode: DeviceTestErrorReason.ChiEngineInTestMode</exception>
    /// <exception cref="DeviceTestResponseException">Device cannot read Self-test description at this moment</exception>
    [PhoneMode(PhoneMode.System)]
    [Wp8Contract]
    public sealed class ReadSelfTestDescriptionQuery : Query<string>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// The id goes to the device unchecked; no range is enforced here.
        /// </summary>
        private readonly int selfTestId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadSelfTestDescriptionQuery"/> class.
        /// </summary>
        /// <param name="selfTestId">The self test identifier.</param>
        public ReadSelfTestDescriptionQuery(int selfTestId)
        {
            this.selfTestId = selfTestId;
        }

        /// <summary>
        /// Execute query
        /// </summary>
        /// <returns>Self-test description in String format</returns>
        protected override string ExecuteCore()
        {
            IChiSelftest selfTestProxy;

            // The description must be read inside this using, because the proxy is disposed when
            // the block ends.
            using (Factory.Create(out selfTestProxy))
            {
                SelftestDescription description =
                    selfTestProxy.ReadSelftestDescription(selfTestId);
                // Only the Description text is returned and the other fields are dropped.
                // ReadSelfTestExtDescriptionQuery returns them all.
                return description.Description;
            }
        }
    }
}
