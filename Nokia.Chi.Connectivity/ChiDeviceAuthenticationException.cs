/*
 * Defines a serializable exception type for CHI device authentication that adds no data, passing
 * message and inner exception straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Nokia.Chi.Connectivity
{
    /// <summary>
    /// Exception class for CHI device authentication
    /// </summary>
    [Serializable] 
    public class ChiDeviceAuthenticationException : Exception
    {
        #region [Constructor]
        public ChiDeviceAuthenticationException() { }
        public ChiDeviceAuthenticationException(string message) : base(message) { }
        public ChiDeviceAuthenticationException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Deserialization constructor, which the [Serializable] type needs to be rebuilt from
        /// SerializationInfo.
        /// </summary>
        protected ChiDeviceAuthenticationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
