using System;
using System.Runtime.Serialization;

namespace Nokia.Chi
{
    /// <summary>
    /// Exception class for a method that the Chi component does not support
    /// </summary>
    [Serializable]
    public class NotSupportedMethodException : Exception
    {
        #region [Constructor]
        public NotSupportedMethodException() { }
        public NotSupportedMethodException(string message) : base(message) { }
        public NotSupportedMethodException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Needed by [Serializable] so the exception can be rebuilt when it is deserialized.
        /// </summary>
        protected NotSupportedMethodException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
