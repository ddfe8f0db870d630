/*
 * Forwards System.Diagnostics trace events to a separate trace service process over a WCF
 * named-pipe channel. At construction it looks for a running process named EventTraceService. If
 * there is none, it shows a message box and switches tracing off. Otherwise it creates a client
 * proxy. Every TraceEvent and TraceData overload ends in the format-and-args TraceEvent overload.
 * That overload stores the source and message in instance fields, and CreateTraceItem then reads
 * them, so those two steps must run in that order. On a send failure it reconnects once and
 * resends the same item.
 */
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.ServiceModel;
using System;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.Security.Principal;

using Nokia.Marvin.Utilities.EventTracer;

namespace Nokia.Marvin.Utilities
{
    public class EventTraceListener : TraceListener
    {
        // Instance of the WCF Service 
        private EventTracer.ITraceService traceService;

        // Constructors.
        public EventTraceListener() : this("") { }

        /// <summary>
        /// Set after the first Dispose(bool), so later calls skip the cleanup.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Cleared only by ConnectToEventTraceService when the service process is missing. Once
        /// false, TraceEvent returns at once, so no later reconnect is ever attempted.
        /// </summary>
        private bool tracingEnabled = true;
        /// <summary>
        /// Together with traceMessage, holds the latest event's values between TraceEvent and
        /// CreateTraceItem.
        /// </summary>
        private string messageSource = null;
        private string traceMessage = null;

        public EventTraceListener(string traceName)
        {
            // An empty name comes from the parameterless constructor.
            this.Name = traceName;
            // A missing service is reported as soon as the listener is constructed, not at the
            // first trace call.
            ConnectToEventTraceService();
        }

        private void ConnectToEventTraceService()
        {
            // Check if event trace service is running
            Process[] ps = Process.GetProcessesByName("EventTraceService");
            // The check is only by process name on this machine. CreateChannel does not contact
            // the service, so a broken pipe first shows up as an exception on the first send.
            if (ps.Length == 0)
            {
                MessageBox.Show("EventTraceService is not running.\r\nTracing is switched off!\r\n" +
                    "To enable tracing start the 'Event Trace Service from the Windows Control Panel and restart the application.",
                    "Marvin Trace Listener", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // traceService stays null on this path, which is safe only because TraceEvent
                // checks this flag before sending.
                tracingEnabled = false;
            }
            else
            {
                // Create a NetNamedPipeAddress
                EndpointAddress serviceAddress = 
            new EndpointAddress(string.Format("{0}/{1}", NamedPipeTraceService.BaseURI + "MarvinTracePipe",
                                                                                        "MarvinTracePipe"));

                // Create a Client Proxy Object
                traceService = ChannelFactory<ITraceService>.CreateChannel(new NetNamedPipeBinding(), serviceAddress);
            }
        }

        // TraceEvent implementations.
        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id)
        {
            // Delegates with an empty message.
            TraceEvent(eventCache, source, eventType, id, "");
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // Passing null args makes the full overload use the message text as is, so braces in
            // it are not parsed as format placeholders.
            TraceEvent(eventCache, source, eventType, id, message, null);
        }

        public override void TraceEvent(TraceEventCache eventCache,
            string source,
            TraceEventType eventType,
            int id,
            string format,
            params object[] args)
        {
            // Dropped silently while tracing is off; no item is built.
            if (tracingEnabled == false) return;

            TraceItem traceItem = null;
            try
            {
                messageSource = source;            
                if (args == null)
                {
                    traceMessage = format;
                }
                else
                {
                    // Invariant culture makes the output independent of thread culture, e.g.
                    // format "{0}" with args {1.5} always yields "1.5".
                    traceMessage = String.Format(CultureInfo.InvariantCulture, format, args);
                }
                // Must follow the two assignments above, because CreateTraceItem takes the source
                // and message from those fields.
                traceItem = CreateTraceItem(eventCache, eventType, id);
                traceService.SendTraceItem(traceItem);
            }
            catch(Exception)
            {
                // Socket listener connection lost on busy CPU, retry to connect once
                ConnectToEventTraceService();
                // If the service process has gone by now, tracing is switched off and this event
                // is lost. Otherwise the item is sent once more on the new channel, and a second
                // failure propagates to the caller.
                if (tracingEnabled == false) return;
                traceService.SendTraceItem(traceItem);
            }
        }

