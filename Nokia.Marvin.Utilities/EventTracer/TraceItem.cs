using System.Diagnostics;
using System.Runtime.Serialization;

namespace Nokia.Marvin.Utilities.EventTracer
{
    /// <summary>
    /// One trace event as the EventTraceListener sends it to the Event Trace Service.
    /// </summary>
    [DataContract]
    public class TraceItem
    {
        /// <summary>
        /// Gets or sets the name of the trace source.
        /// </summary>
        [DataMember]
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the event id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        [DataMember]
        public TraceEventType Serverity { get; set; }

        /// <summary>
        /// Gets or sets the call stack.
        /// </summary>
        [DataMember]
        public string Callstack { get; set; }

        /// <summary>
        /// Gets or sets the local time of the event, in ticks.
        /// </summary>
        [DataMember]
        public long TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the process id.
        /// </summary>
        [DataMember]
        public int ProcessId { get; set; }

        /// <summary>
        /// Gets or sets the thread id.
        /// </summary>
        [DataMember]
        public string ThreadId { get; set; }
    }
}
