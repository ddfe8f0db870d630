namespace Nokia.Antares.Wp8.SelfTest
{
    using Nokia.Antares.Command;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Selftest;
    using System.Collections.Generic;

    /// <summary>
    /// This command runs the self-test and returns the result.
    /// </summary>
    /// <returns>Self-test result</returns>
    [PhoneMode(PhoneMode.System)]
    [Wp8Contract]
    public sealed class RunSelfTestExtResultCommand : Command<SelfTestExtResult>
    {
        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        private readonly int selfTestId;

        /// <summary>
        /// Initializes a new instance of the <see cref="RunSelfTestExtResultCommand"/> class.
        /// </summary>
        /// <param name="selfTestId">The self test identifier.</param>
        public RunSelfTestExtResultCommand(int selfTestId)
        {
            this.selfTestId = selfTestId;
        }

        /// <summary>
        /// Execute query
        /// </summary>
        /// <returns>Self-test result with extended result data</returns>
        /// <exception cref="DeviceTestResponseException">Device result not retrieved</exception>
        protected override SelfTestExtResult ExecuteCore()
        {
            IChiSelftest selfTestProxy;
            using (Factory.Create(out selfTestProxy))
            {
                // This is the same device call RunSelfTestCommand makes, so both commands see the
                // same result code for a given selfTestId.
                ExtendedResultList result = selfTestProxy.ReadExtDetailedTestResults(selfTestId, true);

                    // Each extended item is copied into SelfTestExtData in the order the device
                    // returned it. An empty extendedResultData gives an empty ExtResultData, not
                    // null.
                    List<SelfTestExtData> dataCollection = new List<SelfTestExtData>();

                    foreach (ExtDataItems extDataItem in result.extendedResultData)
                    {
                        dataCollection.Add(new SelfTestExtData()
                        {
                            DataString = extDataItem.detailDataString,
                            DataValues = extDataItem.detailedDataValues
                        });
                    }
                // The result code is cast the same way as in RunSelfTestCommand, so an undefined
                // code passes through as a bare number.
                var selfTestExtResult = new SelfTestExtResult()
                {
                    Result = (SelfTestResultCode)result.SelfTestResult,
                    ExtResultData = dataCollection
                };
                return selfTestExtResult;
            }
        }
    }
}
