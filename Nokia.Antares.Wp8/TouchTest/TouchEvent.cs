using Nokia.Chi.Product.UserInterface;

namespace Nokia.Antares.Wp8.TouchTest
{
    /// <summary>
    /// Represents touch event with its location and pressure
    /// </summary>
    public class TouchEvent : TouchCoordinates
    {
        /// <summary>
        /// Pressure applied on touchpad
        /// </summary>
        public int Pressure { get; internal set; }

        /// <summary>
        /// State of touch event
        /// </summary>
        public TouchState TouchState { get; internal set; }
    };
}
