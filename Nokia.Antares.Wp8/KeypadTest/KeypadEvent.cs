namespace Nokia.Antares.Wp8.KeypadTest
{
    /// <summary>
    /// Event object that stores the events of keypads
    /// </summary>
    public class KeypadEvent
    {
        /// <summary>
        /// Gets the keyboard event.
        /// </summary>
        /// <value>The keypad state.</value>
        public KeypadState KeypadState { get; internal set; }
        /// <summary>
        /// Gets the key code.
        /// </summary>
        /// <value>The key code.</value>
        public WindowsPhoneKeyCode KeyCode { get; internal set; }
    }
}
