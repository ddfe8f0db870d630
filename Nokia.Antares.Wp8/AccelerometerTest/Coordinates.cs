namespace Nokia.Antares.Wp8.AccelerometerTest
{
    /// <summary>
    /// Stores accelerometer measured coordinates.
    /// </summary>
    public class Coordinates
    {
        /// <summary>
        /// Values are copied unchanged from the device response by the queries that create this.
        /// </summary>
        public double GravityX { get; set; }

        public double GravityY { get; set; }

        public double GravityZ { get; set; }
    }
}
