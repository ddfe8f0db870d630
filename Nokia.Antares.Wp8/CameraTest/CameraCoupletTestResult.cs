namespace Nokia.Antares.Wp8.CameraTest
{
    /// <summary>
    /// Contains camera couplet test data.
    /// </summary>
    public class CameraCoupletTestResult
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
        /// Major couplet border.
        /// </summary>
        public int MajorCoupletBorder { get; internal set; }

        /// <summary>
        /// Major couplet centre.
        /// </summary>
        public int MajorCoupletCentre { get; internal set; }

        /// <summary>
        /// Minor couplet border.
        /// </summary>
        public int MinorCoupletBorder { get; internal set; }

        /// <summary>
        /// Minor couplet centre.
        /// </summary>
        public int MinorCoupletCentre { get; internal set; }
    }
}
