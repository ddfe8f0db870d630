/*
 * Reads one raw ADC value from the battery usage channel by sending a sequence request to a
 * component that the injected factory creates. It registers the converters for the energy
 * management subblocks and responses, sends a single measure request and checks the start status.
 * It then waits for the result, checks its status, and returns the first reading. If either status
 * check fails, it throws a DeviceTestResponseException that carries the status.
 */
using System;
using System.Collections.Generic;
using Nokia.Chi.Product.Nta2;
using Nokia.NtaBlockLibrary;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;

namespace Nokia.Antares.Wp8.CurrentMeasurement
{
    [Wp8Contract]
    [PhoneMode(PhoneMode.Flashing)]
    public sealed class ReadBatteryUsageRawValueQuery : Query<int>
    {
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override int ExecuteCore()
        {
            IChiNta2 ntaComponent;
            // The converter is handed to the factory, so both converter sets are added before
            // Create is called.
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2EMConversions.INta2EMSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2EMConversions.INta2EMResponseSubblocConverters);

            // The component is disposed when the using block ends, including when a status check
            // throws.
            using (Factory.Create(out ntaComponent, converter))
            {
                // Requests the measurement with charging switched off.
                EmAdcRawMeasureRequest emAdcRequest = new EmAdcRawMeasureRequest()
                {
                    ChargeMode = EmChargeMode.ChargingOff,
                    Time = 1000
                };

                // Only one channel is requested, averaged over 10 samples, which is why the
                // response is read at index 0 below.
                List<EmAdcChannelReading> emAdcChannelReadings = new List<EmAdcChannelReading>();
                var em = new EmAdcChannelReading()
                {
                    ADCLogicalChannel = EmAdcLogicalChannel.EmBb11UsageTotalExtPwr,
                    NumOfAverages = 10
                };

                emAdcChannelReadings.Add(em);

                emAdcRequest.AdcChannelReadings = emAdcChannelReadings;

                var sequence = new BlockSequence();
                var blockItem = new BlockItem("BbEmAdcRawMeasureRequest", emAdcRequest);
                sequence.Items.Add(blockItem);

                // Send waits at most SendTimeout (1 s); any status other than TestStarted throws.
                var status = ntaComponent.SendSequenceRequest(sequence, SendTimeout);

                var deviceTestStatus = (DeviceTestErrorReason)status.Status;

                if (deviceTestStatus != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(deviceTestStatus, string.Format("BbEmAdcRawMeasure(SendSequenceRequest): Not OK status received: {0}", deviceTestStatus));
                }

                // Waits up to WaitTimeout (5 s) for the result block.
                var result = ntaComponent.WaitForResults(WaitTimeout);

                if (result.Status != BlockResponse.OK)
                {
                    deviceTestStatus = (DeviceTestErrorReason)result.Status;

                    throw new DeviceTestResponseException(deviceTestStatus, string.Format("BbEmAdcRawMeasure(WaitForResults): Not OK status received: {0}", deviceTestStatus));
                }

                // The result is cast to a block sequence, and its first item holds the measure
                // response.
                var response = (EmAdcRawMeasureResponse)((BlockSequence)result).Items[0].SubBlock;

                var reading = response.AdcReadings[0].AdcResult;

                return reading;
            }
        }

        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(1000);
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(5000);
    }
}
