using System;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// When an exception occurs in return value, function throws this exception. Typically
    /// when at least one sub block creation has failed
    /// </summary>
    [Serializable]
    public class NtaBlockException : Exception
    { 
        /// <summary>
        /// Default constructor
        /// </summary>
        public NtaBlockException() { }

        /// <summary>
        /// Constructor which sets Exception message
        /// </summary>
        /// <param name="message"></param>
        public NtaBlockException(string message) : base(message) { }

        /// <summary>
        /// Constructor which sets exception message and inner exception
        /// </summary>
        /// <param name="message"></param>
        /// <param name="inner"></param>
        public NtaBlockException(string message, Exception inner) : base(message, inner) { }
        
        /// <summary>
        /// Custom constructor to serialize exception
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected NtaBlockException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        #region Public Properties
        /// <summary>
        /// Error code of NtaBlockException.
        /// </summary>
        public int ErrorCode 
        {
            // No constructor sets the error code. It reads 0 until assigned, and an instance built
            // through the protected serialization constructor also starts at 0.
            get { return errorCode;}
            set { errorCode = value; }
        }
        #endregion
        
        #region Private members

        /// <summary>
        /// Kept separate from the message and inner exception held by the Exception base class.
        /// </summary>
        int errorCode;

        #endregion
    }
}
