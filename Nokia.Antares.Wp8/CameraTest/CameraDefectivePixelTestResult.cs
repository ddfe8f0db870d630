namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Contains camera defective pixels test data.
    /// </summary>
    public class CameraDefectivePixelTestResult
    {
        /// <summary>
        /// Total pixel count.
        /// </summary>
        public int TotalPixels { get; internal set; }

        /// <summary>
        /// Camera exposure time in milliseconds.
        /// </summary>
        public int ExposureTime { get; internal set; }

        /// <summary>
        /// Count of blue dead pixels.
        /// </summary>
        public int BlueDeadPixels { get; internal set; }

        /// <summary>
        /// Count of blue weak pixels.
        /// </summary>
        public int BlueWeakPixels { get; internal set; }

        /// <summary>
        /// Count of green blue dead pixels.
        /// </summary>
        public int GreenBlueDeadPixels { get; internal set; }

        /// <summary>
        /// Count of green blue weak pixels.
        /// </summary>
        public int GreenBlueWeakPixels { get; internal set; }

        /// <summary>
        /// Count of green red dead pixels.
        /// </summary>
        public int GreenRedDeadPixels { get; internal set; }

        /// <summary>
        /// Count of green red weak pixels.
        /// </summary>
        public int GreenRedWeakPixels { get; internal set; }

        /// <summary>
        /// Count of red dead pixels.
        /// </summary>
        public int RedDeadPixels { get; internal set; }

        /// <summary>
        /// Count of red weak pixels.
        /// </summary>
        public int RedWeakPixels { get; internal set; }
    }
}
