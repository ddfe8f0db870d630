namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Connection operation failed.
    /// </summary>
    [Serializable]
    public class MurzimFuseConnectionException : Exception
    {
        /// <summary>
        /// Default constructor. Initializes a new instance of the <see cref="MurzimFuseConnectionException"></see>
        /// class.
        /// </summary>
        public MurzimFuseConnectionException()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFuseConnectionException"></see> class
        /// with a specified error message.
        /// </summary>
        /// <param name="message">Textual description of the exception.</param>
        public MurzimFuseConnectionException(string message) : base(message)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFuseConnectionException"></see> class
        /// with a specified error message and a reference to the inner exception that is the cause
        /// of this exception.
        /// </summary>
        /// <param name="message">Textual description of the exception.</param>
        /// <param name="inner">Reference (or null) to another exception that
        /// caused this exception to be thrown.</param>
        public MurzimFuseConnectionException(string message, Exception inner) : base(message, inner)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFuseConnectionException"></see> class
        /// with serialized data.
        /// This constructor is called during deserialization to reconstitute the
        /// exception object transmitted over a stream.
        /// </summary>
        /// <param name="info">SerializationInfo instance.</param>
        /// <param name="context">StreamingContext instance.</param>
        protected MurzimFuseConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
