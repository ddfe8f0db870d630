namespace Nokia.Antares.Wp8.CurrentMeasurement
{
    /// <summary>
    /// Current Measurement test types
    /// </summary>
    public enum CurrentMeasurementTestTypeEnum
    {
        /// <summary>
        /// Display low
        /// </summary>
        DisplayLo,

        /// <summary>
        /// Display high
        /// </summary>
        DisplayHi,

        /// <summary>
        /// Light low
        /// </summary>
        LightLo,

        /// <summary>
        /// Light high
        /// </summary>
        LightHi,

        /// <summary>
        /// Vibrator low
        /// </summary>
        VibraLo,

        /// <summary>
        /// Vibrator high
        /// </summary>
        VibraHi 
    }
}
