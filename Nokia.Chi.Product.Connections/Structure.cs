namespace Nokia.Chi.Product.Connections
{
    /// <summary>
    /// SwitchID enumerator for SwitchStateRead request
    /// </summary>
    public enum SwitchID
    {
        /// <summary>
        /// ID for memory card status
        /// </summary>
        MemoryCardSwitch = 0x800,

        /// <summary>
        /// ID for camera wake up sensor
        /// </summary>
        CameraWakeUpSensor = 0x1000,

        /// <summary>
        /// ID for WLC sleeve detection
        /// </summary>
        WlcSleeveDetect = 0x2000
    }

    /// <summary>
    /// Status variable for SwitchStateRead return struct
    /// </summary>
    public struct SwitchStateInfoStruct
    {
        /// <summary>
        /// Switch ID
        /// </summary>
        public int SwitchId;

        /// <summary>
        /// Current status of the switch, disbled/enabled
        /// </summary>
        public bool Status;
    }

    /// <summary>
    /// Supported switches read return value struct
    /// </summary>
    public struct SupportedSwitches
    {
        /// <summary>
        /// Switch ID of the supported switch.
        /// </summary>
        public int SwitchId;
    }
}
