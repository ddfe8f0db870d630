namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Status of the Custom CWS sensor that can wake up the NTA program for camera tests. 
    /// </summary>
    public enum CameraWakeUpSensorStatus
    {
        /// <summary>
        /// Camera cover is closed.
        /// </summary> 
        Closed,

        /// <summary>
        /// Camera cover is open.
        /// </summary>
        Open,

        /// <summary>
        /// The sensor sees indoor light.
        /// </summary>
        IndoorLight,

        /// <summary>
        /// The sensor sees daylight or dark.
        /// </summary>
        DaylightOrDark
    }
}
