/*
 * Calibrates the ambient light sensor against a caller-given reference brightness and returns a
 * decimal coefficient read from the device's reply. ExecuteCore turns the reference into four
 * little-endian bytes and wraps them in one calibration point of an ALSCalibrateRequest. It sends
 * that as a one-item block sequence, waits for results and hands the response's raw CalibData to
 * ConvertToCalibrationCoefficient. The class derives from Query<decimal>, so the coefficient is
 * the query's result.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Nokia.Antares.Query;
using Nokia.Antares.Wp8.Exception;
using Nokia.Chi;
using Nokia.Chi.Product.Camera;
using Nokia.Chi.Product.Nta2;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.NtaBlockLibrary;

#endregion

namespace Nokia.Antares.Wp8.AlsTest
{
    /// <summary>
    /// Returns calibration coefficient for ambient light sensor.
    /// </summary>
    [PhoneMode(PhoneMode.ChiMode)]
    [Wp8Contract]
    public sealed class CalibrateAmbientLightSensorCommand : Query<decimal>
    {
        /// <summary>
        /// Both limits are 50 seconds, ten times those of the other sensor queries, so a stalled
        /// device can hold the caller for up to about 100 seconds.
        /// </summary>
        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(50000);
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(50000);
        /// <summary>
        /// Set once by the constructor, so every run of this instance sends the same reference
        /// value.
        /// </summary>
        private readonly uint brightness;

        [Dependency()]
        internal Wp8ComponentsFactory Factory;

        public CalibrateAmbientLightSensorCommand(uint referenceBrightness)
        {
            this.brightness = referenceBrightness;
        }

        protected override decimal ExecuteCore()
        {
            IChiNta2 controller;
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);

            using (this.Factory.Create(out controller, converter))
            {
                // The reference is sent as four bytes, least significant first; for example, 300
                // (0x12C) becomes 2C 01 00 00.
                List<byte> brightnessData = new List<byte>(GetByteTableFromUInt32(this.brightness));
                var request = new ALSCalibrateRequest();
                // Only one calibration point is sent, of the DarknessTable type, and it carries
                // the four reference bytes.
                request.SensorCalibPoints.Add(new ALSPoint(ALScalibPointType.DarknessTable, 500, 4, brightnessData));

                var seq = new BlockSequence();
                var item = new BlockItem("ALSCalibrateRequest", request);
                seq.Items.Add(item);

                // A send must report TestStarted and a wait must report 0, or a
                // DeviceTestResponseException carrying the cast status is thrown; other exceptions
                // here pass through unwrapped.
                var sendResult = controller.SendSequenceRequest(seq, SendTimeout);
                var status = (DeviceTestErrorReason)sendResult.Status;
                if (status != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(
                        status, 
                        string.Format("ALSCalibrateRequest(SendSequenceRequest): Not OK status received: {0}", status.ToString()));
                }

                var result = controller.WaitForResults(WaitTimeout);
                if (result.Status != 0)
                {
                    status = (DeviceTestErrorReason)result.Status;
                    throw new DeviceTestResponseException(
                        status,
                        string.Format("ALSCalibrateRequest(WaitForResults): Not OK status received: {0}", status.ToString()));
                }

                // Assumes the first result item is an ALSCalibrateResponse; an empty result or
                // another type makes the index or the cast throw.
                var response = (ALSCalibrateResponse)result.Items[0].SubBlock;

                decimal brightnessCoefficient = ConvertToCalibrationCoefficient(response.CalibData);

                return brightnessCoefficient;
            }
        }

        /// <summary>
        /// BitConverter.GetBytes follows the machine's byte order, so the array is reversed on a
        /// big-endian machine and always comes out least significant byte first.
        /// </summary>
        private static byte[] GetByteTableFromUInt32(uint value)
        {
            byte[] data = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }

            return data;
        }

        /// <summary>
        /// Reads the bytes at offsets 36 to 39 as a single-precision float in the machine's byte
        /// order and widens it to decimal. CalibData shorter than 40 bytes makes BitConverter
        /// throw, and a NaN or infinite float makes Convert.ToDecimal throw OverflowException.
        /// </summary>
        private static decimal ConvertToCalibrationCoefficient(List<byte> rawData)
        {
            return System.Convert.ToDecimal(BitConverter.ToSingle(rawData.ToArray(), 36));
        }
    }
}
