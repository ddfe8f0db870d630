using System;
using System.Runtime.Serialization;

namespace Nokia.Chi
{
    /// <summary>
    /// Exception class for a Chi connection of another type than the component works on
    /// </summary>
    [Serializable]
    public class WrongConnectionTypeException : Exception
    {
        #region [Constructor]
        public WrongConnectionTypeException() { }
        public WrongConnectionTypeException(string message) : base(message) { }
        public WrongConnectionTypeException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor; together with the Serializable attribute it lets the
        /// exception be rebuilt after serialization.
        /// </summary>
        protected WrongConnectionTypeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
