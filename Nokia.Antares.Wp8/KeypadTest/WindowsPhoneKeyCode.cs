namespace Nokia.Antares.Wp8.KeypadTest
{
    /// <summary>
    /// Keys that their press status can be verified.
    /// </summary>
    public enum WindowsPhoneKeyCode
    {
        /// <summary>
        /// Back key.
        /// </summary> 
        Back = 0x01,

        /// <summary>
        /// Start key.
        /// </summary> 
        Start = 0x3C,

        /// <summary>
        /// Search key.
        /// </summary> 
        Search = 0x3D,

        /// <summary>
        /// Volume up key.
        /// </summary> 
        VolumeUp = 0x43,

        /// <summary>
        /// Volume down key.
        /// </summary> 
        VolumeDown = 0x44,

        /// <summary>
        /// Camera half-way focus key.
        /// </summary>
        CameraFocus = 0x40,

        /// <summary>
        /// Camera full shot key.
        /// </summary>
        CameraShot = 0x41,

        /// <summary>
        /// Power key.
        /// </summary>
        Power = 0x64,

        /// <summary>
        /// Undefined key.
        /// </summary>
        Undefiend = -1
    }
}
