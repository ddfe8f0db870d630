namespace Nokia.Antares.Wp8.TouchTest
{
    /// <summary>
    /// This enumeration indicates if an event denotes a touch, a move or a release event
    /// </summary>
    public enum TouchState
    {
        /// <summary>
        /// The event denotes a press event
        /// </summary>
        Pressed = 0,

        /// <summary>
        /// The event denotes a move event
        /// </summary>
        Moved = 1,

        /// <summary>
        /// The event denotes a release event
        /// </summary>
        Released = 2
    }
}
