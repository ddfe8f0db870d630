using System;
using System.Collections.Generic;
using System.Linq;
using Nokia.Connectivity.Messaging.Messages;
using System.Runtime.InteropServices;
using System.Threading;
using Nokia.Marvin.Utilities;
using System.Reflection;
using Nokia.Chi;

namespace Nokia.Chi.Connectivity.FuseAdaptation.TestServer
{
    /// <summary>
    /// Messaging over the native test server library. All instances in the process share one server
    /// handle, one received-message list and one wait semaphore. Instances are per connection id,
    /// reference counted and obtained through CreateInstance.
    /// </summary>
    public class BaseMessaging : SynchronizeInvoke, IChiTestServerBase
    {
        /// <summary>
        /// Static so the delegate handed to the native server stays referenced and cannot be
        /// collected while the server may still call it.
        /// </summary>
        private static CallBack mInstance;
        /// <summary>
        /// Initial Test Server dll handle (unique handler)
        /// </summary>
        public static int tS_handle = -1;
        /// <summary>
        /// Guards the instance table. Both users wait at most 5 seconds for it and then throw.
        /// </summary>
        private static readonly object TstSrvBaseMessagingInstancesFlagLock = new object();
        /// <summary>
        /// One shared object per connection id; its ReferenceCount counts the CreateInstance calls
        /// not yet released.
        /// </summary>
        private static readonly Dictionary<string, BaseMessaging> tstSrv_baseMessagingInstances = new Dictionary<string, BaseMessaging>();
        private static List<byte[]> receivedMessages;
        private static Semaphore tstSrvWaitSemaphore;
        private bool initialized;
        private string connectionId;
        private static Mutex mut;
        private MarvinTraceSource trace;

        /// <summary>
        /// Changed only while TstSrvBaseMessagingInstancesFlagLock is held.
        /// </summary>
        private int ReferenceCount { get; set; }
        #region Test Server DLL wrapper

        //Messagehandling Callback function for test server
        public delegate void CallBack(IntPtr responseMessage, UInt32 Length); // length is uint32

        public delegate void InitializeDelegate();
        public delegate void InitializeTSSrvDelegate();
        public delegate void ReleaseDelegate();
        public delegate void ReleaseTSSrvDelegate();

        /// <summary>
        /// A negative return means failure; otherwise it is the handle kept in tS_handle.
        /// </summary>
        [DllImport("tsserver.dll", SetLastError = true)]
        extern static int TS_StartServer(CallBack fn, string transportGUID);

        [DllImport("tsserver.dll", SetLastError = true)]
        extern static int TS_StopServer(int handle);

        [System.Runtime.InteropServices.DllImport("tsserver.dll", SetLastError = true)]
        extern static int TS_Send(int handle, byte[] data, uint dataSize);
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Protected so that objects come through CreateInstance and are shared per connection id.
        /// </summary>
        protected BaseMessaging(IChiConnection chiConnection)
        {
            // Only the empty string is rejected here. Through CreateInstance, a null id already
            // fails at the dictionary lookup.
            if (chiConnection.GetConnectionId() != String.Empty)
            {
                connectionId = chiConnection.GetConnectionId();
            }
            else
            {
                throw new ChiFuseConnectionException("connectionId string is empty, invalid connection!"); ;
            }
        }

        /// <summary>
        /// Initialize object isData this must be called after construction and 
        /// before performing operations against the object.
        /// </summary>
        public void Initialize()
        {
            if (initialized)
            {
                // It is already initialized.
                return;
            }

            // Start our operation in the thread our object is associated with.
            if (InvokeRequired)
            {
                // Re-enters on the object's own thread, so the native calls and shared state are
                // used from that thread.
                Invoke(new InitializeDelegate(Initialize));
                return;
            }

            trace = new Nokia.Marvin.Utilities.MarvinTraceSource("BaseMessaging:TestServerDLL");

            // mInstance marks that the shared server is already set up. Later objects only set
            // their own flag.
            if (mInstance == null)
            {
                MethodBase me = MethodBase.GetCurrentMethod();

                trace.TraceVerbose("{0} being initialized.", me.Name);

                // Must be set before InitializeTsServer, which passes it to TS_StartServer.
                mInstance = ResponseEvent; //Calling back function to the PC_BE dll

                //Create a semaphore with initial count of 0 and max count of 1, Release 1 when received a message 
                tstSrvWaitSemaphore = new Semaphore(0, 1);
                mut = new Mutex();
                // The callback appends and the wait code removes, both under mut. The semaphore
                // only signals that the list may have grown.
                receivedMessages = new List<byte[]>();

                // On failure all shared state is undone and initialized stays false, so a later
                // Initialize starts from scratch.
                try
                {
                    InitializeTsServer();
                }
                catch
                {
                    ReleaseTsServer();
                    mut.Dispose();
                    tstSrvWaitSemaphore.Dispose();
                    tstSrvWaitSemaphore = null;
                    receivedMessages = null;
                    mInstance = null;
                    throw;
                }
            }

            initialized = true;
        }

