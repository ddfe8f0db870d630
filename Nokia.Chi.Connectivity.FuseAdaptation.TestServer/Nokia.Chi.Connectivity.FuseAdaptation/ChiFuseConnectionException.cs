namespace Nokia.Chi.Connectivity.FuseAdaptation
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Represents errors that occur during a Chi FUSE connection.
    /// </summary>
    [Serializable]
    public class ChiFuseConnectionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChiFuseConnectionException"/> class.
        /// </summary>
        public ChiFuseConnectionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiFuseConnectionException"/> class.
        /// </summary>
        /// <param name="message">The string value of exception message.</param>
        public ChiFuseConnectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiFuseConnectionException"/> class.
        /// </summary>
        /// <param name="message">The string value of exception message.</param>
        /// <param name="inner">Inner exception instance.</param>
        public ChiFuseConnectionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiFuseConnectionException"/> class.
        /// </summary>
        /// <param name="info">SerializationInfo instance.</param>
        /// <param name="context">StreamingContext instance.</param>
        protected ChiFuseConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
