using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Chi.Connectivity;

namespace Nokia.Chi.Product.Sensors
{
    /// <summary>
    /// A struct, so every copy is independent; a default value has all offsets, deviations,
    /// coefficients, TemperatureDelta and SampleCount at zero.
    /// </summary>
    public struct GyroscopeCalibrationData
    {
        /// <summary>
        /// Gyroscope X-axis offset sample average
        /// </summary>
        public int XOffsetSample;
        /// <summary>
        /// Gyroscope Y-axis offset sample average
        /// </summary>
        public int YOffsetSample;
        /// <summary>
        /// Gyroscope Z-axis offset sample average
        /// </summary>
        public int ZOffsetSample;
        /// <summary>
        /// Gyroscope X-axis offset sample standard deviation
        /// </summary>
        public int XOffsetSampleStDev;
        /// <summary>
        /// Gyroscope Y-axis offset sample standard deviation
        /// </summary>
        public int YOffsetSampleStDev;
        /// <summary>
        /// Gyroscope Z-axis offset sample standard deviation
        /// </summary>
        public int ZOffsetSampleStDev;
        public int Temperature;
        /// <summary>
        /// Gyroscope X-axis temperature coefficient.
        /// Temperature coefficient linear model applied z-axis gyro measurement values。
        /// A constant unit in 1/1000*dps/C。
        /// </summary>
        public int XTempCoeffisient;
        /// <summary>
        /// Gyroscope Y-axis temperature coefficient
        /// Please refer to XTempCoeffisient
        /// </summary>
        public int YTempCoeffisient;
        /// <summary>
        /// Gyroscope Z-axis temperature coefficient
        /// Please refer to XTempCoeffisient
        /// </summary>
        public int ZTempCoeffisient;
        /// <summary>
        /// Gyroscope temperature delta between system startup and calibration start.
        /// Must be submitted whenever the device power cycles, or the system is reboots and loses temperature sensor data.
        /// </summary>
        public int TemperatureDelta;
        /// <summary>
        /// Gyroscope samples
        /// </summary>
        public uint SampleCount;
    }
    /// <summary>
    /// Holds one calibration data point with its status; GyroscopeCalibrationDataList holds many
    /// points under a single status.
    /// </summary>
    public struct GyroscopeCalibrationDataItem
    {
        public int CalibrationStatus;
        public GyroscopeCalibrationData GyroscopeCalibrationDataPoint;
    }
    public struct GyroscopeCalibrationDataList
    {
        public int CalibrationStatus;
        /// <summary>
        /// The list is a reference inside a struct: copies of this struct share one list, and a
        /// default value holds null.
        /// </summary>
        public List<GyroscopeCalibrationData> GyroscopeCalibrationDataPoints;
    }
    public struct GyroscopeValue
    {
        public int ValueReadStatus;
        /// <summary>
        /// Angular rate along the x axis.
        /// </summary>
        public int XSample;
        /// <summary>
        /// Angular rate along the y axis.
        /// </summary>
        public int YSample;
        /// <summary>
        /// Angular rate along the z axis
        /// </summary>
        public int ZSample;
    }
    public struct AlsIrradianceCalibrationResult
    {
        public int CalibrationStatus;
        /// <summary>
        /// Calibration coefficient
        /// </summary>
        public uint CalibrationCoefficientMaster;
        /// <summary>
        /// RawVisibleLight measurement
        /// </summary>
        public uint RawVisibleLight;
        /// <summary>
        /// RAW IR measurement
        /// </summary>
        public uint RawValueIr;
        /// <summary>
        /// ALS value before calibration
        /// </summary>
        public uint AlsValueAfterCalibration;
    }
    /// <summary>
    /// Covered is an alias of Detected, both 1, so they compare equal, a switch cannot list both,
    /// and ToString on 1 may give either name.
    /// </summary>
    public enum ProximitSensorStatus : int { NotDetected = 0, Detected, Covered = Detected };
    /// <summary>
    /// Members start at 1 (White 1, Grey 2, Black 3); the default value 0 names no member.
    /// </summary>
    public enum ProximityReflectorType : int { WhiteReflector = 1, GreyReflector, BlackReflector };
    public struct ProximityCrosstalkCalibrationResult
    {
        public int CalibrationStatus;
        /// <summary>
        /// CrosstalkValue measured with no objects present（the crosstalk value is used to offset sensor prior to range detection）
        /// </summary>
        public uint Crosstalk;
        /// <summary>
        /// ProximityNearToFarRange measured with no objects present
        /// </summary>
        public uint NearToFar;
        /// <summary>
        /// ProximityFarToNearRange measured with no objects present
        /// </summary>
        public uint FarToNear;
    }
    public struct ProximityOffsetCalibrationResult
    {
        public int CalibrationStatus;
        /// <summary>
        /// ProximityCrosstalk measured with no objects present
        /// </summary>
        public uint Crosstalk;
        /// <summary>
        /// OffsetFactor measured with no objects present（The ProximityOffsetFactor is an offset parameter for the sensor detected value）
        /// </summary>
        public uint OffsetFactor;
    }
    public struct ProximityReflectorCalibrationResult
    {
        public int CalibrationStatus;
        /// <summary>
        /// ProximityNearToFarRange measured with objects present
        /// </summary>
        public uint NearToFar;
        /// <summary>
        /// ProximityFarToNearRange measured with objects present
        /// </summary>
        public uint FarToNear;
    }
    public struct BarometerCalibrationResult
    {
        public int CalibrationStatus;
        public uint RawPessure;
        public uint Temperature;
        /// <summary>
        /// Specifies the compensated barometer pressure.
        /// </summary>
        public uint CompensatedPressure;
    }
    public struct ProximityValue
    {
        public int ValueReadStatus;
        public ProximitSensorStatus SensorStatus;
        /// <summary>
        /// Specifies the sum of all elements of the array. The value is 1 if an object is present. 16 count = 100mm distance
        /// </summary>
        public uint RawValue;
    }
    public struct AlsValue
    {
        public int ValueReadStatus;
        /// <summary>
        /// Sensor raw value，need to do compensate for useable lux.
        /// </summary>
        public uint SensorValue;
    }
    public struct BarometerValue
    {
        public int ValueReadStatus;
        public uint RawPessure;
        public uint Temperature;
        public uint CompensatedPressure;
    }
    /// <summary>
    /// Axis values are signed ints, so readings may be negative.
    /// </summary>
    public struct AccelerometerValue
    {
        public int ValueReadStatus;
        public int XAxis;
        public int YAxis;
        public int ZAxis;
    }
    public struct MagnetometerValue
    {
        public int ValueReadStatus;
        public int RawComponentX;
        public int RawComponentY;
        public int RawComponentZ;
        /// <summary>
        /// Calibrated components are short, -32768 to 32767, a narrower range than the int raw
        /// components.
        /// </summary>
        public short CalibratedX;
        public short CalibratedY;
        public short CalibratedZ;
        public int ErrorMargin;
    }