        public void Initialize(bool objectFilter, bool userDefinedFilter)
        {
            // The filter flags have no effect for the test server.
            Initialize();
        }

        public virtual void InitializeTsServer()
        {
            if (InvokeRequired)
            {
                Invoke(new InitializeTSSrvDelegate(InitializeTsServer));
                return;
            }

            // The server is started once per process; later callers reuse the handle.
            if (tS_handle < 0)
            {
                // The connection id is passed as the transport GUID. A failed start leaves
                // tS_handle negative, so a later call tries again.
                tS_handle = TS_StartServer(mInstance, connectionId);

                if (tS_handle < 0)
                {
                    String Err = String.Format("Testserver startup Failed!, TS_StartServer() return value:{0}", tS_handle);
                    trace.TraceError(Err);
                    throw new Exception(Err);
                }

                //Read the MTC_STATE_INFO_IND, that is sent to testserver after connection is established. Do mot check the state as it may vary between modems
                Console.WriteLine("Initialize, return value {0}", tS_handle); //Connected to test server

                //Read the MTC_STATE_INFO_IND and discard it
                IsiMessage ind = new IsiMessage(WaitInternal(new TimeSpan(0, 0, 0, 0, 1000)), true, false);
                // The first message after connecting must have id 192. Any other id throws here,
                // and no message within one second throws from WaitInternal.
                if (ind.MessageId == 192) //MTC_STATE_INFO_IND
                {
                    Console.WriteLine("Test server ready, MTC_STATE_INFO_IND received!");
                    trace.TraceVerbose("Test server ready, MTC_STATE_INFO_IND received!");
                    // The pause lets messages that follow the indication arrive so they are
                    // dropped with it rather than taken as the first reply.
                    Thread.Sleep(100);
                    receivedMessages.Clear(); //Clearing the MTC_STATE_INFO_IND asynchronous message from received messages
                }
                else
                {
                    throw new Exception("Testserver startup Failed!");
                }
            }
        }

        /// <summary>
        /// Release object isData 
        /// </summary>
        public void Release()
        {
            // Release on an object that is not initialized does nothing, so extra calls are
            // harmless.
            if (!initialized)
            {
                return;
            }

            // Release our instance in the thread our object is associated with.
            if (InvokeRequired)
            {
                Invoke(new ReleaseDelegate(Release));
                return;
            }
            Release(true);
            GC.SuppressFinalize(this);
        }

        protected void Release(bool releasingResources)
        {
            if (mInstance != null)
            {
                if (releasingResources)
                {
                    // Drops one reference for this connection first. The shared server and handles
                    // are torn down only when this object's count reaches zero.
                    ReleaseInstance(connectionId);
                    // While other users of this connection remain, the object stays initialized.
                    if (ReferenceCount > 0)
                    {
                        return;
                    }
                    
                    // A failing stop is logged and teardown goes on, so the handles below are
                    // still freed.
                    try
                    {
                        ReleaseTsServer();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(String.Concat("TS_StopServer release failed:", ex.Message));
                    }

                    //Releasing handles
                    if (mut != null)
                    {
                        mut.Dispose();
                    }

                    if (tstSrvWaitSemaphore != null)
                    {
                        tstSrvWaitSemaphore.Dispose();

                    }

                    tstSrvWaitSemaphore = null;
                    receivedMessages.Clear();
                    receivedMessages = null;
                    mInstance = null;
                    trace.Close();
                    trace = null;
                    connectionId = null;
                    initialized = false;
                }
            }
        }

