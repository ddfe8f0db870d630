/*
 * Reads raw proximity sensor bytes over an NTA2 proxy in two stages. It sends one
 * ProximityRawMeasureRequest block with Time 2000 and requires the send status to be TestStarted.
 * It then waits for results and requires a status of 0. Finally it takes the first response item
 * as a ProximityRawMeasureResponse and returns its raw bytes in reversed order as a read-only
 * collection.
 */
namespace Nokia.Antares.Wp8.ProximityTest
{
    using Nokia.Antares.Query;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Nta2;
    using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
    using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
    using Nokia.NtaBlockLibrary;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// This query is used to read the proximity raw data hex values. Phone must be on calibration mode.
    /// </summary>
    /// <returns>Proximity raw data</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.System)]
    public sealed class ReadProximitySensorRawDataQuery : Query<ReadOnlyCollection<byte>>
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
        /// <returns>Proximity raw data</returns>
        protected override ReadOnlyCollection<byte> ExecuteCore()
        {
            IChiNta2 nta2Proxy;

            // The sensors subblock and response converters are registered before the proxy is
            // created, because the proxy uses this converter to map both the request block and the
            // reply.
            var converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);

            // The proxy is disposed when the using block ends, on the normal return and on every
            // throw below.
            using (Factory.Create(out nta2Proxy, converter))
            {
                // Create request block
                var proximityRawRequest = new ProximityRawMeasureRequest
                {
                    Time = 2000
                };

                // Pass the block to NTA adaptation
                var request = new BlockSequence();
                var requestItem = new BlockItem("ProximityRawRequest", proximityRawRequest);
                request.Items.Add(requestItem);

                // The send only starts the test, so success here means TestStarted; the measured
                // data arrives through the later WaitForResults call.
                BlockResponse response = nta2Proxy.SendSequenceRequest(request, SendTimeout);
                DeviceTestErrorReason result = (DeviceTestErrorReason)response.Status;
                if (result != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(result, string.Format(
                        "ProximityRawMeasureRequest(SendSequenceRequest): Not OK status received: {0}", result.ToString()));
                }

                response = nta2Proxy.WaitForResults(WaitTimeout);
                // Unlike the send stage, the result stage succeeds only when the status is 0; any
                // other value is cast to the error reason and thrown.
                if (response.Status != 0)
                {
                    result = (DeviceTestErrorReason)response.Status;
                    throw new DeviceTestResponseException(result, string.Format(
                        "ProximityRawMeasureRequest(WaitForResults): Not OK status received: {0}", result.ToString()));
                }

                var responseBlockSequence = (BlockSequence)response;
                // Only the first item of the sequence is read; any further items are ignored.
                var proximityRawMeasureResponse = (ProximityRawMeasureResponse)responseBlockSequence.Items[0].SubBlock;

                var rawData = proximityRawMeasureResponse.RawData;

                // List.Reverse works in place, so bytes [1, 2, 3] become [3, 2, 1].
                rawData.Reverse();

                // AsReadOnly wraps the reversed list without copying it.
                return rawData.AsReadOnly();
            }
        }
    }
}
