using System;
using System.IO;
using System.Reflection;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.Connectivity.Messaging;
using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using Nokia.Chi.Connectivity;
using System.Text;

namespace Nokia.Chi.Connectivity.JsonMessaging
{
    /// <summary>
    /// One instance is shared per connection ID through a reference count. Each public method
    /// re-enters itself through Invoke while InvokeRequired is true, so the body below that check
    /// runs only where InvokeRequired is false.
    /// </summary>
    public class JsonMessaging : SynchronizeInvoke, IJsonMessaging
    {
        // A static Dictionary containing JsonMessaging objects for openend connections.
        // The connection ID is used as a key,
        private static readonly Dictionary<string, JsonMessaging> JsonMessagingInstances = new Dictionary<string, JsonMessaging>();

        // Flag lock to be used with the singleton pattern
        private static readonly object JsonMessagingInstancesFlagLock = new object();

        // Number of times that the same object has been requested.
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Held for one SendAndReceive or Send, so only one request/response exchange runs at a
        /// time on this connection ID.
        /// </summary>
        private readonly JsonMessagingMutex jsonMessagingMutex;
        private bool resourcesReleased = false;
        private bool initialized = false;
        private string connectionId;
        private MarvinTraceSource trace;
        private IBaseMessaging baseMessaging;

        #region Delegates

        public delegate void InitializeDelegate();
        public delegate void ReleaseDelegate();

        private delegate JsonRpcResponse SendAndReceiveDelegate(JsonRpcRequest request, TimeSpan timeSpan);
        private delegate void SendDelegate(JsonRpcRequest request, TimeSpan timeSpan);
        private delegate string SendStringDelegate(string request, TimeSpan timeSpan);
        private delegate string SendStringDelegateFixed(string request);
        private delegate JsonRpcResponse WaitDelegate(TimeSpan timeSpan);
        private delegate string WaitIndDelegate(TimeSpan timeSpan);

        #endregion

        /// <summary>
        /// Static, so request IDs are counted across all connections, not per instance, starting at
        /// 1.
        /// </summary>
        private static int messageIdCounter = 1;
        /// <summary>
        /// Used only by the one-argument SendSynchronous, which takes no timeout.
        /// </summary>
        private TimeSpan ReceiveTimeout = TimeSpan.FromMilliseconds(
            5000);

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonMessaging"/> class.
        /// </summary>
        /// <param name="chiConnection">The connection used as the communication channel</param>
        protected JsonMessaging(
            IChiConnection chiConnection)
        {
            // Stays false when the connection type is neither Fuse nor Lucid, which makes the
            // constructor throw.
            bool IsSuccessfull = false;
            
            // Kept so that ReleaseInstance removes this object under the same key CreateInstance
            // stored it with.
            connectionId = chiConnection.GetConnectionId();

            if (chiConnection.ConnectionTypeGet() == Connectivity.ConnectionType.Fuse)
            {
                IsSuccessfull = CreateFuseMessaging(chiConnection);
            }
            else if(chiConnection.ConnectionTypeGet() == Connectivity.ConnectionType.Lucid)
            {
                IsSuccessfull = CreateLucidMessaging(chiConnection);
            }

            if (!IsSuccessfull)
            {
                throw new Exception("Not known interface type received: " + chiConnection.ConnectionTypeGet());
            }
            
            // Reached only after a messaging object was created, so a rejected connection type
            // creates no mutex.
            jsonMessagingMutex = new JsonMessagingMutex(connectionId);
        }

        private bool CreateFuseMessaging(IChiConnection  chiConnection)
        {
            bool IsSuccessfull = false;
            // Assumes that an object reporting ConnectionType.Fuse implements IChiFuseConnection.
            // Otherwise the cast throws InvalidCastException out of the constructor.
            IChiFuseConnection _connectionFuse = (IChiFuseConnection)chiConnection;
            baseMessaging = _connectionFuse.CreateMessaging();
            IsSuccessfull = true;
            return IsSuccessfull;
        }