        public virtual void ReleaseTsServer()
        {
            if (InvokeRequired)
            {
                Invoke(new ReleaseTSSrvDelegate(ReleaseTsServer));
                return;
            }

            // A negative handle means no server is running. Resetting it to -1 lets the next
            // InitializeTsServer start a new one.
            if (tS_handle >= 0)
            {
                //Trying to release test server dll handling
                try
                {
                    TS_StopServer(tS_handle);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(String.Concat("TS_StopServer release failed:", ex.Message));
                }

                tS_handle = -1;
            }
        }
        #endregion

        #region Methods for callback and wait polling

        /// <summary>
        /// Callback method
        /// </summary>
        /// <param name="respMsg"></param>
        /// <param name="length"></param>
        public static void ResponseEvent(IntPtr respMsg, UInt32 length)
        {
            // Called from the native server, not on the owning thread, so the list is only touched
            // under mut.
            Console.WriteLine("ResponseEvent received");
            byte[] buf = new byte[(int)length];

            //locking the mutex as we are inside the callback function
            try
            {
                mut.WaitOne();  //Lock now, release the mutex afterwards

                //Copying the messages asynchronously handled in the Test server dll callback 
                Marshal.Copy(respMsg, buf, 0, (int)length);
                receivedMessages.Add(buf);
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Concat("ResponseEvent error:", ex.Message));
            }
            finally
            {
                Thread.Sleep(10);

                //Releasing the mutex locked above
                mut.ReleaseMutex();

                //Releasing the semaphore to count the received messages
                try
                {
                    // With a maximum count of 1, releasing while a signal is still pending throws
                    // SemaphoreFullException, which is caught below. The message is already in the
                    // list, so only the extra signal is lost.
                    tstSrvWaitSemaphore.Release();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(String.Concat("ResponseEvent, tstSrvWaitSemaphore.Release() error:", ex.Message));
                }

            }
        }
        #endregion

