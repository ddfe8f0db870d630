namespace Nokia.Antares.Wp8.TouchTest
{
    /// <summary>
    /// Represents X and Y coordinates
    /// </summary>
    public class TouchCoordinates
    {
        /// <summary>
        /// X coordinate
        /// </summary>
        public int X { get; internal set; }

        /// <summary>
        /// Y coordinate
        /// </summary>
        public int Y { get; internal set; }
    }
}
