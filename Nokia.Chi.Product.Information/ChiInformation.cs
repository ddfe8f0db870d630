/*
 * Reads product identity data from a connected device by sending request messages over a messaging
 * channel bound to one connection and picking values out of fixed byte positions in each reply.
 * CreateInstance hands out one shared ChiInformation per connection id and counts callers in a
 * static dictionary guarded by a lock. Release undoes one count and tears down the messaging
 * channel and trace only when the last holder releases. Callers must call Initialize before any
 * query; each query checks state, builds an IsiMessage, calls SendAndReceive with the current
 * response timeout, rejects replies classed as common messages and decodes the payload byte by
 * byte. Several queries and all write methods only log and throw NotSupportedMethodException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.RD.MessageAPI.PhoneInfo;
using Nokia.RD.MessageAPI.PhoneInfo.Tables;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;


namespace Nokia.Chi.Product.Information
{    
    /// <summary>
    /// The constructor is protected, so instances come only from CreateInstance. Two callers whose
    /// connections report the same id share one object and one messaging channel, so a timeout set
    /// by one caller also applies to the other's requests.
    /// </summary>
    public class ChiInformation : IChiInformation, IVersionInformation, IInitializable, IReleasable
    {
        /// <summary>
        /// Connection given at construction; it is used to create the messaging channel and is
        /// exposed through ChiConnection.
        /// </summary>
        private readonly IChiConnection ChiConn;
        /// <summary>
        /// Registry keyed by connection id. An entry lives from the first CreateInstance for that
        /// id until ReleaseInstance brings its count to zero or below.
        /// </summary>
        private static readonly Dictionary<string, ChiInformation> ChiInformationInstances;
        /// <summary>
        /// Single static lock guarding the registry and every ReferenceCount change; CreateInstance
        /// and ReleaseInstance each wait at most 5000 ms for it.
        /// </summary>
        private static readonly object ChiInformationInstancesFlagLock;
        /// <summary>
        /// Messaging channel for all requests; null until InitializeMessaging runs, and set back to
        /// null on the final release.
        /// </summary>
        private IChiIsiMessaging iChiMessaging;
        /// <summary>
        /// Set only by the final release. After that, Initialize throws ObjectDisposedException and
        /// both Release overloads return at once.
        /// </summary>
        private bool released;
        /// <summary>
        /// True only after InitializeMessaging has returned; cleared by the final release, which
        /// also makes every query fail its first state check.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Copy of the connection id kept so ReleaseInstance can find this object's registry entry;
        /// cleared to an empty string on the final release.
        /// </summary>
        private string connectionId;		
        /// <summary>
        /// Set to null on the final release, so no member may log after that point.
        /// </summary>
        private MarvinTraceSource trace;
        /// <summary>
        /// Scratch value written by DeviceHwInfoList for each component. As instance state it is
        /// shared by every holder of the same object, and after a call it keeps the last name
        /// computed.
        /// </summary>
        private string componentName;

        public IChiConnection ChiConnection
        {
            get { return ChiConn; }
        }
        

        /// <summary>
        /// Creates the lock and the empty registry once per process, before any CreateInstance call
        /// can use them.
        /// </summary>
        static ChiInformation()
        {
            ChiInformationInstancesFlagLock = new Object();
            ChiInformationInstances = new Dictionary<string, ChiInformation>();
        }

        //timeout variables are now ns31-wise not ms, via convert functions
        private long myTimeout = 50000000;
        //full version to save round time converts
        private TimeSpan myTimeSpan = new TimeSpan(0,0,5);

        /// <summary>
        /// Reads the connection id once and keeps it in connectionId; the trace source is named
        /// after this type's namespace. The logged instance count is ReferenceCount + 1 because
        /// CreateInstance raises the count only after the constructor returns, so the first
        /// creation logs 1 while the field is still 0.
        /// </summary>
        protected ChiInformation(IChiConnection ChiConnection)
        {
                if (ChiConnection == null) { throw new ArgumentNullException("ChiConnection"); }
                connectionId = ChiConnection.GetConnectionId();
                ChiConn = ChiConnection;
                MethodBase mb = MethodBase.GetCurrentMethod();
                trace = new MarvinTraceSource(mb.DeclaringType.Namespace);
                trace.TraceVerbose("{0} being initialized.", mb.Name);
                trace.TraceVerbose("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
                trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
        }


        /// <summary>
        /// Number of CreateInstance calls not yet matched by ReleaseInstance; it only changes while
        /// the static lock is held.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Returns the registered instance for the connection's id, creating it on first use, and
        /// adds one to its count on every call, so each call must be balanced by one Release.
        /// Example: two calls with connections reporting the same id return the same object with
        /// ReferenceCount 2. If another thread holds the lock longer than 5000 ms, the call throws
        /// SimultaneousResourceHandlingException instead of blocking.
        /// </summary>
        public static IChiInformation CreateInstance(IChiConnection ChiConnection)
            {
            if (ChiConnection == null) { throw new ArgumentNullException("ChiConnection"); }

            if (!Monitor.TryEnter(ChiInformationInstancesFlagLock, 5000))
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");

            try
                {
                // The id is looked up on every access rather than stored in a local, so the
                // connection must report the same id throughout the call.
                if (!ChiInformationInstances.ContainsKey(ChiConnection.GetConnectionId()))
                    {
                    ChiInformationInstances[ChiConnection.GetConnectionId()] = new ChiInformation(ChiConnection);
                    }
                ChiInformationInstances[ChiConnection.GetConnectionId()].ReferenceCount++;
                return ChiInformationInstances[ChiConnection.GetConnectionId()];
                }
            finally
                {
                // Exit sits in finally so a throwing constructor does not leave the lock held. A
                // failed TryEnter throws before the try, so Exit is never reached without a
                // matching enter.
                Monitor.Exit(ChiInformationInstancesFlagLock);
                }
            }

        #region Id

        /// <summary>
        /// Sets up the channel only if none exists yet, so later calls keep the first channel. A
        /// non-null argument is used as given, without calling Initialize on it. With null, a
        /// channel is created from ChiConn and initialized here before Initialize marks the object
        /// ready.
        /// </summary>
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);
                    iChiMessaging.Initialize();
                    if (iChiMessaging == null)
                    {
                        Console.WriteLine("ChiInformation exception!");
                        throw new WrongConnectionTypeException();
                    }
                }
            }
        }

        /// <summary>
        /// Repeated calls are harmless: a second call returns before touching the channel.
        /// initialized becomes true only after InitializeMessaging returns, so if channel creation
        /// throws, the object stays uninitialized and every query keeps throwing
        /// InvalidOperationException.
        /// </summary>
        public void Initialize()
        {
            if (released) throw new ObjectDisposedException(ToString());

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (initialized) return;
            
            InitializeMessaging(null);
            initialized = true;
        }

        internal virtual bool IsReleased() { return released; }

        internal virtual bool IsInitialized() { return initialized; }

        /// <summary>
        /// Drops this holder's count through ReleaseInstance, then returns early while other
        /// holders remain, so only the last release closes the trace and releases the channel.
        /// Example: with count 2, the first Release leaves 1 and returns; the second leaves 0,
        /// removes the registry entry and tears down. With releasing false, only the count changes.
        /// </summary>
        protected virtual void Release(bool releasing)
        {
            if (IsReleased()) return;

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            // This must come before the ReferenceCount test because the decrement itself happens
            // inside ReleaseInstance, under the lock.
            ReleaseInstance(connectionId);
            if (trace != null) trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount);
            if (ReferenceCount > 0) return;
            if (releasing)
            {
                // The flags and the id are reset before the channel is released, so if
                // iChiMessaging.Release throws, the object is already marked released and further
                // calls return early.
                trace.Close();
                trace = null;
                released = true;
                initialized = false;
                connectionId = String.Empty;

                iChiMessaging.Release();
                iChiMessaging = null;

            }

        }

        /// <summary>
        /// Lowers the count of the entry for connectionId and removes the entry once the count is
        /// zero or below, so a later CreateInstance for that id builds a fresh object. An id with
        /// no entry is ignored. It uses the same 5000 ms lock wait as CreateInstance.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            if (!Monitor.TryEnter(ChiInformationInstancesFlagLock, 5000))
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");

            try
            {
                if (ChiInformationInstances.ContainsKey(connectionId))
                {
                    ChiInformation instance = ChiInformationInstances[connectionId];
                    instance.ReferenceCount--;

                    if (instance.ReferenceCount <= 0)
                    {
                        ChiInformationInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiInformationInstancesFlagLock);
            }
        }

        /// <summary>
        /// Releases one holder's share. It throws if Initialize was never called but returns
        /// quietly on an object already fully released. GC.SuppressFinalize tells the runtime not
        /// to run a finalizer for this object.
        /// </summary>
        public void Release()
        {
            if (IsReleased()) return;
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Timeout in milliseconds, backed by myTimeout, which is held in 100 ns ticks (the
        /// TimeSpan tick unit). The default 50000000 ticks reads as 50000000 / 10000 = 5000 ms.
        /// Requests use only myTimeSpan.
        /// </summary>
        public long ConfigureTimeout
            {
            get
                {
                    trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                    trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                return myTimeout/10000;
                }

            set
                {
                trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Zero and negative values throw InvalidDataException. Example: 2000 gives
                // myTimeout = 2000 * 10000 = 20000000 ticks and a myTimeSpan of 2 seconds.
                if (value > 0)
                    {
                        myTimeout = value * 10000;
                        // Rebuilds myTimeSpan from the tick count, because myTimeSpan, not
                        // myTimeout, is the value passed to the channel.
                        myTimeSpan = new TimeSpan(myTimeout);
                        Console.WriteLine("Information timeout: " + myTimeout);
                        trace.TraceVerbose("Information timeout: " + myTimeout);
                    }
                else
                    {
                    trace.TraceError("Information: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    throw new System.IO.InvalidDataException("Information: Configure timeout does not allow negative ConfigureTimeout.");
                    }
                }
            }

        /// <summary>
        /// The timeout passed to every SendAndReceive and to the follow-up Wait in
        /// TestServerVersion(ServerISIType); it defaults to 5 seconds.
        /// </summary>
        public TimeSpan ResponseTimeout
            {
            get
                {
                trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                Console.WriteLine("Information timeout read: " + myTimeSpan);
                return myTimeSpan;
                }

            set
                {
                trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // The test is strictly greater than zero, so TimeSpan.Zero and negative spans
                // throw InvalidDataException. Setting this changes only myTimeSpan; myTimeout
                // keeps the value last set through ConfigureTimeout.
                if (value > new TimeSpan(0,0,0))
                    {
                        myTimeSpan = value;
                       
                        Console.WriteLine("Information timeout: " + myTimeSpan);
                    }
                else {
                    trace.TraceError("Information: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new System.IO.InvalidDataException("Information: ResponseTimeout does not allow negative ResponseTimeout.");
                }
                }
            }

        #endregion

        #region InformationService

        /// <summary>
        /// After the state checks, it always throws NotSupportedMethodException; no message is
        /// sent.
        /// </summary>
        public string GetTypeDesignator()
        {
            // A fully released object has initialized cleared, so it fails this first check with
            // "Not initialized." and never reaches the ObjectDisposedException line; the other
            // queries use the same order.
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nGetTypeDesignator()");

            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Sends a request with message id 11 and selector 2, then decodes a length-prefixed string
        /// from the reply. It returns an empty string when the reply status is non-zero, when data
        /// byte 1 is zero, or when the reply carries two data bytes or fewer. Send failures become
        /// TimeoutException, and replies classed as common messages become device exceptions.
        /// </summary>
        public string GetProductCode()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");

            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("GetProductCode()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 11;

            // Appends selector 2 as two bytes, MsOfWord first and then LsOfWord. GetPsn,
            // GetModuleCode, GetBasicProductCode and GetBomCode build the same request with 1, 4,
            // 8 and 256.
            request += HelperFunctions.MsOfWord(2);
            request += HelperFunctions.LsOfWord(2);

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            IsiMessage response;
            try
                {
                // Any exception from the channel, not only a timeout, is rethrown as
                // TimeoutException with the original message text; the original exception object
                // is not attached.
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
            catch (Exception ex)
            {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // An authentication reply maps to ChiDeviceAuthenticationException and any other
                // common reply to ChiDeviceException; in both cases nothing is parsed.
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            // Data byte 0 is the status and byte 1 must be non-zero for the string to be read; the
            // string length sits at byte 5, with characters starting at byte 6.
            if (response.IsiDataLength > 2)
            {
                if ((respStatus == 0) && (response.IsiData[1] > 0))
                {
                    byte[] data = response.IsiData;
                    pos = 5;
                    // parse the prod code from the isi
                    int lenght = data[pos] - 1;
                    trace.TraceVerbose("Lenght of the string: " + lenght);
                    // The length byte counts one more than the characters copied, so the final
                    // byte is left out. Example: data[5] = 4 copies data[6], data[7] and data[8]
                    // into a three-character string.
                    char[] str = new char[lenght];
                    pos++;
                    for (int i = 0; i < lenght; i++)
                    {
                        // Each byte becomes one char with the same numeric value, so no text
                        // encoding is applied.
                        str[i] = (char)data[pos + i];
                    }
                    id = new String(str);
                    trace.TraceVerbose("Product code string: " + id);
                }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
            }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");

            return id;
        }

        /// <summary>
        /// Uses the same request shape and parser as GetProductCode, with selector 1; only the
        /// request word and the log text differ.
        /// </summary>
        public string GetPsn()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");

            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("\r\nGetPsn()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 11;
            // ISI sub-block ID
            request += HelperFunctions.MsOfWord(1);
            request += HelperFunctions.LsOfWord(1);

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
            IsiMessage response;
            try
                {
                // On success the reply is parsed exactly as in GetProductCode: status at byte 0, a
                // non-zero byte 1, length at byte 5 and characters from byte 6.
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
            catch (Exception ex)
            {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            if (response.IsiDataLength > 2)
            {
                if ((respStatus == 0) && (response.IsiData[1] > 0))
                {
                    byte[] data = response.IsiData;
                    pos = 5;
                    // parse the PSN from the isi
                    int lenght = data[pos] - 1;
                    trace.TraceVerbose("Lenght of the string: " + lenght);
                    char[] str = new char[lenght];
                    pos++;
                    for (int i = 0; i < lenght; i++)
                    {
                        str[i] = (char)data[pos + i];
                    }
                    id = new String(str);
                    trace.TraceVerbose("PSN string: " + id);
                }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
            }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");

            return id;
        }

        /// <summary>
        /// Uses the same request and string layout as GetProductCode, with selector 8.
        /// </summary>
        public string GetBasicProductCode()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("\r\nGetBasicProductCode()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 11;

            request += HelperFunctions.MsOfWord(8);
            request += HelperFunctions.LsOfWord(8);

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            IsiMessage response;
            try
                {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
            catch (Exception ex)
                {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
                }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            if (response.IsiDataLength > 2)
            {
                if ((respStatus == 0) && (response.IsiData[1] > 0))
                {
                    byte[] data = response.IsiData;
                    // The string starts at the same offset as in every other query that uses
                    // message id 11.
                    pos = 5;
                    // parse basic product code from isi
                    int lenght = data[pos] - 1;
                    trace.TraceVerbose("Lenght of the string: " + lenght);
                    char[] str = new char[lenght];
                    pos++;
                    for (int i = 0; i < lenght; i++)
                    {
                        str[i] = (char)data[pos + i];
                    }
                    id = new String(str);
                    trace.TraceVerbose("Basic product code string: " + id);
                }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
            }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");

            return id;
        }

        /// <summary>
        /// Uses the same request and string layout as GetProductCode, with selector 4.
        /// </summary>
        public string GetModuleCode()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("\r\nGetModuleCode()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 11;

            request += HelperFunctions.MsOfWord(4);
            request += HelperFunctions.LsOfWord(4);    

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            IsiMessage response;
            try
                {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
            catch (Exception ex)
                {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
                }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            if (response.IsiDataLength > 2)
            {
                if ((respStatus == 0) && (response.IsiData[1] > 0))
                {
                    byte[] data = response.IsiData;
                    pos = 5;
                    // parse module code from isi
                    int lenght = data[pos] - 1;
                    trace.TraceVerbose("Lenght of the string: " + lenght);
                    char[] str = new char[lenght];
                    pos++;
                    for (int i = 0; i < lenght; i++)
                    {
                        str[i] = (char)data[pos + i];
                    }
                    id = new String(str);
                    trace.TraceVerbose("Module Code string: " + id);
                }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
            }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");

            return id;
        }

        #region not supported
        /// <summary>
        /// Always throws NotSupportedMethodException after the state checks; no request is built.
        /// </summary>
        public string GetHwVersion()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("GetHWversion()");

            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }
        #endregion

        /// <summary>
        /// Uses message id 7 rather than 11. The payload is word 1 followed by four zero bytes, six
        /// bytes in all, and the reply is decoded with the same status, flag and length-prefixed
        /// layout as GetProductCode.
        /// </summary>
        public string GetSwVersion()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("\r\nGetSwVersion()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 7;
            // ISI sub-block ID

            request += HelperFunctions.MsOfWord(1);
            request += HelperFunctions.LsOfWord(1);

            // Four zero bytes follow the word. GetEnoswVersion sends the same six-byte length with
            // the zeros first and the value 8 spread over the last four bytes.
            request += (byte)0;
            request += (byte)0;
            request += (byte)0;
            request += (byte)0;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            IsiMessage response;
            try
                {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
            catch (Exception ex)
                {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
                }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            if (response.IsiDataLength > 2)
            {
                if ((respStatus == 0) && (response.IsiData[1] > 0))
                {
                    byte[] data = response.IsiData;
                    // Same offsets as the message id 11 queries: length at byte 5, characters from
                    // byte 6.
                    pos = 5;

                    // parse sw version from isi
                    int lenght = data[pos] - 1;
                    trace.TraceVerbose("Lenght of the string: " + lenght);
                    char[] str = new char[lenght];
                    pos++;
                    for (int i = 0; i < lenght; i++)
                    {
                        str[i] = (char)data[pos + i];
                    }
                    id = new String(str);
                    trace.TraceVerbose("SW version string: " + id);
                }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
            }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            return id;
        }

        /// <summary>
        /// Sends message id 7 with two zero bytes followed by the value 8 split into four bytes.
        /// The reply goes through the shared length-prefixed string parser, so failure cases return
        /// an empty string just as in GetSwVersion.
        /// </summary>
        public string GetEnoswVersion()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("\r\nGetEnoswVersion()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 7;
            // ISI sub-block ID

            request += (byte)0;
            request += (byte)0;
            // The four helpers are called in the order Hi, HMid, LMid, Lo, and that order fixes
            // the byte order of the value in the request.
            request += HelperFunctions.HiByteOfDWord(8);
            request += HelperFunctions.HMidByteOfDWord(8);
            request += HelperFunctions.LMidByteOfDWord(8);
            request += HelperFunctions.LoByteOfDWord(8);

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
            IsiMessage response;
            try
                {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
            catch (Exception ex)
                {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
                }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            if (response.IsiDataLength > 2)
            {
                if ((respStatus == 0) && (response.IsiData[1] > 0))
                {
                    byte[] data = response.IsiData;
                    pos = 5;
                    // Same decoding as the other string queries: length byte minus one characters
                    // copied from byte 6 onward.
                    int lenght = data[pos] - 1;
                    trace.TraceVerbose("Lenght of the string: " + lenght);
                    char[] str = new char[lenght];
                    pos++;
                    for (int i = 0; i < lenght; i++)
                    {
                        str[i] = (char)data[pos + i];
                    }
                    id = new String(str);
                    trace.TraceVerbose("Type designator string: " + id);
                }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
            }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            return id;
        }

        #region not supported
        /// <summary>
        /// Always throws NotSupportedMethodException after the state checks.
        /// </summary>
        public string GetModemSwVersion()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nGetModemSwVersion()");

            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }
        #endregion

        /*************** write methods (factory tool only)   *************/


        #region native factory tool stuff for writes (isi error 0x09, not supported)

        public bool WritePsn(string psn)
        {
            // Each write method in this region checks state, logs, and then always throws
            // NotSupportedMethodException, so none of them returns a value or sends anything to
            // the device.
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("WritePSN()");
            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The hwid argument is never read.
        /// </summary>
        public bool WriteHwid(string hwid)
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nWriteHWID()");
            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The module argument is never read.
        /// </summary>
        public bool WriteModuleCode(string module)
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nWriteModuleCode()");
            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The basicprodcode argument is never read.
        /// </summary>
        public bool WriteBasicProductCode(string basicprodcode)
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nWriteBasicProdcode()");
            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// The prodcode argument is never read.
        /// </summary>
        public bool WriteProductCode(string prodcode)
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nWriteProdcode()");
            throw new NotSupportedMethodException(MethodBase.GetCurrentMethod().Name);
        }

        #endregion
        #endregion

        #region SOSTest
        /// <summary>
        /// Sends message id 240 on SosTestResource with bytes 2 and 0. The version fields are
        /// decoded only when the reply is classed as a common message but not an authentication
        /// one; any other reply throws InvalidDataException. The result holds a three-part version
        /// string, a release date and a version comment.
        /// </summary>
        public ServerVersion TestServerVersion()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            Console.WriteLine("\r\nTestServerVersion()");
           // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = SosTestResource.ResourceId;
            // Message Id
            request.MessageId = 240;
            // ISI sub-block ID
            request += (byte)2;
            request += (byte)0;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            IsiMessage response;
            ServerVersion ver = new ServerVersion();
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception ex)
            {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
            }
                    trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));
                    // The authentication test comes first, so an authentication reply is never
                    // parsed even though it may also count as a common message.
                    if (HelperFunctions.IsThisCommonAuthMsg(response))
                    {
                        trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                        throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                    }
                    else if (HelperFunctions.IsThisCommonMsg(response))
                    {
                        UInt16[] versionnbrs = new UInt16[3];

                        // Bytes 1, 2 and 3 give the three version parts, each widened to UInt16.
                        // Example: 1, 2, 3 yields "1.2.3".
                        int pos = 1;
                        int Value;                        

                        Value = response.IsiData[pos];
                        versionnbrs[0] = (UInt16)Value;

                        pos++;
                        Value = response.IsiData[pos];
                        versionnbrs[1] = (UInt16)Value;

                        pos++;
                        Value = response.IsiData[pos];
                        versionnbrs[2] = (UInt16)Value;

                        ver.version = versionnbrs[0] + "." + versionnbrs[1] + "." + versionnbrs[2];
                        trace.TraceVerbose("Server version: " + ver.version);

                        pos++;
                        Value = response.IsiData[pos];
                        // Byte 4 holds the year as an offset; adding 2000 gives the year passed to
                        // DateTime.
                        Value += 2000;

                        pos++;
                        int month = response.IsiData[pos];
                        pos++;
                        int day = response.IsiData[pos];
                        // A zero month or day would make the DateTime constructor throw
                        // ArgumentOutOfRangeException, so either being zero resets both to 1. A
                        // month above 12 or a day past the month's end still throws.
                        if ((month == 0) || (day == 0))
                        {
                            trace.TraceWarning("Server reported date having zeros, date:{0}, month:{1}--> convert to ones ", day, month);
                            month = 1; day = 1;
                        }

                        DateTime Release = new DateTime(Value, month, day);
                        trace.TraceVerbose("Release date: " + Release);
                        ver.releaseDate = Release;

                        pos++;
                        // Byte 7 is the comment length. pos is raised before each read, so a
                        // length of 3 reads bytes 8, 9 and 10, and a length of 0 gives an empty
                        // comment.
                        int len = response.IsiData[pos];
                        char[] data = new char[len];
                        for (int i = 0; i < len; i++)
                        {
                            pos++;
                            data[i] = (char)response.IsiData[pos];
                        }
                        ver.versionComment = new String(data);
                        trace.TraceVerbose("Version comment: " + ver.versionComment);
                    }
                    else
                    {
                        trace.TraceError("Version did not received!");
                        throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                    }

            
            return ver;
        }

        /// <summary>
        /// Gives server version.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ServerVersion TestServerVersion(ServerISIType type)
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");

            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // The TestServerIsi type delegates to the overload without arguments; every other type
            // uses message id 130 with a fixed ten-byte payload.
            if (type == ServerISIType.TestServerIsi)
                return TestServerVersion();

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = SosTestResource.ResourceId;
            // Message Id
            request.MessageId = 130;
            // The ten payload bytes are sent exactly as listed, whatever the type.
            request += (byte)1;
            request += (byte)0;
            request += (byte)0;
            request += (byte)0;
            request += (byte)0;
            request += (byte)1;
            request += (byte)2;
            request += (byte)134;
            request += (byte)0;
            request += (byte)4;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
            ServerVersion SerVer = new ServerVersion();
            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception ex)
            {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Any common reply throws InvalidDataException, whether or not it is an authentication
            // reply.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("Version did not received!");
                throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }
      
            // Only a first reply whose byte 1 is 0x5F leads on. The method then waits up to
            // myTimeSpan for the next message on the channel, and that second message is the one
            // parsed. Any other byte 1 throws InvalidDataException.
            if (response.IsiData[1] == 0x5F)
            {
                try
                {
                    // if for some reason not here (should not), then just pick the next what we get.
                    response = iChiMessaging.Wait(myTimeSpan);
                }
                catch (Exception ex)
                {
                    string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                    trace.TraceError(errorstr);
                    throw new TimeoutException(errorstr);
                }

                // The second message must have byte 1 equal to zero and byte 5 equal to 1;
                // otherwise it throws InvalidDataException.
                if (response.IsiData[1] == 0x00 && response.IsiData[5] == 0x01)
                {
                    // Four bytes after byte 6 are skipped, leaving pos at 10; RfNtaIsi skips two
                    // more, to 12. Example: for RfNtaIsi, bytes 12 and 13 holding 3 and 4 give
                    // "3.4". Only version is filled; releaseDate and versionComment keep their
                    // ServerVersion defaults.
                    int pos = 6;
                    pos++;//itemId
                    pos++;//ItemScheme
                    pos++;//relation
                    pos++;//resultroot

                    if (type == ServerISIType.RfNtaIsi)
                    {
                        pos++;//lenght but should rarely be anything else than 2
                        pos++;//apparently second byte of lenght also take space (0 usually) - we skip this always - no actual data in lenght anyhow
                    }
                    //the actual version
                    int Major = response.IsiData[pos];
                    string MajVer = Major.ToString();

                    pos++;
                    int Minor = response.IsiData[pos];
                    string MinorVer = Minor.ToString(); 

                    SerVer.version = MajVer + "." + MinorVer;
                    trace.TraceVerbose("Server version: " + SerVer.version);
                }
                else throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }
            else throw new InvalidDataException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            
            return SerVer;
        }

        #endregion

        #region PHONEINFO
        #region DeviceComponentInfo
        /// <summary>
        /// Returns device component info in struct.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public ComponentInfo DeviceComponentInfo(InfoComponentInfoTarget component)
        {
            // Casts the enum value to int and forwards it, so both overloads send the same
            // request.
            return DeviceComponentInfo((int)component);
        }

        /// <summary>
        /// Returns device component info in struct. - int version for TestAutomation
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public ComponentInfo DeviceComponentInfo(int component)
        {
            // The int overload lets callers pass component numbers that are not defined in
            // InfoComponentInfoTarget.
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            Console.WriteLine("\r\nGetModemSwVersion()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 32;
            // ISI sub-block ID
            request += (byte)component;
            // Length
            request += (byte)0;

            // The payload is the component number cast to one byte, followed by a zero byte. The
            // cast keeps only the low eight bits, so 257 is sent as 1.
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception ex)
            {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            // Reply header: byte 0 is the component id, byte 1 the status and byte 5 the number of
            // component sub-blocks.
            ComponentInfo comInfo = new ComponentInfo();
            int pos = 0;
            comInfo.componentId = response.IsiData[pos];
            pos++;
            comInfo.respStatus = response.IsiData[pos];
            trace.TraceVerbose("Component ID: " + comInfo.componentId);
            trace.TraceVerbose("Response status: " + comInfo.respStatus);
            Console.WriteLine("Component ID: " + comInfo.componentId);
            Console.WriteLine("Response status: " + comInfo.respStatus);
   
            pos++;
            pos++;
            pos++;
            pos++;
            int subCount = response.IsiData[pos];
            Console.WriteLine("Number of SubBlocks: " + subCount);

            // The array is sized from byte 5 before the status is checked, so a non-zero status
            // still returns that many default entries, and componentName stays unset.
            comInfo.componentInfos = new Info[subCount];
            

            //response OK?/comp type
            if (comInfo.respStatus == 0)
                {
                    //got elements...
                    if (subCount > 0)
                        {
                        // Each component sub-block must begin with id 5, and the walk moves from
                        // one to the next by length. Trace for the first one: id at 6, length byte
                        // at 7, objectLenLocation 9, and a details block with id 6 at 10 whose
                        // length is at 11 and title length at 12, with title characters starting
                        // at 13.
                        pos = 6;
                        for (int i = 0; i < subCount; i++)
                        {                           

                            //sanity
                            if ((response.IsiData[pos]) != 5)
                                {
                                string err = String.Format("SB ID didn't match, suppose to be INFO_SB_COMPONENT_INFO (= 0x05), but was:0x{0:x2}", response.IsiData[pos]);
                                trace.TraceError(err);
                                throw new InvalidDataException(err);
                                }
                            pos++;
                            int Lenght = (response.IsiData[pos]);
                            Console.WriteLine("SB lenght:" + Lenght);
                            pos++; pos++;
                            // objectLenLocation is the anchor from which the first details block's
                            // length is counted to find the second details block.
                            int objectLenLocation = pos;
                            pos++;//skip lenght 
                            
                            if ((response.IsiData[pos]) != 6)
                                {
                                string err = String.Format("SB ID didn't match, suppose to be INFO_SB_DETAILS (= 0x06), but was:0x{0:x2}", response.IsiData[pos]);
                                trace.TraceError(err);
                                throw new InvalidDataException(err);
                                }

                            pos++;
                            int InnerSBDataLen = (response.IsiData[pos]);

                            pos++;

                            // The title length byte counts one more than the characters copied.
                            // Example: 5 copies bytes 13 to 16.
                            int titleDataLenth = (response.IsiData[pos] - 1);

                            char[] titleIsiStr = new char[titleDataLenth];
                            for (int x = 0; x < titleDataLenth; x++)
                                {
                                pos++;
                                titleIsiStr[x] = (char)response.IsiData[pos];
                                }
                            //first pos of item to count distance from
                            pos = objectLenLocation + InnerSBDataLen;
                            // Jumps past the title block to objectLenLocation + InnerSBDataLen +
                            // 1. Example: with objectLenLocation 9 and InnerSBDataLen 8, the
                            // second details block is expected at 18.
                            pos++;
                            

                            // posForData anchors the second details block. The next component
                            // sub-block is taken to start at posForData + InfoSBDataLen; for
                            // example 18 + 12 = 30, where the loop again requires id 5.
                            int posForData = pos;                            
                            if ((response.IsiData[pos]) != 6)
                                {
                                string err = String.Format("SB ID didn't match, suppose to be INFO_SB_DETAILS (= 0x06), but was:0x{0:x2}", response.IsiData[pos]);
                                trace.TraceError(err);
                                throw new InvalidDataException(err);
                                }
                            pos++;
                                
                            int InfoSBDataLen = (response.IsiData[pos]);

                            pos++;
                            //lenght of info from response data - nullterminated
                            int infoLenFromResp = (response.IsiData[pos] - 1);

                            char[] titleInfoStr = new char[infoLenFromResp];
                            for (int x = 0; x < infoLenFromResp; x++)
                                {
                                pos++;
                                titleInfoStr[x] = (char)response.IsiData[pos];
                                }

                            //to end of msg - even start of item is subblock type (0x05)
                            pos = posForData + InfoSBDataLen;
                           

                            // Both strings map bytes straight to chars. A sub-block id mismatch
                            // throws before any later entry is filled, so no partial result is
                            // returned.
                            comInfo.componentInfos[i].title = new string(titleIsiStr);
                            comInfo.componentInfos[i].infodata = new String(titleInfoStr);
                                                       
                        }

                        // componentName is the enum member name with the "INFO_COMPONENT_ID_"
                        // prefix removed. For an id with no defined member, ToString yields the
                        // number instead. It is set only when the status is 0 and there is at
                        // least one sub-block.
                        InfoComponentInfoTarget theTarget = (InfoComponentInfoTarget)comInfo.componentId;
                        comInfo.componentName = theTarget.ToString().Replace("INFO_COMPONENT_ID_", String.Empty);

                    }
                    else trace.TraceWarning("There where no Sub blocks in response, even the status was OK.");
                }
                else trace.TraceWarning("Component responded NOK to status.");
            return comInfo;
        }
        #endregion

        #region DeviceHwInfoList
        /// <summary>
        /// Returns list of component infos
        /// </summary>
        /// <returns></returns>
        public List<DeviceHwList> DeviceHwInfoList()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            List<DeviceHwList> hwList = new List<DeviceHwList>();

            DeviceHwList CompList = new DeviceHwList();

            // Sends one request per value of InfoComponentInfoTarget, in enum order, and keeps
            // only replies with status 0. An exception from any single component, such as a
            // timeout, an unsupported reply or a bad sub-block id, propagates and discards the
            // list built so far.
            foreach (int val in Enum.GetValues(typeof(InfoComponentInfoTarget)))
            {
                ComponentInfo compInf = DeviceComponentInfo(val);
                if (compInf.respStatus == 0)
                {
                    CompList = new DeviceHwList();

                    CompList.componentId = compInf.componentId;
                    CompList.componentInfos = compInf.componentInfos;
                    // Uses the instance field componentName as scratch rather than a local, so the
                    // field ends up holding the last matching component's name.
                    componentName = String.Empty;
                    InfoComponentInfoTarget theTarget = (InfoComponentInfoTarget)CompList.componentId;
                    //include name
                    componentName = theTarget.ToString().Replace("INFO_COMPONENT_ID_", String.Empty);
                    CompList.componentName = componentName;

                    hwList.Add(CompList);                    
                }
            }
            return hwList;
        }
        #endregion

        #region GetBomCode

        //not in upstream
        /// <summary>
        /// gets 3800 modulecode
        /// </summary>
        /// <returns></returns>
        public string GetBomCode()
        {
            if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");
            if (IsReleased()) throw new ObjectDisposedException(ToString());

            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            string id = "";
            Console.WriteLine("\r\nGetBomCode()");

            // Creating a new ISI-message
            IsiMessage request = new IsiMessage();
            // Resource
            request.Resource = PhoneInfoResource.ResourceId;
            // Message Id
            request.MessageId = 11;

            // Uses selector 256, split by the same two helpers as the other message id 11 queries.
            request += HelperFunctions.MsOfWord(256);
            request += HelperFunctions.LsOfWord(256);   

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception ex)
            {
                string errorstr = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(errorstr);
                throw new TimeoutException(errorstr);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //check if in common resource
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            id = String.Empty;
            // Pos 0 = Status
            int pos = 0;

            // Check the response status
            int respStatus = response.IsiData[pos++];
            trace.TraceVerbose("Response status: " + respStatus);
            Console.WriteLine("Response status: " + respStatus);
            // Reading the status leaves pos at 1, the flag check moves it to 2, and pos += 2 makes
            // it 4. The result is therefore the single char at data byte 4, not a length-prefixed
            // string; for example, byte 4 equal to 0x41 returns "A".
            if (response.IsiDataLength > 2)
                {
                if ((respStatus == 0) && (response.IsiData[pos++] > 0))
                    {
                        byte[] data = response.IsiData;
                        pos += 2;
                        // parse module code from isi
                        char[] str = new char[1];

                        str[0] = (char)data[pos];

                        id = new String(str);
                        trace.TraceVerbose("Module Code string: " + id);
                    }
                else trace.TraceWarning("Response status FAIL or sub block not in response msg.");
                }
            else trace.TraceWarning("Isi data lenght was too low in response message to have the string included.");
            // This returns an empty string when the status is non-zero, when data byte 1 is zero,
            // or when the reply carries two data bytes or fewer.
            return id;
            }
        #endregion
#endregion
        }

}
