namespace Nokia.Antares.Wp8.SelfTest
{
    using Nokia.Antares.Command;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Selftest;

    /// <summary>
    /// This command runs the self-test and returns the result.
    /// </summary>
    /// <returns>Self-test result code</returns>
    [PhoneMode(PhoneMode.System)]
    [Wp8Contract]
    public sealed class RunSelfTestCommand : Command<SelfTestResultCode>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int selfTestId;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunSelfTestCommand"/> class.
        /// </summary>
        /// <param name="selfTestId">The self test identifier.</param>
        public RunSelfTestCommand(int selfTestId)
        {
            this.selfTestId = selfTestId;
        }

        /// <summary>
        /// Execute query
        /// </summary>
        /// <returns>Self-test result code</returns>
        /// <exception cref="DeviceTestResponseException">Device result not retrieved</exception>
        protected override SelfTestResultCode ExecuteCore()
        {
            IChiSelftest selfTestProxy;
            // The proxy is only valid inside this using block, so every value needed from it must
            // be read before the block exits.
            using (Factory.Create(out selfTestProxy))
            {
                ExtendedResultList result = selfTestProxy.ReadExtDetailedTestResults(selfTestId, true);

                // The raw code is cast straight to the enum, so a value with no matching member is
                // returned as a bare number rather than raising an error.
                var selfTestResult = (SelfTestResultCode)result.SelfTestResult;
         
                return selfTestResult;
            }
        }
    }
}
