namespace Nokia.Antares.Wp8.Connectivity.Exceptions
{
    /// <summary>
    /// The phone's connection is in use or could not be opened.
    /// </summary>
    [System.Serializable]
    public class ConnectionBusyException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionBusyException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ConnectionBusyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionBusyException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The cause.</param>
        public ConnectionBusyException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// No phone is selected, or the selected one is not connected.
    /// </summary>
    [System.Serializable]
    public class SelectedConnectionException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedConnectionException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public SelectedConnectionException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The selected phone is connected, but in no mode that its USB ids tell.
    /// </summary>
    [System.Serializable]
    public class DeviceNotReadyException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotReadyException"/> class.
        /// </summary>
        public DeviceNotReadyException()
            : base("Device is not ready.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotReadyException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DeviceNotReadyException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The selected phone is not in the mode that the component needs.
    /// </summary>
    [System.Serializable]
    public class AdaptationNotReadyException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdaptationNotReadyException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public AdaptationNotReadyException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The selected phone is not on USB.
    /// </summary>
    [System.Serializable]
    public class DeviceNotConnectedException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotConnectedException"/> class.
        /// </summary>
        public DeviceNotConnectedException()
            : base("Device is not connected.")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNotConnectedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DeviceNotConnectedException(string message)
            : base(message)
        {
        }
    }
}
