namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using Nokia.Connectivity.Messaging;
    using Nokia.Connectivity.Messaging.Messages;
    using Nokia.Murzim.Connectivity;
    using Nokia.Murzim.Diagnostics;
    using FuseLib;

    /// <summary>
    /// Murzim messaging hiding FUSE message stream and FUSE messages.
    /// </summary>
    public class MurzimFuseMessaging : ISynchronizeInvoke, IMurzimFuseMessaging, IMurzimMessaging
    {
        #region ----- Constructors -----

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimFuseMessaging"/> class with a
        /// specified <see cref="DtlConnection"/> implementation.
        /// </summary>
        /// <param name="dtlConnection"><see cref="DtlConnection"></see> to use as the connection.</param>
        protected MurzimFuseMessaging(DtlConnection dtlConnection)
        {
            // Throws InvalidCastException if the identifier is not an IDtlConnectionIdentifier.
            // This Guid is the key in MurzimFuseMessagingInstances, and Release uses it to find
            // this entry.
            this.connectionId = ((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid;
            this.dtlConnection = dtlConnection;
            // Send and Receive each take this mutex, one call at a time.
            this.murzimMessagingMutex = new MurzimMessagingMutex(this.connectionId);
        }

        #endregion ----- Constructors -----

        #region ----- Methods -----

        /// <summary>
        /// Gets a value indicating whether the caller must call Invoke.
        /// </summary>
        /// <returns>
        /// True if the caller must call <see cref="ISynchronizeInvoke.Invoke(System.Delegate,object[])"/> when calling an object that
        /// implements this interface; otherwise, false.
        /// </returns>
        public bool InvokeRequired
        {
            get
            {
                // STA and unknown apartments need Invoke. Thread-pool threads are MTA, so a call
                // re-run through Invoke sees false and does not loop.
                return Thread.CurrentThread.GetApartmentState() != ApartmentState.MTA;
            }
        }

        /// <summary>
        /// Reference counter that controls if the connection can be released.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Returns object on interface <see cref="IMurzimFuseMessaging" />.
        /// </summary>
        /// <param name="dtlConnection">Used DTL connection.</param>
        /// <returns>
        /// Murzim messaging instance.
        /// </returns>
        /// <exception cref="ArgumentNullException"><i>dtlConnection</i> is <b>null</b>.</exception>
        /// <exception cref="SimultaneousResourceHandlingException">Attempt to create resource more than once.</exception>
        public static IMurzimFuseMessaging CreateInstance(DtlConnection dtlConnection)
        {
            if (dtlConnection == null)
            {
                 throw new ArgumentNullException("dtlConnection");
            }

            // Waits up to 5 seconds for the static lock, then throws
            // SimultaneousResourceHandlingException instead of blocking.
            if (Monitor.TryEnter(MurzimFuseMessagingInstancesFlagLock, 5000) == false)
            {
                Tracer<MurzimFuseMessaging>.WriteInformation("The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // There is one instance per connection Guid. When one exists, the dtlConnection
                // passed now is ignored and the first caller's connection stays. Every call adds
                // one reference, which a matching Release must give back.
                if (!MurzimFuseMessagingInstances.ContainsKey(((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid))
                {
                    MurzimFuseMessagingInstances[((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid] = new MurzimFuseMessaging(dtlConnection);
                }

                MurzimFuseMessagingInstances[((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid].ReferenceCount += 1;

                return MurzimFuseMessagingInstances[((IDtlConnectionIdentifier)dtlConnection.GetConnectionIdentifier()).Guid];
            }
            finally
            {
                Monitor.Exit(MurzimFuseMessagingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Sends a message at the Layer2 level.
        /// </summary>
        /// <param name="request">New request.</param>
        /// <param name="timeSpan">Send timeout.</param>
        /// <exception cref="TransactionOngoingException">Attempt to call method more than once.</exception>
        /// <exception cref="MessagingTimeoutException">Message sending timeout expires.</exception>
        public void Send(byte[] request, TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                Invoke(new SendDelegate(Send), new object[] { request, timeSpan });
                return;
            }

            // wait 5 seconds
            if (murzimMessagingMutex.WaitOne(5000) == false)
            {
                Tracer<MurzimFuseMessaging>.WriteInformation("Another transaction already ongoing, simultaneous message sending prohibited.");
                throw new TransactionOngoingException("Transaction already ongoing.");
            }

            // The mutex covers one Send or one Receive, not the pair, so another caller can get
            // between a request and its answer.
            try
            {
                // Drops whatever is already buffered, so the next Receive gets what arrives after
                // this request.
                messageStream.ClearReceiveBuffer();
                messageStream.SendTimeout = timeSpan;
                Message message = new RawMessage(request, false);
                // Only the first 32 bytes are kept, in a queue of the last 16 messages that Send
                // and Receive share.
                QueueTraceData(request);
                // A timeout here surfaces as MessagingTimeoutException, unlike Receive, which
                // converts it.
                messageStream.Send(message);
            }
            finally
            {
                murzimMessagingMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Receives a message at the Layer2 level.
        /// 
        /// Reception is stopped, if a 0 length array is returned.
        /// </summary>
        /// <param name="timeout">Time before reception times out.</param>
        /// <returns>An array if bytes received. 0 length array.</returns>
        /// <exception cref="TransactionOngoingException">Attempt to call method more than once.</exception>
        /// <exception cref="TimeoutException">Message reception timeout expires.</exception>
        public byte[] Receive(TimeSpan timeout)
        {
            if (InvokeRequired)
            {
                return (byte[])Invoke(new ReceiveDelegate(Receive), new object[] { timeout });
            }

            // wait 5 seconds
            if (murzimMessagingMutex.WaitOne(5000) == false)
            {
                Tracer<MurzimFuseMessaging>.WriteInformation("Another transaction already ongoing, simultaneous message sending prohibited.");
                throw new TransactionOngoingException("Transaction already ongoing.");
            }

            try
            {
                messageStream.ReceiveTimeout = timeout;
                Message message = messageStream.Receive();
                // No message gives an empty array, which callers read as reception stopped.
                if (message == null)
                {
                    return new byte[] { };
                }

                QueueTraceData(message.Contents);
                return message.Contents;
            }
            catch (MessagingTimeoutException e)
            {
                // Converted so that callers see TimeoutException; the original stays as the inner
                // exception.
                throw new TimeoutException("Receive timed out. " + e.Message, e);
            }
            finally
            {
                murzimMessagingMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Any instance specific initializations.  Follow the same rules as for the
        /// constructor. 
        /// </summary>
        public void Initialize()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Initialize), new object[0]);
                return;
            }

            // Once released for good, the instance cannot come back. While it is already
            // initialized, further calls (one per CreateInstance) do nothing.
            if (resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            if (initialized)
            {
                return;
            }

            // SetMessaging must come first, because the stream below is built on dtlMessaging.
            if (dtlConnection == null)
            {
                throw new ArgumentNullException("dtlConnection");
            }

            //Create a message stream associated with connection
            messageStream = new MessageStream(dtlMessaging, "Murzim");

            // do not filter messages - do not use message indexes
            messageStream.SetObjectIdFilterState(false);

            // The trace queue starts empty on each fresh initialization.
            tracerData.Clear();
            initialized = true;
        }

        /// <summary>
        /// Begins to invokes a delegate asynchronously.
        /// </summary>
        /// <param name="method">A delegate to a method that takes parameters of the same number
        /// and type that are contained in the args parameter.</param>
        /// <param name="args">An array of objects to pass as arguments to the method.
        /// null if method takes no arguments.</param>
        /// <returns>
        /// An <see cref="IAsyncResult"/> interface that represents the operation on the thread pool.
        /// </returns>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            // Only the blocking Invoke is offered.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Retrieves result of asynchronous invoke operation.
        /// </summary>
        /// <param name="result">An <see cref="IAsyncResult"/> interface that represents the operation.</param>
        /// <returns></returns>
        public object EndInvoke(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Invokes a delegate.
        /// </summary>
        /// <param name="method">A delegate to a method that takes parameters of the same number
        /// and type that are contained in the args parameter.</param>
        /// <param name="args">An array of objects to pass as arguments to the method.
        /// null if method takes no arguments.</param>
        /// <returns>
        /// The <see cref="Object"/> returned by the method invoked through the delegate.
        /// </returns>
        public object Invoke(Delegate method, object[] args)
        {
            // Runs the delegate on a thread-pool (MTA) thread and blocks the caller until it ends,
            // so an STA caller gets a plain synchronous call.
            var resetEvent = new AutoResetEvent(false);

            Exception invokeException = null;
            object invokeReturnValue = null;
            ThreadPool.QueueUserWorkItem(ob =>
                {
                    try
                    {
                        invokeReturnValue = method.DynamicInvoke(args);
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // DynamicInvoke wraps what the method threw. Unwrapping lets the caller
                        // catch the original type, such as TransactionOngoingException.
                        invokeException = ex.InnerException ?? ex;
                    }
                    catch (Exception ex)
                    {
                        invokeException = ex;
                    }
                    finally
                    {
                        resetEvent.Set();
                    }
                });
            
            resetEvent.WaitOne();

            if (invokeException != null)
            {
                // Rethrown on the calling thread; the stack trace restarts here.
                throw invokeException;
            }
            
            return invokeReturnValue;
        }

        /// <summary>
        /// Releases this instance of <see cref="MurzimFuseMessaging"/>.
        /// </summary>
        public void Release()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(Release), new object[0]);
                return;
            }

            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the messaging instance.
        /// </summary>
        /// <param name="dtlmessaging">Fuse DTL messaging instance.</param>
        /// <exception cref="ArgumentNullException"><i>dtlmessaging</i> is <b>null</b>.</exception>
        public void SetMessaging(DtlMessaging dtlmessaging)
        {
            if (dtlmessaging == null)
            {
                throw new ArgumentNullException("dtlmessaging");
            }

            dtlMessaging = dtlmessaging;
        }

        /// <summary>
        /// Reserves this connection instance for connection.
        /// </summary>
        /// <param name="reservationId">Guid for this connection instance.</param>
        public void ReserveConnection(string reservationId)
        {
            ((IConnectionReservation)dtlMessaging).ReservationKey = reservationId;
            // Needs Initialize, because the stream exists only from then. The key is set on both
            // the messaging and the stream before the state turns Reserved.
            messageStream.SetReservationKey(reservationId);

            IConnectionReservation connectionReservation = (IConnectionReservation)dtlMessaging;
            connectionReservation.SetReservationState(EnumConnectionReservationState.Reserved);
        }

        /// <summary>
        /// Releases reservation from this connection instance
        /// </summary>
        public void ReleaseReservation()
        {
            IConnectionReservation connectionReservation = (IConnectionReservation)dtlMessaging;
            connectionReservation.SetReservationState(EnumConnectionReservationState.ReleaseAllFromReservation);
        }

        public Queue<byte[]> GetTraces()
        {
            // This is the live queue, not a copy. QueueTraceData locks on it, so readers that walk
            // it while messages flow need the same lock.
            return tracerData;
        }

        /// <summary>
        /// the resources reeased flags to properly handle multiple releases.
        /// </summary>
        /// <param name="releasingResources">If false, been called by Class Finalizer.</param>
        protected virtual void Release(bool releasingResources)
        {
            if (resourcesReleased)
            {
                return;
            }

            // Every call gives back one reference, even when others remain, so a holder releases
            // once per CreateInstance. Example: two CreateInstance calls give a count of 2. The
            // first Release leaves 1 and returns below. The second reaches 0 and disposes the
            // stream.
            ReleaseInstance(this.connectionId);

            if (ReferenceCount > 0)
            {
                // The instance stays open and unreleased for the other holders.
                return;
            }

            if (releasingResources)
            {
                if (messageStream != null)
                {
                    messageStream.Dispose();
                    messageStream = null;
                }
            }

            resourcesReleased = true;
            connectionId = string.Empty;
        }

        /// <summary>
        /// Release guid instance.
        /// </summary>
        /// <param name="connectionId">Guid for murzim messaging instance.</param>
        /// <exception cref="SimultaneousResourceHandlingException">Simultaneous resource handling.</exception>
        private static void ReleaseInstance(string connectionId)
        {
            if (Monitor.TryEnter(MurzimFuseMessagingInstancesFlagLock, 5000) == false)
            {
                Tracer<MurzimFuseMessaging>.WriteInformation("The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An id that was already removed is ignored.
                if (MurzimFuseMessagingInstances.ContainsKey(connectionId))
                {
                    MurzimFuseMessaging murzimFuseMessaging = MurzimFuseMessagingInstances[connectionId];
                    murzimFuseMessaging.ReferenceCount -= 1;

                    // At zero the entry is removed, so the next CreateInstance for this Guid
                    // builds a new instance.
                    if (murzimFuseMessaging.ReferenceCount <= 0)
                    {
                        MurzimFuseMessagingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(MurzimFuseMessagingInstancesFlagLock);
            }
        }

        private void QueueTraceData(IEnumerable<byte> message)
        {
            lock (tracerData)
            {
                // A ring of MaxTraceCount entries: the 17th message pushes out the oldest. A
                // 100-byte message is stored as its first 32 bytes.
                if (tracerData.Count == MaxTraceCount)
                {
                    tracerData.Dequeue();
                }

                tracerData.Enqueue(message.Take(MaxByteCount).ToArray());
            }
        }

        #region --- Delegates

        /// <summary>
        /// Delegate used to release Fuse loader asynchronously.
        /// </summary>
        public delegate void Action();

        /// <summary>
        /// Receive using an asynchronous method.
        /// </summary>
        /// <param name="o1">Receive timeout</param>
        /// <returns>Receive result.</returns>
        private delegate object ReceiveDelegate(TimeSpan o1);

        /// <summary>
        /// Send using an asynchronous method.
        /// </summary>
        /// <param name="o1">Data to send</param>
        /// <param name="o2">Timeout</param>
        private delegate void SendDelegate(byte[] o1, TimeSpan o2);

        #endregion --- Delegates

        #endregion ----- Methods -----

        private const int MaxTraceCount = 16;

        private const int MaxByteCount = 32;

        private static readonly Dictionary<string, MurzimFuseMessaging> MurzimFuseMessagingInstances;
        private static readonly object MurzimFuseMessagingInstancesFlagLock;
        private readonly MurzimMessagingMutex murzimMessagingMutex;
        private readonly DtlConnection dtlConnection;
        private bool resourcesReleased;
        private bool initialized;
        private string connectionId;
        private MessageStream messageStream;
        private DtlMessaging dtlMessaging;
        private Queue<byte[]> tracerData = new Queue<byte[]>(MaxTraceCount);

        #region ----- Constructors -----

        /// <summary>
        /// Class initializations.
        /// </summary>
        static MurzimFuseMessaging()
        {
            MurzimFuseMessagingInstancesFlagLock = new object();
            MurzimFuseMessagingInstances = new Dictionary<string, MurzimFuseMessaging>();
        }

        #endregion ----- Constructors -----
    }
}
