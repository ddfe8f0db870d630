namespace Nokia.Chi.Product.UserInterface
{
    using System;

    /// <summary>
    /// Type of TouchEvent
    /// </summary>
    public class TouchEvent
    {
        /// <summary>
        /// x-axis coordinate
        /// </summary>
        public int Xcordinate;
        /// <summary>
        /// y-axis coordinate
        /// </summary>
        public int Ycordinate;
        /// <summary>
        /// Touch pressure
        /// </summary>
        public int Pressure;
        /// <summary>
        /// Touch state. See <see cref="TouchStates"/>
        /// </summary>
        public TouchStates TouchState;
        /// <summary>
        /// touch-states to indicate the occured touch state
        /// </summary>
        public enum TouchStates
        {
            /// <summary>
            /// to indicate that the event is touch pressed
            /// </summary>
            TouchPressed,
            /// <summary>
            /// to indicate that the event is touch move
            /// </summary>
            TouchMoved,
            /// <summary>
            /// to indicate that the event is touch released
            /// </summary>
            TouchReleased,
        }
    }

    /// <summary>
    /// Type of TouchConfigure
    /// </summary>
    public class TouchConf
    {
        /// <summary>
        /// x max value
        /// </summary>
        public int Xmax;
        /// <summary>
        /// y max value
        /// </summary>
        public int Ymax;
    }
}
