#region using

using System;
using System.Diagnostics;
using System.ServiceProcess;

#endregion

namespace Nokia.Marvin.Utilities
{
    /// <summary>
    /// Provides tracing functionality to Marvin application.
    /// </summary>
    public class TraceManager
    {
        /// <summary>
        /// Kept in a field so that disabling can close the listener created by the last enable.
        /// </summary>
        EventTraceListener EventListener;
        
        ServiceController sc;
        
        #region Field Members

        TraceListener listener;

        TraceSourceCollection traceSources;

        bool tracingEnabled;

        #endregion Field Members

        #region Constructors

        /// <summary>
        /// Singleton constructor
        /// </summary>
        private TraceManager()
        {
            // The collection exists from construction, so sources can register before tracing is
            // ever enabled.
            TraceSources = new TraceSourceCollection();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the listener
        /// </summary>
        public TraceListener Listener
        {
            get { return listener; }
            set { listener = value; }
        }

        /// <summary>
        /// Gets the trace sources
        /// </summary>
        public TraceSourceCollection TraceSources
        {
            get { return traceSources; }
            private set { traceSources = value; }
        }

        /// <summary>
        /// Gets the singleton instance
        /// </summary>
        public static TraceManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets or sets whether tracing is enabled
        /// </summary>
        public bool TracingEnabled
        {
            get { return tracingEnabled; }
            set { tracingEnabled = value; }
        }

        #endregion Properties

        #region Methods

        #region Setup methods

        /// <summary>
        /// Enables tracing. By default all TraceSources trace all events (Level==All), but
        /// trace messages are emitted only to the Event Tracing log
        /// </summary>
        public void EnableTracing()
        {
            EnableTracing(true);
        }
        /// <summary>
        /// Enables the tracing.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public void EnableTracing(bool enable)
        {
            // If starting the service or building the listener fails, the error is only shown in a
            // message box. TracingEnabled is still set to true at the end.
            if (enable)
            {
                try
                {
                    // make sure the Event Tracing service is running
                    ServiceController sc = new ServiceController("Event Trace Service");
                    if (sc.Status != ServiceControllerStatus.Running)
                    {
                        sc.Start();
                        // WaitForStatus has no timeout here, so this call blocks until the service
                        // reports Running.
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                    }
                    // prepare the EventLog listener. This listener emits trace messages to the Event Tracing log
                    EventListener = new EventTraceListener();
                    EventListener.TraceOutputOptions = TraceOptions.DateTime |
                        TraceOptions.Timestamp | TraceOptions.ThreadId;
                    Listener = EventListener;

                    // add the listener to all TraceSource items
                    foreach (TraceSource item in this.TraceSources)
                    {
                        if (!item.Listeners.Contains(Listener))
                            item.Listeners.Add(Listener);
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Event Trace Service error" + e.Message);
                }

            }
            else
            {
                // remove the listeners from all TraceSource items 
                try
                {
                    // Errors from stopping the service are swallowed, so the listener is still
                    // closed and detached below.
                    ServiceController sc = new ServiceController("Event Trace Service");
                    if (sc.CanStop)
                    {
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }
                catch (Exception e)
                { }

                if (EventListener != null)
                    EventListener.Close();

                foreach (TraceSource item in this.TraceSources)
                {
                    // Clear removes every listener on the source, not only the one this class
                    // added.
                    if (item.Listeners.Count > 0)
                        item.Listeners.Clear();
                }

            }

            this.TracingEnabled = enable;
        }

        /// <summary>
        /// Sets the listener.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void SetListener(TraceSource item)
        {
            // Every registered source traces all levels. Filtering is left to the attached
            // listener.
            item.Switch.Level = SourceLevels.All;

            // A source created after tracing was enabled gets the current listener here. While
            // tracing is disabled it gets none.
            if (TracingEnabled && Listener != null)
                item.Listeners.Add(Listener);
        }

        #endregion Setup methods

        #endregion Methods

        #region Fields

        /// <summary>
        /// The singleton field
        /// </summary>
        static TraceManager instance = new TraceManager();

        #endregion Fields
    }
}
