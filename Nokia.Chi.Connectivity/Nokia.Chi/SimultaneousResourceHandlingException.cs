using System;
using System.Runtime.Serialization;

namespace Nokia.Chi
{
    /// <summary>
    /// Exception class for a shared Chi resource being created or released by another caller at the same time
    /// </summary>
    [Serializable]
    public class SimultaneousResourceHandlingException : Exception
    {
        #region [Constructor]
        public SimultaneousResourceHandlingException() { }
        public SimultaneousResourceHandlingException(string message) : base(message) { }
        public SimultaneousResourceHandlingException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor; together with the Serializable attribute it lets the
        /// exception be rebuilt when it crosses a serialization boundary.
        /// </summary>
        protected SimultaneousResourceHandlingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
