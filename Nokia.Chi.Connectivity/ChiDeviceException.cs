/*
 * Defines a serializable general CHI device exception with the standard Exception constructors and
 * no extra fields.
 */
using System;
using System.Runtime.Serialization;

namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// Exception class for CHI device
    /// </summary>
    [Serializable]
    public class ChiDeviceException : Exception
    {
        #region [Constructor]
        public ChiDeviceException() { }
        public ChiDeviceException(string message) : base(message) { }
        public ChiDeviceException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Rebuilds the exception from SerializationInfo during deserialization, and only
        /// subclasses can call it directly.
        /// </summary>
        protected ChiDeviceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
