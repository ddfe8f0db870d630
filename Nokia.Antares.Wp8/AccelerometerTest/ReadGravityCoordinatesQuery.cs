/*
 * Runs an accelerometer measurement as an NTA2 block sequence and returns the three gravity values
 * from the response. It builds a converter with the sensor conversions, opens a controller through
 * the injected factory, sends a one-item sequence, then blocks on WaitForResults and casts the
 * first result item. Send and wait each have their own 5 second limit, and every failure inside
 * the using block is rethrown as DeviceTestResponseException.
 */
#region Using Directives
using System;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi;
using Nokia.Chi.Product.Nta2;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.NtaBlockLibrary;

#endregion

namespace Nokia.Antares.Wp8.AccelerometerTest
{
    /// <summary>
    /// MEASURING ACCELERATION on Z, X and Y axes.
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class ReadGravityCoordinatesQuery : Query<Coordinates>
    {
        /// <summary>
        /// The send and wait limits are separate, so these two calls together can block for up to
        /// about 10 seconds.
        /// </summary>
        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(5000);
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(5000);

        [Dependency]
        internal Wp8ComponentsFactory Factory;

        protected override Coordinates ExecuteCore()
        {
            IChiNta2 controller;

            // The sensor converters are registered before the converter is handed to Create along
            // with the controller.
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);

            using (this.Factory.Create(out controller, converter))
            {
                try
                {
                    var request = new AccelerometerUnitMeasureRequest() { Time = 100 };

                    var seq = new BlockSequence();
                    var item = new BlockItem("AccelerometerUnitMeasureRequest", request);
                    seq.Items.Add(item);

                    // Only TestStarted counts as a successful send; the raw status number is cast
                    // to DeviceTestErrorReason for both the exception and its message.
                    var sendResult = controller.SendSequenceRequest(seq, SendTimeout);
                    var status = (DeviceTestErrorReason)sendResult.Status;
                    if (status != DeviceTestErrorReason.TestStarted)
                    {
                        throw new DeviceTestResponseException(
                            status,
                            string.Format("Invalid sending response: {0}", status.ToString()));
                    }

                    // Success here is status 0, unlike the send step, which expects TestStarted.
                    var result = controller.WaitForResults(WaitTimeout);
                    if (result.Status != 0)
                    {
                        status = (DeviceTestErrorReason)result.Status;
                        throw new DeviceTestResponseException(
                            status,
                            string.Format("Invalid waiting response: {0}", status.ToString()));
                    }

                    // Assumes the first result item holds an AccelerometerUnitMeasureResponse; an
                    // empty list or another subblock type throws, and the catch below wraps that
                    // as well.
                    var response = (AccelerometerUnitMeasureResponse)result.Items[0].SubBlock;

                    return new Coordinates
                        {
                            GravityX = response.GravityX,
                            GravityY = response.GravityY,
                            GravityZ = response.GravityZ,
                        };
                }
                catch (System.Exception e)
                {
                    // This also catches the DeviceTestResponseException thrown above, so callers
                    // get an outer exception with this message prefix whose inner exception keeps
                    // the original status.
                    throw new DeviceTestResponseException(string.Format("ReadGravityCoordinatesQuery failed: {0}", e.Message), e);
                }
            }
        }
    }
}
