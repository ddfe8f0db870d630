using System;

namespace Nokia.Antares
{
    /// <summary>
    /// Indicates contract mismatch in action execution attempt.
    /// </summary>
    public class ContractMismatchException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContractMismatchException" /> class.
        /// </summary>
        public ContractMismatchException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContractMismatchException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ContractMismatchException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContractMismatchException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ContractMismatchException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