    /// <summary>
    /// Every calibration result and read value carries its own int status field next to its data.
    /// </summary>
    public interface IChiSensors : IInitializable, IReleasable
    {
        /// <summary>
        /// plugin processes haven't received a frame from the client for more seconds, the process will kill self.
        /// </summary>
        long ConfigureTimeout
        {
            // A plain long count, unlike ResponseTimeout, which is a TimeSpan; the two are set
            // separately.
            get;
            set;
        }
        /// <summary>
        /// framework waits for responses in seconds(Timespan)
        /// </summary>
        TimeSpan ResponseTimeout
        {
            get;
            set;
        }
        #region Calibration Functions
        /// <summary>
        /// GyroscopeCalibrationReset
        /// </summary>
        /// <returns>0=Success, 1=Failure</returns>
        int GyroscopeCalibrationReset();
        /// <summary>
        /// This function gets a single gyroscope sample and returns the result as a gyroscope calibration 
        /// data structure consisting of the raw gyroscope values and set of default calibration values.
        /// This function can be used initially with a call to GyroscopeCalibrationOverwrite to populate
        /// the calibration data structure with a set of quiescent values. 
        /// </summary>
        /// <returns>A GyroscopeCalibrationDataStructure containing a set of raw sample values and a set of default calibration values.This information is suitable for use with GyroscopeCalibrationPartial.</returns>
        GyroscopeCalibrationDataItem GyroscopeCalibrationSinglePoint();
        /// <summary>
        /// GyroscopeCalibrationBackroundStart
        /// </summary>
        /// <returns>0=Success, 1=Failure</returns>
        int GyroscopeCalibrationBackroundStart();
        /// <summary>
        /// GyroscopeCalibrationPartial
        /// </summary>
        /// <returns>GyroscopeCalibrationDataStructure containing an intermediate set of calibration values.</returns>
        GyroscopeCalibrationDataItem GyroscopeCalibrationPartial();
        /// <summary>
        /// GyroscopeCalibrationComplete
        /// </summary>
        /// <returns>GyroscopeCalibrationDataStructure containing an overall calibration derived using a partial calibration data.</returns>
        GyroscopeCalibrationDataList GyroscopeCalibrationComplete();
        /// <summary>
        /// targetLux is unsigned, so a negative target cannot be passed.
        /// </summary>
        AlsIrradianceCalibrationResult AlsIrradianceCalibration(uint targetLux);
        /// <summary>
        /// Both the crosstalk and the offset calibration return a Crosstalk value; each result
        /// carries its own.
        /// </summary>
        ProximityCrosstalkCalibrationResult ProximityCrosstalkCalibration(uint targetValue);
        ProximityOffsetCalibrationResult ProximityOffsetCalibration(uint targetValue);
        /// <summary>
        /// reflectorType takes a ProximityReflectorType; distance and reflectivity are signed,
        /// unlike targetValue.
        /// </summary>
        ProximityReflectorCalibrationResult ProximityReflectorCalibration(ProximityReflectorType reflectorType, uint targetValue, int distance, int reflectivity);
        /// <summary>
        /// BarometerCalibration 
        /// </summary>
        /// <param name="ReferencePressure">Reference Pressure(Pa)</param>
        /// <param name="ReferenceTemperature">Reference Temperature(K)</param>
        /// <returns>Calibration status and BarometerCalibrationResult</returns>
        BarometerCalibrationResult BarometerCalibration(uint ReferencePressure, uint ReferenceTemperature);
        #endregion Calibration Functions
        /// <summary>
        /// Reads magnetometer value and stores it
        /// </summary>
        /// <returns>MagnetometerValue</returns>
        MagnetometerValue MagnetometerValueRead();
        /// <summary>
        /// Reads barometer value and stores it
        /// </summary>
        /// <returns>BarometerValue</returns>
        BarometerValue BarometerValueRead();
        /// <summary>
        /// Reads gyroscope value and stores it 
        /// </summary>
        /// <returns>GyroscopeValue</returns>
        GyroscopeValue GyroscopeValueRead();
        /// <summary>
        /// Reads accelerometer value and stores it 
        /// </summary>
        /// <returns>AccelerometerValue</returns>
        AccelerometerValue AccelerometerValueRead();
        /// <summary>
        /// Reads proximity value and stores it 
        /// </summary>
        /// <returns>ProximityValue</returns>
        ProximityValue ProximityValueRead();
        /// <summary>
        /// Reads value and stores it 
        /// </summary>
        /// <returns>AlsValue</returns>
        AlsValue AlsValueRead();
    }
}
