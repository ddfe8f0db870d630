// Stand-in for the exceptions of Nokia's Connectivity Messaging library (Nokia.Connectivity.Messaging), which is
// not here.
using System;
using System.Runtime.Serialization;

namespace Nokia.Connectivity.Messaging
{
    /// <summary>
    /// A message could not be made, sent or received.
    /// </summary>
    [Serializable]
    public class MessagingException : Exception
    {
        public MessagingException() { }
        public MessagingException(string message) : base(message) { }
        public MessagingException(string message, Exception inner) : base(message, inner) { }
        protected MessagingException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// No message came in time.
    /// </summary>
    [Serializable]
    public class MessagingTimeoutException : MessagingException
    {
        public MessagingTimeoutException() { }
        public MessagingTimeoutException(string message) : base(message) { }
        public MessagingTimeoutException(string message, Exception inner) : base(message, inner) { }
        protected MessagingTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
