namespace Nokia.Antares.Wp8.Exception
{
    /// <summary>
    /// A device test did not succeed: the phone answered with an error status, or not as expected.
    /// </summary>
    [System.Serializable]
    public class DeviceTestResponseException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTestResponseException"/> class.
        /// </summary>
        /// <param name="reason">The phone's error status.</param>
        public DeviceTestResponseException(DeviceTestErrorReason reason)
            : this(reason, "Device test failed: " + reason)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTestResponseException"/> class.
        /// </summary>
        /// <param name="reason">The phone's error status.</param>
        /// <param name="message">The message.</param>
        public DeviceTestResponseException(DeviceTestErrorReason reason, string message)
            : base(message)
        {
            // Only the constructors taking a reason set it, so Reason stays null for the
            // message-only ones. The default message uses the enum name. A status with two names
            // (0 and 0x05) may print as either name, and a status outside the enum prints as its
            // number.
            this.Reason = reason;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTestResponseException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DeviceTestResponseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTestResponseException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The cause.</param>
        public DeviceTestResponseException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Gets the phone's error status, if it gave one.
        /// </summary>
        public DeviceTestErrorReason? Reason { get; private set; }
    }
}