        /// <summary>
        /// Sets source, id, message and severity on every item. The remaining fields are filled
        /// only for the TraceOutputOptions flags that are set, so with None nothing else is added.
        /// </summary>
        TraceItem CreateTraceItem(TraceEventCache eventCache, TraceEventType eventType, int id)
        {
            TraceItem traceItem = new TraceItem();
            traceItem.Source = messageSource;
            traceItem.Id = id;
            traceItem.Message = traceMessage;
            traceItem.Serverity = eventType;
            
            if(TraceOutputOptions == TraceOptions.None)
            {
                return traceItem;
            }
            else
            {
                if((TraceOutputOptions & TraceOptions.Callstack) == TraceOptions.Callstack)
                {
                    traceItem.Callstack = eventCache.Callstack;
                }

                // Either the DateTime or the Timestamp flag fills the single TimeStamp field. It
                // holds local-time ticks of the cache's DateTime, not the cache's Timestamp
                // counter.
                if ((TraceOutputOptions & TraceOptions.DateTime) == TraceOptions.DateTime || (TraceOutputOptions & TraceOptions.Timestamp)==TraceOptions.Timestamp)
                {
                    traceItem.TimeStamp = eventCache.DateTime.ToLocalTime().Ticks;
                }
                if ((TraceOutputOptions & TraceOptions.ProcessId) == TraceOptions.ProcessId)
                {
                    traceItem.ProcessId = eventCache.ProcessId;
                }
                if ((TraceOutputOptions & TraceOptions.ThreadId) == TraceOptions.ThreadId)
                {
                    traceItem.ThreadId = eventCache.ThreadId;
                }
                return traceItem;
            }
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // The object's ToString becomes the message, passed with null args so it is not
            // formatted.
            TraceEvent(eventCache, source, eventType, id, data.ToString(), null);
        }

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data)
        {
            string s = "";
            foreach (object o in data)
            {
                // Items are joined with no separator, e.g. data {"a", 2} becomes "a2".
                s = s + o.ToString();
            }
            TraceEvent(eventCache, source, eventType, id, s, null);
        }

        public override void TraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            // Sent as a Transfer event whose message reads "message : relatedActivityId".
            traceMessage = message + " : " + relatedActivityId.ToString();
            TraceEvent(eventCache, source, TraceEventType.Transfer, id, traceMessage);
        }

        protected override string[] GetSupportedAttributes()
        {
            // Config attributes named destination or port are accepted by the base listener
            // instead of being rejected. Nothing in this class reads them.
            return new string[] { "destination", "port" };
        }

        //--To Truncated the Message if it Exceeds the Size Limit
        private string TruncateMessage(string Message)
        {
            //--Locad Document
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(Message);

            XmlElement root = xmlDocument.DocumentElement;

            //--Seach for the Message Element node
            XmlNode xmlNode = root.SelectSingleNode("//Message");
            XmlNode messageNode = xmlNode.FirstChild;
            if (messageNode.Value.Length > 512)
            {
                //--if message is more than 512 Truncate and leave 513
                messageNode.Value = messageNode.Value.Remove(513) + " {Truncated}";
            }

            //--Dont transfer callstack if exceeding the size limit
            //--Seach for the Callstack Element node
            XmlNode CallStackXmlNode = root.SelectSingleNode("//Callstack");

            XmlNode callStackNode = CallStackXmlNode.FirstChild;

            if (callStackNode.Value.Trim().Length > 0)
            {
                callStackNode.Value = "Removed Callstack because socket size limit reached";
            }

            return root.OuterXml.ToString();
        }

        private void LogEvent(string msg, string stack)
        {
            EventLog.WriteEntry("PortWriterTraceListener", msg + "\n\n" + stack,
                EventLogEntryType.Error, 10001, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                try
                {
                    if (disposing)
                    {
                        // The proxy from CreateChannel also implements ICommunicationObject, which
                        // is how the channel is closed. When tracing was off, traceService is
                        // null, the cast yields null, and Close is skipped.
                        ICommunicationObject communicationObject = traceService as ICommunicationObject;

                        if (communicationObject != null)
                        {
                            communicationObject.Close();
                        }
                        traceService = null;
                    }
                }
                finally
                {
                    // Runs in finally so the base cleanup and the disposed flag happen even if
                    // Close throws.
                    base.Dispose(disposing);

                    // Note assume that Dispose(bool) is safe for multiple calls. 
                    this.disposed = true;
                }
            }
        }

        /// <summary>
        /// Plain Write and WriteLine output is discarded; only the TraceEvent, TraceData and
        /// TraceTransfer paths reach the service.
        /// </summary>
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }
    }
}
