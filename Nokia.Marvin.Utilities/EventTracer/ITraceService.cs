using System.ServiceModel;

namespace Nokia.Marvin.Utilities.EventTracer
{
    /// <summary>
    /// The contract of the Event Trace Service: the EventTraceListener sends it every trace item.
    /// </summary>
    [ServiceContract]
    public interface ITraceService
    {
        /// <summary>
        /// Sends one trace item to the Event Tracing log.
        /// </summary>
        /// <param name="traceItem">The trace item.</param>
        [OperationContract(IsOneWay = true)]
        void SendTraceItem(TraceItem traceItem);
    }
}
