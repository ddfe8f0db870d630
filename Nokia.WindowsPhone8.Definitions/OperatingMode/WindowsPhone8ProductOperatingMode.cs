namespace Nokia.WindowsPhone8.Definitions.OperatingMode
{
    /// <summary>
    /// Values are implicit: Undefined 0, Uefi 1, Normal 2, Test 3. Inserting a member shifts every
    /// later value.
    /// </summary>
    public enum WindowsPhone8ProductOperatingMode
    {
        /// <summary>
        /// Undefined value.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// The operating mode is not running.
        /// </summary>
        Uefi,

        /// <summary>
        /// The main OS in the device is operating in the device's normal operating scenario.
        /// </summary>
        Normal,

        /// <summary>
        /// The main OS in the device is operating in the test operating scenario.
        /// </summary>
        Test
    }

    /// <summary>
    /// Explicit values 0 to 5. Undefined is 0, so a default instance is Undefined, not SwReset.
    /// </summary>
    public enum WindowsPhone8ResetMethod
    {
        /// <summary>
        /// Undefined value.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Software reset by system restart.
        /// </summary>
        SwReset = 1,

        /// <summary>
        /// Hardware reset.
        /// </summary>
        HwReset = 2,

        /// <summary>
        /// Reset by watchdog.
        /// </summary>
        Watchdog = 3,

        /// <summary>
        /// Reset by Goodbye command.
        /// </summary>
        Goodbye = 4,

        /// <summary>
        /// Reset by emulating USB cable disconnection and adding mass storage
        /// </summary>
        MassStorage = 5
    }
}
