namespace Nokia.Chi.Connectivity.FuseAdaptation
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using FuseLib;
    using Nokia.Connectivity.Messaging;
    using Nokia.Connectivity.Messaging.Messages;
    using Nokia.Marvin.Utilities;

    /// <summary>
    /// The <see cref="IBaseMessaging"/> of a Chi FUSE connection: messages go through one FUSE message stream, one
    /// exchange at a time. One instance per connection, shared by its users and counted by reference.
    /// </summary>
    public class BaseMessaging : SynchronizeInvoke, IBaseMessaging
    {
        /// <summary>
        /// The instances by connection id.
        /// </summary>
        private static readonly Dictionary<string, BaseMessaging> BaseMessagingInstances = new Dictionary<string, BaseMessaging>();

        /// <summary>
        /// Lock of <see cref="BaseMessagingInstances"/>.
        /// </summary>
        private static readonly object BaseMessagingInstancesFlagLock = new object();

        /// <summary>
        /// The connection.
        /// </summary>
        private readonly IChiFuseConnection chiFuseConnection;

        /// <summary>
        /// The connection id.
        /// </summary>
        private readonly string connectionId;

        /// <summary>
        /// Lock of one exchange on the stream.
        /// </summary>
        private readonly object streamLock = new object();

        /// <summary>
        /// The FUSE message stream.
        /// </summary>
        private MessageStream messageStream;

        /// <summary>
        /// Whether the stream takes only the messages addressed to it, as initialized.
        /// </summary>
        private bool isObjectIdFilterEnabled;

        /// <summary>
        /// True if the object has been initialized.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// True if the object has been released.
        /// </summary>
        private bool resourcesReleased;

        /// <summary>
        /// The trace.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseMessaging"/> class.
        /// </summary>
        /// <param name="chiFuseConnection">The connection.</param>
        protected BaseMessaging(IChiFuseConnection chiFuseConnection)
        {
            this.chiFuseConnection = chiFuseConnection;
            // Cached so Release removes the instance under the same key CreateInstance added it
            // with.
            this.connectionId = ((IChiConnection)chiFuseConnection).GetConnectionId();
        }

        /// <summary>
        /// Gets or sets the number of users of the instance.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Returns the messaging of a connection; the first call for the connection creates it.
        /// </summary>
        /// <param name="chiFuseConnection">The connection.</param>
        /// <returns>The messaging.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">The method is being called simultaneously.</exception>
        public static BaseMessaging CreateInstance(IChiFuseConnection chiFuseConnection)
        {
            if (chiFuseConnection == null)
            {
                throw new ArgumentNullException("chiFuseConnection");
            }

            // Waits at most 5000 ms for the lock, then throws rather than blocking the caller
            // indefinitely.
            if (!Monitor.TryEnter(BaseMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                var id = ((IChiConnection)chiFuseConnection).GetConnectionId();
                BaseMessaging instance;
                // The key is the connection id, so a second connection object with the same id
                // gets the instance built on the first one.
                if (!BaseMessagingInstances.TryGetValue(id, out instance))
                {
                    instance = new BaseMessaging(chiFuseConnection);
                    BaseMessagingInstances[id] = instance;
                }

                // Every CreateInstance call must be matched by one Release. The count changes only
                // under the static lock, both here and in Release.
                instance.ReferenceCount++;
                return instance;
            }
            finally
            {
                Monitor.Exit(BaseMessagingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Opens the message stream, without the object id filter.
        /// </summary>
        public void Initialize()
        {
            this.Initialize(false, false);
        }

        /// <summary>
        /// Opens the message stream.
        /// </summary>
        /// <param name="objectFilter">Whether the stream takes only the messages addressed to it.</param>
        /// <param name="userDefinedFilter">Not used over FUSE.</param>
        public void Initialize(bool objectFilter, bool userDefinedFilter)
        {
            if (this.resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Only the first Initialize of a shared instance opens the stream. The filter
            // arguments of later calls are ignored.
            if (this.initialized)
            {
                return;
            }

            // From another thread the call is passed to Invoke, and the checks above run again
            // there.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool, bool>(this.Initialize), objectFilter, userDefinedFilter);
                return;
            }

            this.trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.messageStream = new MessageStream((DtlMessaging)this.chiFuseConnection.GetDtlMessaging(), "Chi");
            this.isObjectIdFilterEnabled = objectFilter;
            // Kept so WithoutFilter can restore it after an exchange.
            this.messageStream.SetObjectIdFilterState(objectFilter);
            this.initialized = true;
        }

        /// <summary>
        /// Releases one reference; the last one closes the message stream.
        /// </summary>
        public void Release()
        {
            // Before Initialize this does nothing, so a reference is not counted down then.
            if (!this.initialized || this.resourcesReleased)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Release));
                return;
            }

            if (!Monitor.TryEnter(BaseMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The count is decremented before the test. With three users it goes 2, 1, 0, and
                // only the third Release closes the stream.
                if (--this.ReferenceCount > 0)
                {
                    return;
                }

                // The instance is removed under the lock, so a later CreateInstance for this id
                // builds a new instance instead of returning one about to be closed.
                BaseMessagingInstances.Remove(this.connectionId);
            }
            finally
            {
                Monitor.Exit(BaseMessagingInstancesFlagLock);
            }

            // The stream is closed after the static lock is left. By then CreateInstance can no
            // longer return this instance.
            this.messageStream.Dispose();
            this.messageStream = null;
            this.trace.Close();
            this.resourcesReleased = true;
            this.initialized = false;
        }

        /// <summary>
        /// Sends a request and waits for its response.
        /// </summary>
        /// <param name="req">The request.</param>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The response.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        public byte[] SendAndReceive(Message req, TimeSpan timeSpan)
        {
            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new Func<Message, TimeSpan, byte[]>(this.SendAndReceive), req, timeSpan);
            }

            // The lock is held across clear, send and wait, so another exchange cannot take this
            // response. Send and Wait take the same lock again, which a Monitor allows on the
            // thread that already holds it.
            lock (this.Stream)
            {
                // Drops messages received before this request, so the wait returns what came after
                // it.
                this.messageStream.ClearReceiveBuffer();
                this.Send(req, timeSpan);
                return this.Wait(timeSpan);
            }
        }

        /// <summary>
        /// Sends a request and waits for its response.
        /// </summary>
        /// <param name="req">The request.</param>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The response.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        public byte[] MsgIO(Message req, TimeSpan timeSpan)
        {
            return this.SendAndReceive(req, timeSpan);
        }

        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="req">The message.</param>
        /// <param name="timeSpan">How long the send may take.</param>
        /// <exception cref="TimeoutException">The message could not be sent.</exception>
        public void Send(Message req, TimeSpan timeSpan)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<Message, TimeSpan>(this.Send), req, timeSpan);
                return;
            }

            lock (this.Stream)
            {
                this.trace.TraceVerbose("Send: " + HelperFunctions.ByteArrayToString(req.Contents));
                // The timeout is set on the shared stream for each call. The lock keeps another
                // exchange from changing it before this send.
                this.messageStream.SendTimeout = timeSpan;
                try
                {
                    this.messageStream.Send(req);
                }
                catch (MessagingException e)
                {
                    this.trace.TraceError("Error in FUSE: Send; " + e.Message);
                    // Any MessagingException from the send is reported as a timeout.
                    throw new TimeoutException("Error in FUSE: Send; " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Waits for the next message.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The message.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public byte[] Wait(TimeSpan timeSpan)
        {
            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new Func<TimeSpan, byte[]>(this.Wait), timeSpan);
            }

            lock (this.Stream)
            {
                this.messageStream.ReceiveTimeout = timeSpan;
                try
                {
                    var response = this.messageStream.Receive().Contents;
                    this.trace.TraceVerbose("Received: " + HelperFunctions.ByteArrayToString(response));
                    return response;
                }
                catch (MessagingTimeoutException e)
                {
                    // Only a receive timeout is mapped here. Other exceptions from Receive pass
                    // through unchanged.
                    this.trace.TraceError("Error in FUSE: Wait; " + e.Message);
                    throw new TimeoutException("Error in FUSE: Wait; " + e.Message, e);
                }
            }
        }

        /// <summary>
        /// Waits for the next indication, whoever it is addressed to.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The indication.</returns>
        /// <exception cref="InvalidDataException">No indication came in time.</exception>
        public byte[] WaitInd(TimeSpan timeSpan)
        {
            try
            {
                return this.WaitIndAsync(timeSpan, false);
            }
            catch (TimeoutException e)
            {
                // A timeout is reported as invalid data. Passing false above means the filter is
                // always restored.
                throw new InvalidDataException("Invalid response from device, zero length message received.", e);
            }
        }

        /// <summary>
        /// Sends a request and waits for the next message, whoever it is addressed to.
        /// </summary>
        /// <param name="req">The request.</param>
        /// <param name="timeSpan">How long to wait.</param>
        /// <param name="leaveFilterFalse">Whether the object id filter stays off afterwards.</param>
        /// <returns>The message.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public byte[] SendAndReceiveAsync(Message req, TimeSpan timeSpan, bool leaveFilterFalse)
        {
            return this.WithoutFilter(() => this.SendAndReceive(req, timeSpan), leaveFilterFalse);
        }

        /// <summary>
        /// Waits for the next indication, whoever it is addressed to.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <param name="leaveFilterFalse">Whether the object id filter stays off afterwards.</param>
        /// <returns>The indication.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public byte[] WaitIndAsync(TimeSpan timeSpan, bool leaveFilterFalse)
        {
            return this.WithoutFilter(() => this.Wait(timeSpan), leaveFilterFalse);
        }

        /// <summary>
        /// Waits for the next message, whoever it is addressed to.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <param name="leaveFilterFalse">Whether the object id filter stays off afterwards.</param>
        /// <returns>The message.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public byte[] WaitAsync(TimeSpan timeSpan, bool leaveFilterFalse)
        {
            // Same behaviour as WaitIndAsync.
            return this.WithoutFilter(() => this.Wait(timeSpan), leaveFilterFalse);
        }

        /// <summary>
        /// Gets the lock of the stream.
        /// </summary>
        /// <exception cref="InvalidOperationException">The messaging is not initialized.</exception>
        private object Stream
        {
            get
            {
                // Throws before Initialize and after the last Release, when the stream is null, so
                // no exchange reaches a missing stream.
                if (!this.initialized)
                {
                    throw new InvalidOperationException("Not initialized.");
                }

                return this.streamLock;
            }
        }

        /// <summary>
        /// Runs an exchange with the object id filter off, then turns it back on if it was on and is not to stay off.
        /// </summary>
        /// <param name="exchange">The exchange.</param>
        /// <param name="leaveFilterFalse">Whether the filter stays off afterwards.</param>
        /// <returns>The exchange's result.</returns>
        private byte[] WithoutFilter(Func<byte[]> exchange, bool leaveFilterFalse)
        {
            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new Func<Func<byte[]>, bool, byte[]>(this.WithoutFilter), exchange, leaveFilterFalse);
            }

            lock (this.Stream)
            {
                // The filter is turned off under the same lock as the exchange, so no other
                // exchange runs with the changed state.
                this.messageStream.SetObjectIdFilterState(false);
                try
                {
                    return exchange();
                }
                finally
                {
                    // The filter is restored in finally, so a timeout does not leave it off. It
                    // goes back to the value given to Initialize, not to the state before this
                    // call, so an earlier call that left it off is undone here.
                    if (!leaveFilterFalse)
                    {
                        this.messageStream.SetObjectIdFilterState(this.isObjectIdFilterEnabled);
                    }
                }
            }
        }
    }
}
