/*
 * Adapts a ChiLucidConnection's device IO to ISI request/response messaging for many caller
 * threads. Initialize binds the connection. After that, each send or wait call is marshaled
 * through SynchronizeInvoke when required, fetches or lazily creates an IsiStream keyed by the
 * calling thread's managed id, and returns the reply as a byte array. While any stream exists, one
 * device-IO receive handler copies every incoming packet into all streams. A connection-state
 * change drops every stream on a background task, so the next call rebuilds them against the new
 * device IO. One static lock guards the stream table across all instances, and Release tears
 * everything down.
 */
namespace Nokia.Chi.Connectivity
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using Nokia.Chi;
    using Nokia.Chi.Connectivity.LucidAdaptation;
    using Nokia.Connectivity.Messaging.Messages;
    using Nokia.Lucid.IsiStream;
    using Nokia.Lucid.UsbDeviceIo;
    using Nokia.Marvin.Utilities;
    using IsiMessage = Nokia.Lucid.IsiStream.IsiMessage;

    /// <summary>
    ///     BaseMessaging class.
    /// </summary>
    public class BaseMessaging : SynchronizeInvoke, IBaseMessaging, IInitializable, IReleasable
    {
        /// <summary>
        ///     Delegate for SendAndReceiveAsync
        /// </summary>
        /// <param name="request">Message Request</param>
        /// <param name="timeSpan">Time Span</param>
        /// <param name="leaveFilterFalse">Leave Filter to False after execution</param>
        /// <returns>byte array</returns>
        private delegate byte[] SendAndReceiveAsyncDelegate(Message request, TimeSpan timeSpan, bool leaveFilterFalse);

        /// <summary>
        ///     Delegate for SendAndReceive
        /// </summary>
        /// <param name="request">Message Request</param>
        /// <param name="timeSpan">Time Span</param>
        /// <returns>byte array</returns>
        private delegate byte[] SendAndReceiveDelegate(Message request, TimeSpan timeSpan);

        /// <summary>
        ///     Delegate for Send
        /// </summary>
        /// <param name="request">Message Request</param>
        /// <param name="timeSpan">Time Span</param>
        private delegate void SendDelegate(Message request, TimeSpan timeSpan);

        /// <summary>
        ///     Delegate for Initialize
        /// </summary>
        public delegate void InitializeDelegate(bool objectFilter, bool userDefinedFilter);

        /// <summary>
        ///     Delegate for Release
        /// </summary>
        public delegate void ReleaseDelegate();

        /// <summary>
        ///     Delegate for WaitAsync
        /// </summary>
        /// <param name="timeSpan">TimeSpan</param>
        /// <param name="leaveFilterFalse">Leave Filter to False after execution</param>
        /// <returns>byte array</returns>
        private delegate byte[] WaitAsyncDelegate(TimeSpan timeSpan, bool leaveFilterFalse);

        /// <summary>
        ///     Delegate for Wait
        /// </summary>
        /// <param name="timeSpan">TimeSpan</param>
        /// <returns>byte array</returns>
        private delegate byte[] WaitDelegate(TimeSpan timeSpan);

        /// <summary>
        ///     Delegate for WaitInd
        /// </summary>
        /// <param name="timeSpan">TimeSpan</param>
        /// <returns>byte array</returns>
        private delegate byte[] WaitIndDelegate(TimeSpan timeSpan);

        /// <summary>
        ///     Delegate for WaitIndAsync
        /// </summary>
        /// <param name="timeSpan">TimeSpan</param>
        /// <param name="leaveFilterFalse">boolean flag</param>
        /// <returns>byte array</returns>
        private delegate byte[] WaitIndAsyncDelegate(TimeSpan timeSpan, bool leaveFilterFalse);

        /// <summary>
        ///     ChiLucidConnection instance
        /// </summary>
        private ChiLucidConnection m_ChilucidConnection;

        /// <summary>
        ///     resouceReleases flag
        /// </summary>
        private bool resourcesReleased;

        /// <summary>
        ///     initialized flag
        /// </summary>
        private bool initialized;

        /// <summary>
        ///     connectinId
        /// </summary>
        private string connectionId;

        /// <summary>
        ///     isObjectIdFilterEnabled flag
        /// </summary>
        private bool isObjectIdFilterEnabled;

        /// <summary>
        ///     IsiStreemInstances
        /// </summary>
        private IDictionary<int, IsiStream> isiStreamInstances;

        /// <summary>
        ///     chiConnection instance
        /// </summary>
        private readonly IChiConnection chiConnection;

        /// <summary>
        ///     base messaging instance flag
        /// </summary>
        private static readonly object BaseMessagingInstancesFlagLock = new object();

        /// <summary>
        /// no deviceIo with received
        /// </summary>
        private const string NoIsiStreamExistException = "BaseMessaging: no deviceIO exists: Device connection broken error!";

        /// <summary>
        ///     trace
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        ///     Asynchronous API
        /// </summary>
        public IAsyncResult AsyncResult;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseMessaging"/> class.
        /// </summary>
        /// <param name="chiConnection">Chi Connection</param>
        protected BaseMessaging(IChiConnection chiConnection)
        {
            // GetConnectionId is read here, so a null connection fails in the constructor;
            // CreateInstance rejects null before reaching it. The id is cached, later only logged
            // or returned, and cleared by Release(bool).
            this.connectionId = chiConnection.GetConnectionId();
            this.chiConnection = chiConnection;
        }

        /// <summary>
        ///     Initialize
        /// </summary>
        public void Initialize()
        {
            // Both flags false: streams created later start with object-id filtering off.
            this.Initialize(false, false);
        }

        /// <summary>
        ///     Initialize
        /// </summary>
        /// <param name="objectFilter">ObjectFilter</param>
        /// <param name="userDefinedFilter">userDefinedFilter</param>
        public void Initialize(bool objectFilter, bool userDefinedFilter)
        {
            // Once Release(bool) has run, this instance cannot be re-initialized;
            // resourcesReleased is never set back to false after it becomes true.
            if (this.resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Repeated calls are no-ops, so the filter arguments of a second call are ignored.
            if (this.initialized)
            {
                return;
            }

            // The re-entered call on the SynchronizeInvoke thread repeats the checks above before
            // doing the work.
            if (this.InvokeRequired)
            {
                this.Invoke(new InitializeDelegate(this.Initialize), new object[] { objectFilter, userDefinedFilter });
                return;
            }

            // With no connection nothing is set up and initialized stays false, so every later
            // send or wait throws "Not initialized.".
            if (this.chiConnection != null)
            {
                // Only the concrete ChiLucidConnection type is accepted, because its LucidDeviceIo
                // and OnConnectionStateChanged are used directly; any other IChiConnection throws
                // WrongConnectionTypeException.
                this.m_ChilucidConnection = this.chiConnection as ChiLucidConnection;
                if (null == this.m_ChilucidConnection)
                {
                    throw new WrongConnectionTypeException(typeof(IChiLucidConnection).ToString());
                }
                
                // The table starts empty; a stream is only created on the first send or wait from
                // each thread.
                this.isiStreamInstances = new Dictionary<int, IsiStream>();
                // Removed again in Release(bool); the handler adopts the connection carried by the
                // event and drops all streams.
                this.m_ChilucidConnection.OnConnectionStateChanged += this.OnconnectionStateChanged;
                MethodBase currentMethod = MethodBase.GetCurrentMethod();
                // Tracing exists only after Initialize; Release(bool) closes it and sets it to
                // null.
                this.trace = new MarvinTraceSource("BaseMessaging");
                this.trace.TraceVerbose("{0} being initialized.", currentMethod.Name);
                // Only objectFilter is stored; it becomes the ObjectIdFilterEnabled value of each
                // new stream and the value WaitInd restores.
                this.isObjectIdFilterEnabled = objectFilter;
                this.resourcesReleased = false;
                // Set last, so an exception in the steps above leaves initialized false and
                // Initialize can run again.
                this.initialized = true;
            }
        }

        /// <summary>
        /// GetIsiStream
        /// </summary>
        /// <param name="managedThreadId">managed thread id</param>
        /// <param name="objectFilter">object filter</param>
        /// <param name="m_ChilucidConnection">Chi Lucid Connection</param>
        /// <returns>internal stream</returns>
        private IsiStream GetIsiStream(int managedThreadId, bool objectFilter, ChiLucidConnection m_ChilucidConnection)
        {
            IsiStream instance = null;
            // The lock is static, so callers on every BaseMessaging instance compete for it;
            // waiting more than 5000 ms raises SimultaneousResourceHandlingException instead of
            // blocking indefinitely.
            if (!Monitor.TryEnter(BaseMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            // A missing device IO yields a null stream; every caller turns null into
            // InvalidOperationException with NoIsiStreamExistException.
            if (m_ChilucidConnection.LucidDeviceIo == null)
            {
                this.trace.TraceError("GetIsiStream failure: deviceIO does not exist. Connection break ?");
                // This branch has no finally, so the lock is released explicitly before returning
                // null.
                Monitor.Exit(BaseMessagingInstancesFlagLock);
            }
            else
            {
                try
                {
                    // Each thread gets its own stream. Because HandleDataReceivedFromDeviceIo adds
                    // every packet to all streams, each thread's stream receives its own copy.
                    if (!this.isiStreamInstances.ContainsKey(managedThreadId))
                    {
                        this.trace.TraceVerbose("GetIsiStream: new IsiStream needed:" + managedThreadId);

                        this.isiStreamInstances[managedThreadId] = new IsiStream();
                        // Outgoing bytes from the stream go straight to the device IO: the full
                        // message buffer and its count. LucidDeviceIo is read from the passed
                        // connection each time the event fires.
                        this.isiStreamInstances[managedThreadId].OnSendRequest += (s, e) => m_ChilucidConnection.LucidDeviceIo.Send(e.Message.Message.ToArray(), (uint)e.Message.Message.Count);
                        this.isiStreamInstances[managedThreadId].ObjectIdFilterEnabled = objectFilter;
                        // Subscribe the receive handler only when the first stream is added.
                        // Example: thread 7 creates the first stream (count 1) and subscribes;
                        // thread 9 then makes the count 2 and subscribes nothing, so packets are
                        // not delivered twice. removeAllIsiStreams unsubscribes when the table is
                        // emptied.
                        if (this.isiStreamInstances.Count == 1)
                        {
                            this.trace.TraceVerbose("GetIsiStream: new IsiStream needed create also the receive handler, Object ID:" + this.isiStreamInstances[managedThreadId].ObjectId);
                            this.m_ChilucidConnection.LucidDeviceIo.OnReceived += this.HandleDataReceivedFromDeviceIo;
                        }
                    }

                    // An existing stream is reused and keeps whatever ObjectIdFilterEnabled value
                    // earlier calls left on it.
                    instance = this.isiStreamInstances[managedThreadId];
                }
                finally
                {
                    Monitor.Exit(BaseMessagingInstancesFlagLock);
                }
            }

            // Null only when LucidDeviceIo was null.
            return instance;
        }

        /// <summary>
        /// remove all iisiStreams 
        /// </summary>
        private void removeAllIsiStreams()
        {
            this.trace.TraceVerbose("removeAllIsiStreams called.");
            try
            {
                // Unsubscribing only when streams existed matches GetIsiStream, which subscribes
                // only when a stream is added. Both callers in this class hold
                // BaseMessagingInstancesFlagLock while calling this.
                if (this.isiStreamInstances.Count > 0)
                {
                    // Walks backwards and rebuilds the key list on each pass, so removing a key
                    // never shifts an index still to be visited. Example: with keys listed as [7,
                    // 9], index 1 removes 9, then index 0 removes 7.
                    for (int index = this.isiStreamInstances.Count - 1; index >= 0; index--)
                    {
                        int key = this.isiStreamInstances.Keys.ToList()[index];
                        this.isiStreamInstances[key].Dispose();
                        this.isiStreamInstances.Remove(key);
                    }

                    // After a disconnect the device IO may be null; then there is no event to
                    // unsubscribe from.
                    if (null != this.m_ChilucidConnection.LucidDeviceIo)
                    {
                        this.m_ChilucidConnection.LucidDeviceIo.OnReceived -= this.HandleDataReceivedFromDeviceIo;
                    }
                }
            }
            catch (Exception e)
            {
                this.trace.TraceError("removeAllIsiStreams exception:" + e.Message);
                // Rethrown after logging; Release(bool) wraps it in InvalidOperationException and
                // the state-change task only logs it.
                throw;
            }
        }

        /// <summary>
        ///     Release
        /// </summary>
        public void Release()
        {
            // A never-initialized instance has nothing to release. After a release initialized
            // stays true, and Release(bool) returns early on resourcesReleased.
            if (!this.initialized)
            {
                return;
            }

            // Marshals onto the SynchronizeInvoke thread like every other public entry point.
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(this.Release), new object[0]);
                return;
            }

            // true selects the clean-up branch; with false, Release(bool) does nothing in this
            // class.
            this.Release(true);
        }

        /// <summary>
        ///     Release all resources in use.
        ///     Releases unmanaged resources and optionally releases managed resources.
        /// </summary>
        /// <param name="releasing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Release(bool releasing)
        {
            // A second Release is a no-op.
            if (this.resourcesReleased)
            {
                return;
            }

            if (releasing)
            {
                // Same static lock as GetIsiStream and the state-change task, so streams are not
                // created or dropped while they are being torn down.
                if (!Monitor.TryEnter(BaseMessagingInstancesFlagLock, 5000))
                {
                    throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
                }

                try
                {
                    Console.WriteLine("Messaging streams Released.");
                    // Unsubscribing first stops further connection-state events from queueing new
                    // clean-up tasks.
                    this.m_ChilucidConnection.OnConnectionStateChanged -= this.OnconnectionStateChanged;
                    // Set before the streams are removed, so a state-change task already waiting
                    // for the lock sees it and skips its work.
                    this.resourcesReleased = true;
                    // Disposes each stream and detaches the device-IO receive handler.
                    this.removeAllIsiStreams();
                    this.isiStreamInstances.Clear();
                    this.trace.Close();
                    this.trace = null;
                    // GetConnectionId returns an empty string after release.
                    this.connectionId = string.Empty;
                }
                catch (Exception e)
                {
                    // Only the message text is carried over; the caught exception is not passed as
                    // InnerException. Steps that ran before the failure stay done, including
                    // resourcesReleased, so calling Release again returns early.
                    throw new InvalidOperationException("Basemessaging:Release exception:" + e.Message);
                }
                finally
                {
                    Monitor.Exit(BaseMessagingInstancesFlagLock);
                }
            }
        }

        /// <summary>
        /// Convert IsiMsgToBytes
        /// </summary>
        /// <param name="isiMessage">Isi Message</param>
        /// <returns>byte array</returns>
        private byte[] ConvertIsiMsgToBytes(IsiMessage isiMessage)
        {
            return isiMessage.Message.ToArray();
        }

        /// <summary>
        /// DataReceived From DeviceIo
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventArgs">event args</param>
        private void HandleDataReceivedFromDeviceIo(object sender, OnReceivedEventArgs eventArgs)
        {
            byte[] receivedData = eventArgs.Data;
            List<IsiStream> streams;
            // The streams are copied under the lock and delivered outside it, so a slow Add does
            // not hold up GetIsiStream or Release, and the table may change while delivery runs.
            // This is a blocking lock, unlike the 5000 ms TryEnter used elsewhere.
            lock (BaseMessagingInstancesFlagLock)
            {
                streams = this.isiStreamInstances.Values.ToList();
            }

            // Every stream gets the same received array; no filtering by object id happens here.
            foreach (var item in streams)
            {
                item.Add(receivedData);
            }
        }

        /// <summary>
        /// CreateInstance
        /// </summary>
        /// <param name="chiConnection">Chi connection</param>
        /// <returns>Base messaging</returns>
        public static BaseMessaging CreateInstance(IChiConnection chiConnection)
        {
            // Checked before taking the lock, because the constructor calls GetConnectionId on the
            // argument.
            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            // Construction is serialized on the shared static lock. The returned instance still
            // needs Initialize before any messaging call.
            if (!Monitor.TryEnter(BaseMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            BaseMessaging instance = null;
            try
            {
                // The constructor only caches the connection and its id.
                instance = new BaseMessaging(chiConnection);
            }
            finally
            {
                Monitor.Exit(BaseMessagingInstancesFlagLock);
            }

            return instance;
        }

        /// <summary>
        ///     GetConnectionId
        /// </summary>
        /// <returns>connection id come as string</returns>
        public string GetConnectionId()
        {
            return this.connectionId;
        }

        /// <summary>
        /// OnconnectionState Changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">OnReceivedConnectionStateChangeEvent e</param>
        private void OnconnectionStateChanged(object sender, OnReceivedConnectionStateChangeEvent e)
        {
            // Checked again inside the task, because Release may run between this check and the
            // task taking the lock.
            if (this.resourcesReleased)
            {
                return;
            }

            // Runs on a separate task, so the thread raising the event is not blocked by the wait
            // of up to 5000 ms for the lock.
            var t = new Task(
                () =>
                {
                    // A timeout here throws inside the task, where this code never observes it.
                    if (!Monitor.TryEnter(BaseMessagingInstancesFlagLock, 5000))
                    {
                        throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
                    }
                    try
                    {
                        if (!this.resourcesReleased)
                        {
                            bool deviceReceiverIoSet = true;
                            // Adopts the connection from the event; later GetIsiStream calls pass
                            // it to new streams.
                            this.m_ChilucidConnection = e.m_ChilucidConnection;
                            if (this.m_ChilucidConnection.LucidDeviceIo == null)
                            {
                                deviceReceiverIoSet = false;
                            }

                            this.trace.TraceWarning("BaseMessaging: OnconnectionStateChanged called, connection present:" + deviceReceiverIoSet);
                            this.trace.TraceWarning("BaseMessaging: connection path:" + this.connectionId);
                            // Dropping all streams makes the next call on each thread create a
                            // fresh stream. The first new stream subscribes the receive handler
                            // again on the current device IO.
                            this.removeAllIsiStreams();
                        }
                    }
                    catch (Exception exception)
                    {
                        // Errors are only logged; the event source never sees them.
                        this.trace.TraceError("BaseMessaging: OnconnectionStateChanged exception:" + exception.Message);
                    }
                    finally
                    {
                        Monitor.Exit(BaseMessagingInstancesFlagLock);
                    }
                    return;
                });
            // Started without being awaited, so the handler returns before the clean-up runs.
            t.Start();
        }

        /// <summary>
        ///     Wait
        /// </summary>
        /// <param name="timeSpan">TimeSpan</param>
        /// <returns>byte array</returns>
        public byte[] Wait(TimeSpan timeSpan)
        {
            // Every public messaging call checks initialized before marshaling.
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            // The marshaled call re-enters this method on the invoke thread, so the stream is
            // keyed to that thread's id, not the caller's.
            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new WaitDelegate(this.Wait), new object[] { timeSpan });
            }

            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Gets or creates this thread's stream; the instance filter default applies only when
            // the stream is created.
            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }

            byte[] responseBytes = new byte[0];
            try
            {
                var response = new IsiMessage();
                // Blocks for up to timeSpan waiting for the next message on this thread's stream.
                stream.Receive(
                    out response,
                    timeSpan);
                // A non-positive PhonetLength counts as a bad reply; the throw is caught below
                // like any other failure.
                if (response.PhonetLength <= 0)
                {
                    throw new InvalidDataException("Invalid response from device, incorrect message length.");
                }

                this.trace.TraceVerbose("length of received message:" + response.PhonetLength);
                responseBytes = this.ConvertIsiMsgToBytes(response);
            }
            catch (Exception e)
            {
                string s = string.Format("BaseMessaging:Wait exception:{0}", e.Message);
                this.trace.TraceError(s);
                // Every failure inside the try, including the length check, leaves as
                // TimeoutException carrying only the message text.
                throw new TimeoutException(s);
            }

            return responseBytes;
        }

        /// <summary>
        ///     SendAndReceive
        /// </summary>
        /// <param name="req">message</param>
        /// <param name="timeSpan">TimeSpan</param>
        /// <returns>byte array</returns>
        public byte[] SendAndReceive(Message req, TimeSpan timeSpan)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new SendAndReceiveDelegate(this.SendAndReceive), new object[] { req, timeSpan });
            }

            this.trace.TraceVerbose("BaseMessaging: {0} called.", MethodBase.GetCurrentMethod().Name);
            // The request and its reply both travel through this thread's stream.
            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }

            byte[] responseBytes = new byte[0];
            IsiMessage response = null;

            try
            {
                var temp = new byte[req.Contents.Length];

                temp = req.Contents;

                // The request is built from the raw contents of the message.
                var request = new IsiMessage(temp);
                stream.SendAndReceive(
                    request,
                    out response,
                    timeSpan);
                this.trace.TraceVerbose("SendAndReceive Done.");

                // A null response and a bad length are reported separately; both raise
                // InvalidDataException, which the catch turns into TimeoutException.
                if (response != null)
                {
                    if (response.PhonetLength <= 0)
                    {
                        throw new InvalidDataException("Invalid response from device, incorrect message length.");
                    }

                    this.trace.TraceVerbose("length of received message:" + response.PhonetLength);
                }
                else
                {
                    throw new InvalidDataException("Response message was NULL.");
                }

                responseBytes = this.ConvertIsiMsgToBytes(response);
            }
            catch (Exception e)
            {
                string s = string.Format("BaseMessaging:SendAndReceive exception:{0}", e.Message);
                // When a response arrived, its byte count is appended to the error message.
                if (response != null)
                {
                    s += " Data lenght: " + response.Message.Count;
                }

                this.trace.TraceError(s);
                throw new TimeoutException(s);
            }

            return responseBytes;
        }

        /// <summary>
        /// MsgIO
        /// </summary>
        /// <param name="req">Message Request</param>
        /// <param name="timeSpan">Time Span</param>
        /// <returns>Byte array</returns>
        public byte[] MsgIO(Message req, TimeSpan timeSpan)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new SendAndReceiveDelegate(this.MsgIO), new object[] { req, timeSpan });
            }

            this.trace.TraceVerbose("BaseMessaging: {0} called.", MethodBase.GetCurrentMethod().Name);

            byte[] responseBytes = new byte[0];

            try
            { 
                // Writes to the device IO directly, bypassing the per-thread streams and their
                // object-id filter. A null LucidDeviceIo throws here, and the catch turns that
                // into TimeoutException.
                this.m_ChilucidConnection.LucidDeviceIo.Send(req.Contents, (uint)req.Contents.Length);
                // Takes whatever the device IO returns next within timeSpan; no matching against
                // the request happens here.
                this.m_ChilucidConnection.LucidDeviceIo.Receive(out responseBytes, timeSpan);

                // An empty read counts as failure. Example: a read of 0 bytes raises
                // InvalidDataException, which is reported as TimeoutException.
                if (responseBytes.Length <= 0)
                {
                    throw new InvalidDataException("Invalid response from device, incorrect message length.");
                }

                this.trace.TraceVerbose("length of received message:" + responseBytes.Length);

            }
            catch (Exception e)
            {
                string s = string.Format("BaseMessaging:MsgIO exception:{0}", e.Message);
                this.trace.TraceError(s);
                throw new TimeoutException(s);
            }

            return responseBytes;
        }

        /// <summary>
        ///     Send 
        /// </summary>
        /// <param name="req">Message</param>
        /// <param name="timeSpan">TimeSpan</param>
        public void Send(Message req, TimeSpan timeSpan)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new SendDelegate(this.Send), new object[] { req, timeSpan });
                return;
            }

            // On a thread's first use this creates the stream and, for the first stream overall,
            // subscribes the receive handler that later waits rely on.
            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }

            var temp = new byte[req.Contents.Length];

            temp = req.Contents;

            // Built outside the try, so a failure while constructing the message is not converted
            // to TimeoutException.
            var request = new IsiMessage(temp);

            // Nothing is awaited here; the reply has to be read with one of the wait methods.
            try
            {
                stream.Send(request);
            }
            catch (Exception e)
            {
                string s = string.Format("BaseMessaging:Send exception:{0}", e.Message);
                this.trace.TraceError(s);
                throw new TimeoutException(s);
            }
        }

        /// <summary>
        /// WaitInd Api
        /// </summary>
        /// <param name="timeSpan">Timespan</param>
        /// <returns>byte aaray</returns>
        public byte[] WaitInd(TimeSpan timeSpan)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new WaitIndDelegate(this.WaitInd), new object[] { timeSpan });
            }

            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }

            // Filtering is switched off only for this receive, so messages are taken without
            // object-id filtering; the finally turns it back on.
            if (this.isObjectIdFilterEnabled)
            {
                stream.ObjectIdFilterEnabled = false;
            }

            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            var response = new IsiMessage();

            // Receive failures are logged and not rethrown; the length check below decides whether
            // the call throws.
            try
            {
                stream.Receive(
                    out response,
                    timeSpan);
            }
            catch (Exception e)
            {
                string s = string.Format("Error in Lucid :WaitInd ;" + e.Message);
                Nokia.Chi.HelperFunctions.AppendTraceText(s);
                this.trace.TraceError(s);
            }
            finally
            {
                // Restored even when Receive failed, so the stream keeps the instance's filter
                // setting for later calls on this thread.
                if (this.isObjectIdFilterEnabled)
                {
                    stream.ObjectIdFilterEnabled = true;
                }
            }

            // Thrown directly as InvalidDataException rather than wrapped in TimeoutException.
            if (response.Message.Count <= 0)
            {
                throw new InvalidDataException("Invalid response from device, zero lenght message received.");
            }

            byte[] responseBytes = this.ConvertIsiMsgToBytes(response);
            return responseBytes;
        }

        /// <summary>
        /// SendAndReceiveAdync Api
        /// </summary>
        /// <param name="req">Message</param>
        /// <param name="timeSpan">Timespan</param>
        /// <param name="leaveFilterFalse">boolean</param>
        /// <returns>byte aaray</returns>
        public byte[] SendAndReceiveAsync(Message req, TimeSpan timeSpan, bool leaveFilterFalse)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new SendAndReceiveAsyncDelegate(this.SendAndReceiveAsync), new object[] { req, timeSpan, leaveFilterFalse });
            }

            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }

            // Filtering is turned off whatever the instance default is.
            stream.ObjectIdFilterEnabled = false;
            var response = new IsiMessage();

            try
            {
                var temp = new byte[req.Contents.Length];

                temp = req.Contents;

                var request = new IsiMessage(temp);
                // Sends the request and waits up to timeSpan for the reply, with filtering off.
                stream.SendAndReceive(
                    request,
                    out response,
                    timeSpan);
            }
            catch (Exception e)
            {
                string s = string.Format("Error in Lucid :SendAndReceiveAsync ;" + e.Message);
                Nokia.Chi.HelperFunctions.AppendTraceText(s);
                this.trace.TraceError(s);
                throw new TimeoutException(s);
            }
            finally
            {
                // Unless leaveFilterFalse is set, the filter is set to true whatever
                // isObjectIdFilterEnabled holds. Example: with leaveFilterFalse true the stream
                // stays unfiltered, and later Wait or SendAndReceive calls on this thread also
                // receive without filtering until a call sets the filter back.
                if (!leaveFilterFalse)
                {
                    stream.ObjectIdFilterEnabled = true;
                }
            }

            // The reply is converted without the null or length checks that SendAndReceive makes.
            byte[] responseBytes = this.ConvertIsiMsgToBytes(response);
            return responseBytes;
        }

        /// <summary>
        /// WaitIndAdync Api
        /// </summary>
        /// <param name="timeSpan">Timespan</param>
        /// <param name="leaveFilterFalse">Leave Filter to False after execution</param>
        /// <returns>byte aaray</returns>
        public byte[] WaitIndAsync(TimeSpan timeSpan, bool leaveFilterFalse)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new WaitIndAsyncDelegate(this.WaitIndAsync), new object[] { timeSpan, leaveFilterFalse });
            }

            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }

            // Filtering is off for this wait; with leaveFilterFalse it stays off for later calls
            // on this thread.
            stream.ObjectIdFilterEnabled = false;
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            byte[] responseBytes = new byte[0];
            try
            {
                var response = new IsiMessage();
                stream.Receive(
                    out response,
                    timeSpan);
                // Unlike WaitInd, the catch below wraps a bad length into TimeoutException.
                if (response.PhonetLength <= 0)
                {
                    throw new InvalidDataException("Invalid response from device, incorrect message length.");
                }

                this.trace.TraceVerbose("length of received message:" + response.PhonetLength);
                responseBytes = this.ConvertIsiMsgToBytes(response);
            }
            catch (Exception e)
            {
                string s = string.Format("BaseMessaging:WaitIndAsync exception:{0}", e.Message);
                this.trace.TraceError(s);
                throw new TimeoutException(s);
            }
            finally
            {
                // The finally runs even when the catch rethrows, so a timed-out wait still
                // re-enables filtering unless leaveFilterFalse is set.
                if (!leaveFilterFalse)
                {
                    stream.ObjectIdFilterEnabled = true;
                }
            }

            return responseBytes;
        }

        /// <summary>
        ///     WaitAsync
        /// </summary>
        /// <param name="timeSpan">Timespan</param>
        /// <param name="leaveFilterFalse">Leave Filter to False after execution</param>
        /// <returns>byte array</returns>
        public byte[] WaitAsync(TimeSpan timeSpan, bool leaveFilterFalse)
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.InvokeRequired)
            {
                return (byte[])this.Invoke(new WaitAsyncDelegate(this.WaitAsync), new object[] { timeSpan, leaveFilterFalse });
            }

            IsiStream stream = this.GetIsiStream(Thread.CurrentThread.ManagedThreadId, this.isObjectIdFilterEnabled, this.m_ChilucidConnection);
            if (stream == null)
            {
                throw new InvalidOperationException(NoIsiStreamExistException);
            }
            // Same sequence as WaitIndAsync: filtering off, receive, length check, then the filter
            // restored unless leaveFilterFalse is set.
            stream.ObjectIdFilterEnabled = false;
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            byte[] responseBytes = new byte[0];
            try
            {
                var response = new IsiMessage();
                stream.Receive(
                    out response,
                    timeSpan);
                if (response.PhonetLength <= 0)
                {
                    throw new InvalidDataException("Invalid response from device, incorrect message length.");
                }

                this.trace.TraceVerbose("length of received message:" + response.PhonetLength);
                responseBytes = this.ConvertIsiMsgToBytes(response);
            }
            catch (Exception e)
            {
                string s = string.Format("BaseMessaging:WaitIndAsync exception:{0}", e.Message);
                this.trace.TraceError(s);
                throw new TimeoutException(s);
            }
            finally
            {
                // Runs after a rethrow from the catch as well, so a failed wait also sets the
                // filter back to true.
                if (!leaveFilterFalse)
                {
                    stream.ObjectIdFilterEnabled = true;
                }
            }

            return responseBytes;
        }
    }
}
