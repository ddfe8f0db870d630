namespace Nokia.Antares.Wp8.ProximityTest
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Nta2;
    using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
    using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
    using Nokia.NtaBlockLibrary;
    using System;

    /// <summary>
    /// This command reads only the current proximity sensor status.
    /// </summary>
    /// <returns>True if sensor is covered, False if sensor is uncovered.</returns>
    [PhoneMode(PhoneMode.System)]
    [Wp8Contract]
    public sealed class ReadProximitySensorCoveredQuery : Query<bool>
    {
        /// <summary>
        /// Maximum allowed time for sending Antares command
        /// </summary>
        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(5000);

        /// <summary>
        /// Maximum allowed time for waiting Antares  results.
        /// </summary>
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(5000);

        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Execute query
        /// </summary>
        /// <returns>Current proximity sensor status: true = Sensor covered, false = No object on sensor</returns>
        protected override bool ExecuteCore()
        {
            // The proxy is declared outside the using so Factory.Create can fill it; it is
            // disposed when the using block ends.
            IChiNta2 nta2Proxy;

            // The converter is passed into Factory.Create, so both converter sets must be
            // registered before the proxy is created.
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);

            using (Factory.Create(out nta2Proxy, converter))
            {
                // Create request block
                ProximityUnitMeasureRequest propxUnitesureRequest = new ProximityUnitMeasureRequest
                {
                    Time = 200
                };

                // Pass the block to NTA adaptation
                BlockSequence request = new BlockSequence();
                BlockItem requestItem = new BlockItem("ProximityUnitRequest", propxUnitesureRequest);
                request.Items.Add(requestItem);

                // Send must report TestStarted. Any other status throws before results are
                // awaited.
                BlockResponse response = nta2Proxy.SendSequenceRequest(request, SendTimeout);
                DeviceTestErrorReason result = (DeviceTestErrorReason)response.Status;
                if (result != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(result, string.Format(
                        "ProximityUintMeasureRequest(SendSequenceRequest): Not OK status received: {0}", result.ToString()));
                }

                // Send and wait each get 5000 ms, so a slow device can take up to 10 s in total.
                response = nta2Proxy.WaitForResults(WaitTimeout);
                // Unlike the send step, success here is status 0, so the two checks must not be
                // merged.
                if (response.Status != 0)
                {
                    result = (DeviceTestErrorReason)response.Status;
                    throw new DeviceTestResponseException(result, string.Format(
                        "ProximityUintMeasureRequest(WaitForResults): Not OK status received: {0}", result));
                }

                // The result is expected to be a BlockSequence whose first item carries the
                // measure response; any other shape makes the cast or the index throw.
                var responseBlockSequence = (BlockSequence)response;
                var proximityUnitMeasureResponse = (ProximityUnitMeasureResponse)responseBlockSequence.Items[0].SubBlock;

                // status: true if covered, false if not
                const int CoveredStatusValue = 1;
                // Only SensorStatus 1 means covered; every other value returns false.
                return proximityUnitMeasureResponse.SensorStatus == CoveredStatusValue;
            }
        }
    }
}
