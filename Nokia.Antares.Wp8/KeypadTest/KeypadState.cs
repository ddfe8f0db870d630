namespace Nokia.Antares.Wp8.KeypadTest
{
    /// <summary>
    /// Action done with the keypad key.
    /// </summary>
    public enum KeypadState
    {
        /// <summary>
        /// The key is pressed.
        /// </summary> 
        Pressed = 1,

        /// <summary>
        /// The key is released.
        /// </summary>
        Released = 2
    }
}
