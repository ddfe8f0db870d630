using System;

namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// Returned by value from CalibrateGyroscope, so each caller holds its own copy. Every field is
    /// a raw Int32, and no unit or scale is defined here. A default instance has every field zero,
    /// including CalibrationStatus. Do not read a zero status as a result without knowing the call
    /// actually returned.
    /// </summary>
    public struct GyroscopeCalibData
    {
        public Int32 CalibrationStatus;
        public Int32 OffsetSampleX;
        public Int32 OffsetSampleY;
        public Int32 OffsetSampleZ;
        public Int32 OffsetSampleStDevX;
        public Int32 OffsetSampleStDevY;
        public Int32 OffsetSampleStDevZ;
        public Int32 SampleCount;
        public Int32 Temperature;
    };

    /// <summary>
    /// Network information structure
    /// </summary>
    public struct NetworkInfo
    {
        /// <summary>
        /// Response Status
        /// </summary>
        public int ResponseStatus;

        /// <summary>
        /// Modem Id.
        /// </summary>
        public int ModemId;

        /// <summary>
        /// Mobile Network Code (MNC) 
        /// </summary>
        public int InfoMnc;

        /// <summary>
        /// Mobile Country Code (MCC) 
        /// </summary>
        public int InfoMcc;

        /// <summary>
        /// Network band information
        /// </summary>
        public NetworkBandInfo NetBandInfo;

        /// <summary>
        /// Signal strength
        /// </summary>
        public int SignalStrenght;

        /// <summary>
        /// SNRS strenght 
        /// </summary>
        public int SnrsStrenght;
    };

    /// <summary>
    /// RF through GPS follow the same order as the BootUpIdentifiers bits 0x1 to 0x10. With Res6 to
    /// Res16 after them, there are sixteen flags besides ResponseMsgFailed. Keep this order when
    /// renaming reserved fields. A default instance has every flag false.
    /// </summary>
    public struct BootUpStatus
    {
        public bool ResponseMsgFailed;
        public bool RF;
        public bool WLAN;
        public bool BT;
        public bool FM;
        public bool GPS;
        public bool Res6;
        public bool Res7;
        public bool Res8;
        public bool Res9;
        public bool Res10;
        public bool Res11;
        public bool Res12;
        public bool Res13;
        public bool Res14;
        public bool Res15;
        public bool Res16;
    };

    /// <summary>
    /// Thermal zone information structure
    /// </summary>
    public struct ThermalZone
    {
        /// <summary>
        /// Name of the thermal zone
        /// </summary>
        public string Name;

        /// <summary>
        /// Temperature
        /// </summary>
        public int Temp;
    }

    /// <summary>
    /// Test status data structure
    /// </summary>
    public struct DeviceStatus
    {
        /// <summary>
        /// Device Mode State
        /// </summary>
        public DeviceMode DeviceMode;
        /// <summary>
        /// Test server connection status.
        /// </summary>
        public int ConnectionStatus;
        /// <summary>
        /// Product serial number.
        /// </summary>
        public string Psn;
        /// <summary>
        /// Test server version.
        /// </summary>
        public string TestServerVersion;
        /// <summary>
        /// Test server release date in UTC.
        /// </summary>
        public DateTime ReleaseDate;
        /// <summary>
        /// Test server version comment.
        /// </summary>
        public string TestServerVersionComment;
    }

    /// <summary>
    /// Trace log information structure
    /// </summary>
    public struct LogFile
    {
        /// <summary>
        /// Log file name
        /// </summary>
        public string LogFileName;
        /// <summary>
        /// Log file size
        /// </summary>
        public Int64 LogFileSize;
    }

    /// <summary>
    /// State data structure
    /// </summary>
    public struct DeviceState
    {
        /// <summary>
        /// Device Current Mode State
        /// </summary>
        public DeviceMode CurrentState;
        /// <summary>
        /// Device Target Mode State
        /// </summary>
        public DeviceMode TargetState;
    }
}