        private static void ReleaseInstance(string connectionId)
        {
            if (!Monitor.TryEnter(TstSrvBaseMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try
            {
                if (tstSrv_baseMessagingInstances.ContainsKey(connectionId))
                {
                    BaseMessaging tempBaseMessaging = tstSrv_baseMessagingInstances[connectionId];
                    tempBaseMessaging.ReferenceCount--;
                    if (tempBaseMessaging.ReferenceCount <= 0)
                    {
                        tstSrv_baseMessagingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(TstSrvBaseMessagingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Each call adds a reference and needs a matching Release. Initialize must still be called
        /// before any messaging.
        /// </summary>
        public static BaseMessaging CreateInstance(IChiConnection chiConnection)
        {
            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }
            if (!Monitor.TryEnter(TstSrvBaseMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try
            {
                if (!tstSrv_baseMessagingInstances.ContainsKey(chiConnection.GetConnectionId()))
                {
                    tstSrv_baseMessagingInstances[chiConnection.GetConnectionId()] = new BaseMessaging(chiConnection);
                }
                // Also counts the first user, so a new object starts at 1.
                tstSrv_baseMessagingInstances[chiConnection.GetConnectionId()].ReferenceCount++;
                return tstSrv_baseMessagingInstances[chiConnection.GetConnectionId()];

            }
            finally
            {
                Monitor.Exit(TstSrvBaseMessagingInstancesFlagLock);
            }
        }

        public string GetConnectionId()
        {
            return connectionId;
        }

        #region Implementation for send and wait methods

        private delegate byte[] SendAndReceiveDelegate(Message request, TimeSpan timeSpan);

        /// <summary>
        /// Writes to Chi an Isi message. Reads the next Isi message from MODEM
        /// </summary>
        /// <param name="req">The message to be sent</param>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>The received message</returns>
        public byte[] SendAndReceive(Message req, TimeSpan timeSpan)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
            // Queued messages are dropped before sending, so only data arriving after the clear
            // can be returned as the reply.
            byte[] ret;

            // Convert the method to being done in the thread our methods consumer requested us to work in.
            if (InvokeRequired)
            {
                return (byte[])Invoke(new SendAndReceiveDelegate(SendAndReceive), new object[] { req, timeSpan });
            }

            //Clearing all the received messages. Right now we have only one semaphore, it can get messed up.
            receivedMessages.Clear();

            //Sending the message
            Send(req, timeSpan);

            //Wait for the reply
            ret = WaitInternal(timeSpan);

            return ret;
        }

        public byte[] MsgIO(Message req, TimeSpan timeSpan)
        {
            return SendAndReceive(req, timeSpan);
        }

        private delegate void SendDelegate(Message request, TimeSpan timeSpan);

        public void Send(Message request, TimeSpan timeSpan)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
            // Convert the method to being done in the thread our methods consumer requested us to work in.
            if (InvokeRequired)
            {
                Invoke(new SendDelegate(Send), new object[] { request, timeSpan });
                return;
            }

            // Exceptions from TS_Send are logged and not rethrown. A failed send shows up only as
            // a timeout in the wait that follows.
            byte[] msg = request.Contents;
            try
            {
                TS_Send(tS_handle, msg, (uint)msg.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine(String.Concat("TS_Send error:", ex.Message));
                trace.TraceError(String.Concat("TS_Send error:", ex.Message));
            }
            trace.TraceVerbose(String.Concat("TS_Send to PC test server:", request.Contents.ToString()));

        }
        private delegate byte[] WaitDelegate(TimeSpan timeSpan);

        /// <summary>
        /// Reads the next isi message, waits for it if isData not yet available until timeout
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public byte[] Wait(TimeSpan timeSpan)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            return (WaitInternal(timeSpan));
        }

        /// <summary>
        /// A separate private method with no checks to fix issues created by simultaneous execution with other methods
        /// </summary>
        /// <param name="timeSpan"></param>
        /// <returns></returns>

        private byte[] WaitInternal(TimeSpan timeSpan)
        {
            // Going through Wait applies its initialized check on the owning thread.
            if (InvokeRequired)
            {
                return (byte[])Invoke(new WaitDelegate(Wait), new object[] { timeSpan });
            }

            byte[] retVal;
            // The loop below ends when a message is queued or a wait times out. A signal left by
            // messages already cleared only starts another full-length wait.
            Int32 receivedMessageCount = 0; //Message count received count

            //Wait till the timeout or received messages count >0
            while (tstSrvWaitSemaphore.WaitOne(timeSpan) && receivedMessages.Count == 0) //TimeSpan = Timeout for the response
            {
                //Skip a count left by messages that were already cleared
            }

            //Read the response count
            mut.WaitOne();  //Lock now, release the mutex afterwards
            receivedMessageCount = receivedMessages.Count;
            mut.ReleaseMutex();

            if (receivedMessageCount > 0)
            {
                //Copying the first received message
                mut.WaitOne();  //Lock now, release the mutex afterwards
                // Only the oldest message is returned; the rest stay for later waits.
                retVal = receivedMessages[0]; //Schedule to return the first received message
                receivedMessages.RemoveAt(0); //Remove the returned message
                mut.ReleaseMutex();
                trace.TraceVerbose(String.Concat("MessageReceived from PC test server:", retVal.ToString()));
            }
            else
            {
                //Clearing all old stuffs
                receivedMessages.Clear();

                // Anything queued by now is dropped before the timeout is thrown.
                throw new Exception("Test Server dll wait Timeout occurred!");
            }

            return retVal;
        }

        private delegate byte[] WaitIndDelegate(TimeSpan timeSpan);

        public byte[] WaitInd(TimeSpan timeSpan)
        {
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
            // Start our operation in the thread our object is associated with.
            if (InvokeRequired)
            {
                return (byte[])Invoke(new WaitIndDelegate(WaitInd), new object[] { timeSpan });
            }
            return Wait(timeSpan);
        }

        private delegate byte[] SendAndReceiveAsyncDelegate(Message request, TimeSpan timeSpan, bool leaveFilterFalse);

        /// <summary>
        /// The asynchronous variants are not supported by the test server and always throw.
        /// </summary>
        public byte[] SendAndReceiveAsync(Message req, TimeSpan timeSpan, bool leaveFilterFalse)
        {
            throw new NotImplementedException("This is not implemented for Test Server");
        }

        private delegate byte[] WaitIndAsyncDelegate(TimeSpan timeSpan, bool leaveFilterFalse);

        public byte[] WaitIndAsync(TimeSpan timeSpan, bool leaveFilterFalse)
        {
            throw new NotImplementedException("This is not implemented for Test Server");
        }

        public byte[] WaitAsync(TimeSpan timeSpan, bool leaveFilterFalse)
        {
            throw new NotImplementedException("This is not implemented for Test Server");
        }

        #endregion
    }

}
