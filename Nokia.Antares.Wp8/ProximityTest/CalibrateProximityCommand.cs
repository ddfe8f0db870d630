namespace Nokia.Antares.Wp8.ProximityTest
{
    using Nokia.Antares.Command;
    using Nokia.Antares.Wp8.Exception;
    using Nokia.Chi.Product.Nta2;
    using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
    using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
    using Nokia.NtaBlockLibrary;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// This command calibrates proximity sensor. Phone must be in Active mode to perform calibration.
    /// Calibration taking 1-2 seconds.
    /// </summary>
    /// <returns>Dictionary with all calibration values</returns>
    [Wp8Contract]
    [PhoneMode(PhoneMode.System)]
    public sealed class CalibrateProximityCommand : Command<Dictionary<string, string>>
    {
        /// <summary>
        /// Maximum allowed time for send command over NTA.
        /// </summary>
        private static readonly TimeSpan SendTimeout = TimeSpan.FromMilliseconds(50000);

        /// <summary>
        /// Maximum allowed time for wait command results over NTA.
        /// </summary>
        private static readonly TimeSpan WaitTimeout = TimeSpan.FromMilliseconds(50000);

        /// <summary>
        /// The factory for creating components.
        /// </summary>
        [Dependency]
        internal Wp8ComponentsFactory Factory;

        /// <summary>
        /// Perform calibration of proximity sensor.
        /// </summary>
        /// <returns>Dictionary with all calibration values as a strings</returns>
        protected override Dictionary<string, string> ExecuteCore()
        {
            IChiNta2 nta2Proxy;

            // The sensor conversions are registered before the proxy is created, so it can encode
            // the calibrate request and decode its response.
            IsiConverter converter = new IsiConverter();
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);

            using (Factory.Create(out nta2Proxy, converter))
            {
                // Create request block
                ProximityCalibrateRequest proximityCalibrateRequest = new ProximityCalibrateRequest();

                var calibrationPoint = new ProximityCalibrationPoint
                {
                    PointType = ProxCalibPointType.TEST_NTA_SENSOR_PROXIMITY_REFLECTOR_ON,
                    Time = 2000,
                    Size = 0
                };

                // Only one calibration point is sent.
                proximityCalibrateRequest.SensorCalibPoints.Add(calibrationPoint);

                // Pass the block to NTA adaptation
                BlockSequence request = new BlockSequence();
                BlockItem requestItem = new BlockItem("ProximityCalibrateRequest", proximityCalibrateRequest);
                request.Items.Add(requestItem);

                BlockResponse response = nta2Proxy.SendSequenceRequest(request, SendTimeout);
                // Any status is cast. A value outside the enum keeps its number and prints as that
                // number.
                DeviceTestErrorReason result = (DeviceTestErrorReason)response.Status;
                // The send must answer TestStarted (0x5F). Any other status, Passed included,
                // counts as failure.
                if (result != DeviceTestErrorReason.TestStarted)
                {
                    throw new DeviceTestResponseException(result, string.Format(
                        "ProximityCalibrateRequest(SendSequenceRequest): Not OK status received: {0}", result.ToString()));
                }

                // The result wait, by contrast, must answer 0 for success.
                response = nta2Proxy.WaitForResults(WaitTimeout);
                if (response.Status != 0)
                {
                    result = (DeviceTestErrorReason)response.Status;
                    throw new DeviceTestResponseException(result, string.Format(
                        "ProximityCalibrateRequest(WaitForResults): Not OK status received: {0}", result.ToString()));
                }

                // This assumes a block sequence whose first item holds the calibrate response.
                // Anything else makes these casts or the index throw.
                var responseBlockSequence = (BlockSequence)response;
                var proximityCalibrateResponse = (ProximityCalibrateResponse)responseBlockSequence.Items[0].SubBlock;
                return ParseCalibrationData(proximityCalibrateResponse.CalibData);
            }
        }

        /// <summary>
        /// Parses calibration data.
        /// </summary>
        /// <param name="calibrationData">The calibration data.</param>
        /// <returns>Dictionary containing calibration values based on Alphamon or Betamon</returns>
        private static Dictionary<string, string> ParseCalibrationData(List<byte> calibrationData)
        {
            // The length selects the layout: 48 bytes is Alphamon and 52 is Betamon. Any other
            // length throws with no Reason set.
            if (calibrationData.Count == 48)
            {
                return ParseAlphamonCalibrationData(calibrationData);
            }

            if (calibrationData.Count == 52)
            {
                return ParseBetamonCalibrationData(calibrationData);
            }

            string message = string.Format("Returned proximity calibration data is incorrect and can't be parsed.");
            throw new DeviceTestResponseException(message);
        }

        /// <summary>
        /// Parses the betamon calibration data.
        /// </summary>
        /// <param name="calibrationData">The calibration data.</param>
        /// <returns>Betamon Calibration Data</returns>
        private static Dictionary<string, string> ParseBetamonCalibrationData(List<byte> calibrationData)
        {
            // Bytes 0-3 and 50-51 are not read. Two-byte fields become hex strings and bytes 42-45
            // become decimal numbers. Crosstalk uses bytes 36 and 46.
            var array = calibrationData.ToArray();
            var parsedData = new Dictionary<string, string>
            {
                { "SensorType", "Betamon" },
                { "Manufacturer", GetAsciiString(array, 4, 16) },
                { "Model", GetAsciiString(array, 20, 16) },
                { "NearToFar", GetStringRepresentationOfBytes(array, 36, 2) },
                { "FarToNear", GetStringRepresentationOfBytes(array, 38, 2) },
                { "GainCoefficient", GetStringRepresentationOfBytes(array, 40, 2) },
                { "PulseCount", calibrationData[42].ToString(CultureInfo.InvariantCulture) },
                { "PulseFrequency", calibrationData[43].ToString(CultureInfo.InvariantCulture) },
                { "DutyCycle", calibrationData[44].ToString(CultureInfo.InvariantCulture) },
                { "LedCurrent", calibrationData[45].ToString(CultureInfo.InvariantCulture) },
                { "MarginToCrosstalk", GetStringRepresentationOfBytes(array, 46, 2) },
                { "ThresholdHysteresis", GetStringRepresentationOfBytes(array, 48, 2) },
                { "Crosstalk", ParseCrosstalk(GetUInt16FromByteTable(array, 36), GetUInt16FromByteTable(array, 46)) }
            };
            return parsedData;
        }

        /// <summary>
        /// Parses the alphamon calibration data.
        /// </summary>
        /// <param name="calibrationData">The calibration data.</param>
        /// <returns>Alphamon Calibration Data</returns>
        private static Dictionary<string, string> ParseAlphamonCalibrationData(List<byte> calibrationData)
        {
            // The fields fill bytes 4-47, ending exactly at the 48-byte length. Crosstalk uses
            // bytes 36 and 44.
            var array = calibrationData.ToArray();
            var parsedData = new Dictionary<string, string>
            {
                { "SensorType", "Alphamon" },
                { "Manufacturer", GetAsciiString(array, 4, 16) },
                { "Model", GetAsciiString(array, 20, 16) },
                { "NearToFar", GetStringRepresentationOfBytes(array, 36, 2) },
                { "FarToNear", GetStringRepresentationOfBytes(array, 38, 2) },
                { "PulseCount", GetStringRepresentationOfBytes(array, 40, 2) },
                { "LedDriveStrength", GetStringRepresentationOfBytes(array, 42, 2) },
                { "MarginToCrosstalk", GetStringRepresentationOfBytes(array, 44, 2) },
                { "ThresholdHysteresis", GetStringRepresentationOfBytes(array, 46, 2) },
                { "Crosstalk", ParseCrosstalk(GetUInt16FromByteTable(array, 36), GetUInt16FromByteTable(array, 44)) }
            };
            return parsedData;
        }

        /// <summary>
        /// Parses the crosstalk.
        /// </summary>
        /// <param name="nearToFar">The near to far.</param>
        /// <param name="marginToCrosstalk">The margin to crosstalk.</param>
        /// <returns>Crosstalk</returns>
        /// <exception cref="DeviceTestResponseException">Message AntaresResponseException</exception>
        private static string ParseCrosstalk(ushort nearToFar, ushort marginToCrosstalk)
        {
            // The ushort operands are promoted to int, so the result can be negative: 0x0100 minus
            // 0x0200 gives "-256". Only exactly 1023 throws, as with 1100 minus 77; 1024 passes.
            int crosstalk = nearToFar - marginToCrosstalk;
            if (crosstalk == 1023)
            {
                string message = string.Format("Calculated crosstalk is too high (1023). This indicates that the sensor is probably broken.");
                throw new DeviceTestResponseException(message);
            }

            return crosstalk.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Return a string containing ASCII characters.
        /// </summary>
        /// <param name="byData">Byte array containing the string</param>
        /// <param name="posStringIndex">Offset from the beginning of byData</param>
        /// <param name="stringLenght">Lenght of the string</param>
        /// <returns>ASCII string</returns>
        private static string GetAsciiString(byte[] byData, int posStringIndex, int stringLenght)
        {
            // Bytes above 0x7F decode as '?'. Only NULs at both ends are stripped, and spaces and
            // inner NULs stay.
            string temp = Encoding.ASCII.GetString(byData, posStringIndex, stringLenght);
            return temp.Trim(new char[] { '\0' });
        }

        /// <summary>
        /// Get part of byte array and convert it into String.
        /// </summary>
        /// <param name="byData">Byte array containing the numbers</param>
        /// <param name="position">Position where the value must be copied from</param>
        /// <param name="byteCount">Number of bytes to copied</param>
        /// <returns>String containing the values</returns>
        private static string GetStringRepresentationOfBytes(byte[] byData, int position, int byteCount)
        {
            byte[] temp = new byte[byteCount];
            Array.Copy(byData, position, temp, 0, byteCount);
            // The bytes are reversed only on a little-endian host. There, bytes 12 34 yield
            // "3412"; on a big-endian host they yield "1234".
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp);
            }

            return BitConverter.ToString(temp).Replace("-", string.Empty);
        }

        /// <summary>
        /// Get part of byte array coverted into UInt16.
        /// </summary>
        /// <param name="byData">Byte array containing the numbers</param>
        /// <param name="position">Position where the value must be copied from</param>
        private static ushort GetUInt16FromByteTable(byte[] byData, int position)
        {
            byte[] temp = new byte[2];
            Array.Copy(byData, position, temp, 0, 2);
            // Reversing makes the first byte the high byte on either host, so bytes 12 34 give
            // 0x1234 (4660).
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(temp);
            }

            return BitConverter.ToUInt16(temp, 0);
        }
    }
}