        private bool CreateLucidMessaging(IChiConnection chiConnection)
        {
            bool IsSuccessfull = false;
            IChiLucidConnection _connectionLucid = (IChiLucidConnection)chiConnection;
            baseMessaging = _connectionLucid.CreateMessaging();
            IsSuccessfull = true;
            return IsSuccessfull;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Performs the initialization operations.
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">The method has been called after the Release() method has been called.</exception>
        public void Initialize()
        {
            // If the resource is already initialized, don't initialize again.
            if (initialized)
            {
                // Later callers sharing this instance return here, so baseMessaging.Initialize
                // runs once per instance.
                return;
            }

            // Checked after initialized because the final Release resets initialized to false. A
            // released object therefore reaches this check and throws.
            if (resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            if (InvokeRequired)
            {
                Invoke(new InitializeDelegate(Initialize));
            }
            else
            {
                // trace is created here, not in the constructor. Initialize must therefore run
                // before the send and wait methods, which all write to trace.
                MethodBase methodBase = MethodBase.GetCurrentMethod();
                trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);

                // Start listening for incomming messages.
                baseMessaging.Initialize(false, false);

                initialized = true;
            }
        }

        #endregion

        #region Release resources

        /// <summary>
        /// Releases all acquired resources.
        /// </summary>
        public void Release()
        {
            // Release before Initialize does nothing and leaves the reference count unchanged.
            if (!initialized)
            {
                return;
            }

            if (resourcesReleased)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new ReleaseDelegate(Release));
            }
            else
            {

                // Drops one reference. Resources are freed only when the count reaches zero.
                Release(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Releases all unmanaged and optionally also managed resources.
        /// </summary>
        /// <param name="releasing">If true, releases all managed and unmanaged resources. 
        /// If false, releases only unmanaged resources.</param>
        protected virtual void Release(bool releasing)
        {
            if (resourcesReleased)
            {
                return;
            }

            // The decrement comes before the count check. With two sharers, the first Release
            // leaves ReferenceCount at 1 and returns. The second drops it to 0 and frees the
            // messaging, trace and mutex.
            ReleaseInstance(connectionId);

            if (ReferenceCount > 0)
            {
                return;
            }

            if (releasing)
            {
                trace.Close();
                baseMessaging.Release();

                jsonMessagingMutex.DisposeMutex();

                connectionId = string.Empty;
                trace = null;
                // Set only by the last reference. Initialize on this object then throws
                // ObjectDisposedException, while CreateInstance with the same ID builds a new
                // object because its entry was removed.
                resourcesReleased = true;
                initialized = false;
            }
        }

        /// <summary>
        /// Releases the instance matching with the specified key
        /// </summary>
        /// <param name="connectionId">The connection ID used to identify the Dictionary item</param>
        /// <exception cref="Nokia.Chi.SimultaneousResourceHandlingException">Thrown if the method has been called at the same time by many consumers.</exception>
        private static void ReleaseInstance(string connectionId)
        {
            // The 5000 ms TryEnter turns contention into SimultaneousResourceHandlingException
            // instead of an unbounded wait. The lock is shared with CreateInstance.
            if (!Monitor.TryEnter(JsonMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (JsonMessagingInstances.ContainsKey(connectionId))
                {
                    JsonMessaging instance = JsonMessagingInstances[connectionId];
                    instance.ReferenceCount--;
                    // <= 0 also removes an entry whose count was already zero or below.
                    if (instance.ReferenceCount <= 0)
                    {
                        JsonMessagingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(JsonMessagingInstancesFlagLock);
            }
        }

        #endregion

        #region Create instance
    
        /// <summary>
        /// Returns a new JsonMessaging instance. If such an instance is already open, returns that instance.
        /// </summary>
        /// <param name="chiConnection"> any chi connection</param>
        /// <returns>An open JsonMessaging instance.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">Thrown if the method has been called at the same time by many consumers.</exception>
        public static IJsonMessaging CreateInstance(IChiConnection chiConnection)
        {

            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            if (!Monitor.TryEnter(JsonMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Construction happens inside the lock, so two callers with the same ID cannot
                // both create an instance. If the constructor throws, no entry and no count are
                // left behind.
                if(!JsonMessagingInstances.ContainsKey(chiConnection.GetConnectionId()))
                {
                    JsonMessagingInstances[chiConnection.GetConnectionId()] = new JsonMessaging(chiConnection);
                }

                // Each CreateInstance call must be matched by one Release. The count decides when
                // the messaging is freed.
                JsonMessagingInstances[chiConnection.GetConnectionId()].ReferenceCount++;
                return JsonMessagingInstances[chiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(JsonMessagingInstancesFlagLock);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sends a request and waits for response.
        /// </summary>
        /// <param name="request">The request to send.</param>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>A JsonRpcResponse containing either the Result object or the Error object from the 
        /// received Json response.</returns>
        /// <exception cref="System.Exception">A transaction is already ongoing or the send failed.</exception>
        /// <exception cref="System.IO.InvalidDataException">The response contains no data.</exception>
        public JsonRpcResponse SendAndReceive(
            JsonRpcRequest request,
            TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                return (JsonRpcResponse)Invoke(
                    new SendAndReceiveDelegate(SendAndReceive),
                    request,
                    timeSpan);
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Waits up to 5000 ms for another exchange on this connection ID to finish, then fails
            // with a plain Exception.
            if (!jsonMessagingMutex.WaitOne(5000))
            {
                trace.TraceError("Transaction already ongoing.");
                throw new Exception("Transaction already ongoing.");
            }
            

            try
            {

                // Overwrites any Id the caller set. With the counter at 7, this request goes out
                // with Id 7 and the next one gets 8.
                request.Id = messageIdCounter;
                messageIdCounter++;

                string jsondata = JsonConvert.SerializeObject(request);
                Console.WriteLine("JSON MSG REQ: " + jsondata);
                // Goes through SendSynchronous, which uses baseMessaging.MsgIO. A
                // MessagingException surfaces as a plain Exception carrying the same message.
                string _result = SendSynchronous(jsondata, timeSpan);
                Console.WriteLine("JSON MSG RESP: " + (_result));

                string sTraceMessage = "Chi: Json Message received: " + _result;
                trace.TraceVerbose(sTraceMessage);

                // Deserializing
                JsonRpcResponse _response = new JsonRpcResponse();
                try
                {
                    _response = JsonConvert.DeserializeObject<JsonRpcResponse>(_result);
                }
                catch (Exception NotaJson)
                {
                    string sError = string.Format("DeserializeObject: failed, not a Json connection ?: " + NotaJson.Message);
                    Console.WriteLine(sError);
                    trace.TraceError(sError);
                    throw new InvalidDataException(sError, NotaJson);
                }

                if (_response == null)
                {
                    trace.TraceError("Invalid response from device, response contains no data.");
                    throw new InvalidDataException("Invalid response from device, response contains no data.");
                }

                // A response with neither Result nor Error only gets a warning and is still
                // returned, whereas Wait throws for it.
                if (_response.Result == null && _response.Error == null)
                {
                    trace.TraceWarning("Invalid response from device, no error message received from phone.");
                }

                return _response;
            }
            finally
            {
                // Released in finally, so a failed send or parse does not make the next caller
                // wait 5000 ms.
                jsonMessagingMutex.ReleaseMutex();
            }
        } //end SendAndReceive method


        private string SendMessage(JsonRpcRequest request, 
                                        TimeSpan timeSpan,
                                        out ASCIIEncoding encoding)
        {
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Shares the static counter with SendAndReceive, so IDs from both paths form one
            // sequence.
            request.Id = messageIdCounter;
            messageIdCounter++;

            string sMsgToSend = JsonConvert.SerializeObject(request);

            string sTraceMessage = "Json message to send: " + sMsgToSend;
            trace.TraceVerbose(sTraceMessage);

            // ASCIIEncoding replaces characters outside ASCII with '?', so such characters do not
            // reach the device unchanged.
            encoding = new ASCIIEncoding();
            byte[] buffer = encoding.GetBytes(sMsgToSend);

            Message message = new RawMessage(buffer, false);
            // This path uses baseMessaging.SendAndReceive rather than MsgIO, and lets
            // MessagingException propagate unwrapped.
            byte[] responseBytes = baseMessaging.SendAndReceive(message, timeSpan);
            string sReceivedMsg = HelperFunctions.ByteArrayToString(responseBytes);

            sTraceMessage = "Json message received: " + sReceivedMsg;
            trace.TraceVerbose(sTraceMessage);

            return sReceivedMsg;
        }

        /// <summary>
        /// Sends Json message.
        /// </summary>
        /// <param name="request">The request to send.</param>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <exception cref="System.Exception">A transaction is already ongoing.</exception>
        public void Send(
            JsonRpcRequest request,
            TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                Invoke(new SendDelegate(Send), request, timeSpan);
                return;
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (!jsonMessagingMutex.WaitOne(5000))
            {
                trace.TraceError("Transaction already ongoing.");
                throw new Exception("Transaction already ongoing.");
            }

            try
            {
                ASCIIEncoding encoding;
                // The returned reply is only traced; it is neither parsed nor returned to the
                // caller.
                string sMsgSent = SendMessage(request, timeSpan, out encoding);

                string sTraceMessage = "Json message to send: " + sMsgSent;
                trace.TraceVerbose(sTraceMessage);
            }
            finally
            {
                jsonMessagingMutex.ReleaseMutex();
            }
        } // send

        /// <summary>
        /// Sends the string as bytes and waits for the response.
        /// </summary>
        /// <param name="strdata">Some string</param>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>The received response.</returns>
        /// <exception cref="System.Exception">The send function failed.</exception>
        public string SendSynchronous(string strdata, TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                return (string)Invoke(new SendStringDelegate(SendSynchronous), strdata, timeSpan);
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] buffer = encoding.GetBytes(strdata);

            Message message = new RawMessage(buffer, false);

            string sReceivedMsg = null;

            try
            {
                // Only MessagingException is wrapped, and only its message is kept. Other
                // exceptions pass through unchanged.
                byte[] responseBytes =  baseMessaging.MsgIO(message, timeSpan);
                sReceivedMsg = HelperFunctions.ByteArrayToString(responseBytes);
            }
            catch (MessagingException te)
            {
                trace.TraceError("Send failed: " + te.Message);
                throw new Exception("Send failed: " + te.Message);
            }


            return sReceivedMsg;
        
        } // end SendString method

        public string SendSynchronous(string strdata)
        {
            if (InvokeRequired)
            {
                return (string)Invoke(new SendStringDelegateFixed(SendSynchronous), strdata);
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] buffer = encoding.GetBytes(strdata);

            Message message = new RawMessage(buffer, false);

            string sReceivedMsg = null;

            try
            {
                // Uses the fixed 5000 ms ReceiveTimeout and SendAndReceive instead of MsgIO.
                byte[] responseBytes = baseMessaging.SendAndReceive(message, this.ReceiveTimeout);
                sReceivedMsg = HelperFunctions.ByteArrayToString(responseBytes);
            }
            catch (MessagingException te)
            {
                trace.TraceError("Send failed: " + te.Message);
                throw new Exception("Send failed: " + te.Message);
            }


            return sReceivedMsg;

        } // end SendString method


        #region Wait

        /// <summary>
        /// Waits a response from the connection until a specified timeout is reached.
        /// </summary>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>A JsonRpcResponse containing the Result object from the 
        /// received Json response.</returns>
        /// <exception cref="System.IO.InvalidDataException">The response contains no data or an error.</exception>
        public JsonRpcResponse Wait(TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                return (JsonRpcResponse)Invoke(new WaitDelegate(Wait), timeSpan);
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            // Takes no transaction mutex, so it can run alongside a send on the same connection.
            byte[] responseBytes = baseMessaging.Wait(timeSpan);
            string sReceivedMsg = HelperFunctions.ByteArrayToString(responseBytes);

            string sTraceMessage = "Chi: Json Message received: " + sReceivedMsg;
            trace.TraceVerbose(sTraceMessage);

            // Deserializing
            JsonRpcResponse _response = JsonConvert.DeserializeObject<JsonRpcResponse>(sReceivedMsg);

            if (_response == null)
            {
                trace.TraceError("Invalid response from device, response contains no data.");
                throw new InvalidDataException("Invalid response from device, response contains no data.");
            }

            // Only a response carrying a Result is returned. Any Error ends in
            // InvalidDataException.
            if (_response.Result == null)
            {
                if (_response.Error == null)
                {
                    trace.TraceError("Invalid response from device, no error message received from phone.");
                    throw new InvalidDataException("Invalid response from device, no error message received from phone.");
                }
                else
                {
                    /* Phone responded to event message with generic error */

                    // Try to parse out the error message from the received Json event message:
                    // It's text will be something like this:
                    // {\"error\":{\"message\":\"The system cannot locate the file specified.\",\"code\":30003},\"id\":0
                    string messageText = _response.Error.ToString();
                    // Error.ToString() must produce a JSON object with "message" and "code". For
                    // the example above, the code is read as the string "30003".
                    JObject errorObject = JObject.Parse(messageText);
                    string messageValue = (string)errorObject["message"];
                    string codeValue = (string)errorObject["code"];

                    trace.TraceError("Invalid response from device: " + codeValue + ". Error code: " + messageValue);

                    throw new InvalidDataException("Invalid response from device: " + codeValue + ". Error code: " + messageValue);

                }
            }

            return _response;
        }


        /// <summary>
        /// Waits a response from the connection until a specified timeout is reached.
        /// </summary>
        /// <param name="timeSpan">A timeout value. A timeout value of TimeSpan.Zero 
        /// causes the function to return immediately, but the wait for the response isn't ended.</param>
        /// <returns>The received message.</returns>
        public string WaitInd(TimeSpan timeSpan)
        {
            if (InvokeRequired)
            {
                return (string)Invoke(new WaitIndDelegate(WaitInd), timeSpan);
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);


            // Returned as raw text without JSON parsing, so indications that are not JSON still
            // come through.
            byte[] responseBytes = baseMessaging.Wait(timeSpan);
            string sReceivedMsg = HelperFunctions.ByteArrayToString(responseBytes);

            string sTraceMessage = "Chi: AT command Message received: " + sReceivedMsg;
            trace.TraceVerbose(sTraceMessage);
            return sReceivedMsg;
        }
        #endregion Wait



        #endregion


    }
}
