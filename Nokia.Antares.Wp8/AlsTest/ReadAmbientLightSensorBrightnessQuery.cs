/*
 * Measures ambient light as an NTA2 block sequence and returns the response's UnitData. The caller
 * chooses the measurement time, which defaults to 200. ExecuteCore builds a converter with the
 * sensor conversions, opens a controller from the injected factory, sends a one-item
 * ALSUnitMeasurementRequest and waits for the result. Send and wait each allow 5 seconds; a bad
 * status from either throws DeviceTestResponseException, and other exceptions pass through
 * unwrapped.
 */
#region Using Directives
using System;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.CameraTest;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi;
using Nokia.Chi.Product.Nta2;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.NtaBlockLibrary;

#endregion

namespace Nokia.Antares.Wp8.AlsTest
{
    /// <summary>
    /// Reads the ambient light sensor brightness in units.
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class ReadAmbientLightSensorBrightnessQuery : Query<uint>
    {
        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(5000);
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(5000);
        private readonly ushort measurementTime;

        [Dependency()]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Callers may omit the time. Whatever value is given is copied into every request this
        /// instance sends.
        /// </summary>
        public ReadAmbientLightSensorBrightnessQuery(ushort measurementTime = 200)
        {
            this.measurementTime = measurementTime;
        }

        protected override uint ExecuteCore()
        {
            IChiNta2 controller;
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);

            using (this.Factory.Create(out controller, converter))
            {
                var request = new ALSUnitMeasurementRequest() { Time = measurementTime };

                var seq = new BlockSequence();
                var item = new BlockItem("brightnessMeasurement", request);
                seq.Items.Add(item);

                // A send counts as started only when its status is TestStarted; any other value is
                // cast to DeviceTestErrorReason and becomes the exception's status.
                var sendResult = controller.SendSequenceRequest(seq, SendTimeout);
                var status = (DeviceTestErrorReason)sendResult.Status;
                if (status != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(
                        status, 
                        string.Format("ALSUnitMeasurementRequest(SendSequenceRequest): Not OK status received: {0}", status.ToString()));
                }

                // This wait limit stays at 5 seconds whatever measurementTime is, unlike the audio
                // commands, which add their duration to the wait.
                var result = controller.WaitForResults(WaitTimeout);
                if (result.Status != 0)
                {
                    status = (DeviceTestErrorReason)result.Status;
                    throw new DeviceTestResponseException(
                        status,
                        string.Format("ALSUnitMeasurementRequest(WaitForResults): Not OK status received: {0}", status.ToString()));
                }

                // The first result item must be an ALSUnitMeasurementResponse; an empty result or
                // another type throws without being wrapped.
                var response = (ALSUnitMeasurementResponse)result.Items[0].SubBlock;

                return response.UnitData;
            }
        }
    }
}
