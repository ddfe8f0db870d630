namespace Nokia.Chi.Connectivity.LucidAdaptation
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    ///     Represents errors that occur during chi lucid connection.
    /// </summary>
    [Serializable]
    public class ChiLucidConnectionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChiLucidConnectionException"/> class.
        /// </summary>
        public ChiLucidConnectionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiLucidConnectionException"/> class.
        /// </summary>
        /// <param name="message">The string value of exception message.</param>
        public ChiLucidConnectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiLucidConnectionException"/> class.
        /// </summary>
        /// <param name="message">The string value of exception message.</param>
        /// <param name="inner">Inner exception instance.</param>
        public ChiLucidConnectionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiLucidConnectionException"/> class.
        /// </summary>
        /// <param name="info">SerializationInfo instance.</param>
        /// <param name="context">StreamingContext instance.</param>
        protected ChiLucidConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
