using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;
using System.Collections.Generic;

namespace Nokia.Chi.Product.Connections
{
    /// <summary>
    /// Implementation of interface between Connection library and Chi. For every connection identifier a ChiConnections object is created.
    /// It guarantees that all connection instances (outside this library) use the same ChiConnections instance. Once all connection instances
    /// with the same identifier are released then ChiConnections is released automatically.
    /// </summary>
    public class ChiConnections : IChiConnections
    {
        /// <summary>
        /// List of ChiConnections object references by connection identifiers.
        /// </summary>
        private static readonly IDictionary<String, ChiConnections> ChiConnectionsInstances;

        /// <summary>
        /// The sync object for multiple accesses from outside.
        /// </summary>
        private static readonly Object ChiConnectionsInstancesFlagLock;

        // Data field Timeout in ticks.
        private long myTimeout = 50000000;
        // Data field Timeout as TimeSpan
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5); // default 5 sec

        // Data field ChiConn as provided by constructor.
        private readonly IChiConnection ChiConn;

        // Data field Chi as Messaging interface of Chi.
        private IChiIsiMessaging iChiMessaging;

        /// <summary>
        /// released becomes true only when the last reference is dropped, and nothing sets it back
        /// to false.
        /// </summary>
        private Boolean released;
        private Boolean initialized;
        private MarvinTraceSource trace;
        private String connectionId;


        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <value>
        /// The connection.
        /// </value>
        public IChiConnection ChiConnection
        {
            get { return ChiConn; }
        }

        /// <summary>
        /// Initializes static members of the <see cref="ChiConnections"/> class.
        /// It is a constructor for static members to make the whole class static.
        /// </summary>
        static ChiConnections()
        {
            ChiConnectionsInstancesFlagLock = new Object();
            ChiConnectionsInstances = new Dictionary<String, ChiConnections>();
        }

        /// <summary>
        /// Class constructor (not public to not allow to create multiple instances).
        /// Traces the assembly version information.
        /// </summary>
        /// <param name="ChiConnection">
        /// CHI connection defining to which device ChiConnections will be connected to.
        /// </param>
        protected ChiConnections(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }
            // The id is cached so that ReleaseInstance later removes the dictionary entry under
            // the same key that CreateInstance used.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;

            // Create tracing.
            MethodBase method = MethodBase.GetCurrentMethod();
            this.trace = new MarvinTraceSource(method.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} being initialized.", method.Name);
            // Get assembly version information
            this.trace.TraceVerbose("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // ReferenceCount is still 0 during construction; CreateInstance increments it right
            // after, so +1 logs the count the first caller ends up with.
            this.trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name,
                                    ReferenceCount + 1);
        }

        /// <summary>
        /// Gets the reference count.
        /// </summary>
        /// <value>
        /// The reference count.
        /// </value>
        private Int32 ReferenceCount { get; set; }

        /// <summary>
        /// Creates the ChiConnections instance.
        /// </summary>
        /// <param name="ChiConnection">
        /// CHI connection defining to which device ChiConnections will be connected to.
        /// </param>
        /// <returns>
        /// ChiConnections instance.
        /// </returns>
        public static IChiConnections CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits at most 5000 ms for the lock. A caller still blocked after that gets
            // SimultaneousResourceHandlingException instead of waiting on.
            if (!Monitor.TryEnter(ChiConnectionsInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // There is one instance per connection id. A second call with the same id returns
                // the existing object and only raises its count; two calls give one object with
                // ReferenceCount 2.
                if (!ChiConnectionsInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    // The constructor runs inside the lock, so two callers with the same id cannot
                    // create two instances.
                    ChiConnectionsInstances[ChiConnection.GetConnectionId()] = new ChiConnections(ChiConnection);
                }
                ChiConnectionsInstances[ChiConnection.GetConnectionId()].ReferenceCount++;
                return ChiConnectionsInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiConnectionsInstancesFlagLock);
            }
        }

        /// <summary>
        /// This method adds messaging pipe for this CHI connection.
        /// </summary>
        /// <param name="chiMessaging">
        /// ChiMessaging reference which will be set.
        /// </param>
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            // Messaging is set up at most once; later calls leave the existing pipe as it is.
            if (iChiMessaging == null)
            {
                // A pipe supplied by the caller is adopted as it is and is not initialized here.
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                    return;
                }
                iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);

                iChiMessaging.Initialize();

                if (iChiMessaging == null)
                {
                    Console.WriteLine("ChiConnection exception!");
                    throw new WrongConnectionTypeException();
                }
            }
        }

        /// <summary>
        /// Initializes this object. Note that Initialize is NOT the first method to call after object creation because CreateInstance is.
        /// After Initialize one can use class methods.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }
            // Repeated Initialize calls are no-ops, so every holder of the shared instance may
            // call it.
            if (initialized)
            {
                return;
            }

            // Passing null makes InitializeMessaging create its own pipe, unless one was already
            // set through the internal method.
            InitializeMessaging(null);

            initialized = true;
        }

        /// <summary>
        /// Returns released state. This is internal usage because there is no need to expose released state in interface.
        /// </summary>
        /// <returns>
        /// True if released.
        /// </returns>
        internal virtual Boolean IsReleased()
        {
            return released;
        }

        /// <summary>
        /// Returns initialized state. This is internal usage because there is no need to expose state in interface.
        /// </summary>
        /// <returns>
        /// True if initialized.
        /// </returns>
        internal virtual Boolean IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Releases this object.
        /// </summary>
        /// <param name="releasing">release true or not</param>
        protected virtual void Release(Boolean releasing)
        {
            if (IsReleased()) return;

            // Each call drops one reference, even while other holders still use the shared
            // instance.
            ReleaseInstance(connectionId);

            if (trace != null)
            {
                this.trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount);
            }

            // Only the last holder tears down. With two holders, the first Release leaves the
            // count at 1 and returns here.
            if (ReferenceCount > 0)
            {
                return;
            }

            // With releasing false nothing is torn down, even when the count has reached zero.
            if (releasing)
            {
                // No exceptions are allowed in destructor side.
                this.trace.Close();
                this.trace = null;
                released = true;
                initialized = false;
                // The id is cleared after the map entry is gone, so the object can no longer reach
                // its registry slot.
                connectionId = String.Empty;
                
                iChiMessaging.Release();
                iChiMessaging = null;
            }
        }

        /// <summary>
        /// Releases the instance specified by connectionId. Since this is static (global data).
        /// </summary>
        /// <param name="connectionId">
        /// The connection id.
        /// </param>
        private static void ReleaseInstance(String connectionId)
        {
            if (!Monitor.TryEnter(ChiConnectionsInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An id no longer in the map is ignored, so a release after removal leaves the map
                // unchanged.
                if (ChiConnectionsInstances.ContainsKey(connectionId))
                {
                    ChiConnections instance = ChiConnectionsInstances[connectionId];
                    instance.ReferenceCount--;
                    // The entry is removed at zero, so a later CreateInstance for the same id
                    // builds a fresh object.
                    if (instance.ReferenceCount <= 0)
                    {
                        ChiConnectionsInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiConnectionsInstancesFlagLock);
            }
        }
        /// <summary>
        /// Test if Connections version is newer than premitted, return bool with result.
        /// </summary>
        /// <param name="VersionZ">Major version number</param>
        /// <param name="VersionY">Minor version number</param>
        /// <param name="VersionX">Maintenance version number</param>
        /// <returns></returns>
        private bool TestServerVersionThisOrNewerThan(ushort VersionZ, ushort VersionY, ushort VersionX)
        {
            // Set default to false
            bool RetVal = false;
            bool ReqZ = false;
            bool ReqY = false;
            bool ReqX = false;
            // Compose & send: Special get swich versions request
            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = (byte)240; // 0xF0 message ID
            request += (byte)0x02; // request the version
            request += (byte)0x00; // subblock count

            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                String msg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                throw new TimeoutException(msg);
            }

            // Here the common message is the expected reply; any other response is treated as
            // invalid data.
            if (!HelperFunctions.IsThisCommonMsg(response))
            {
                trace.TraceError("Version did not received!");
                throw new InvalidDataException("Device returned invalid response.");
            }

            //Handle response message: 
            int responseIndex = 1; // Begin reading from Z
            // Byte 0 is skipped; bytes 1, 2 and 3 hold the device's Z, Y and X.
            int deviceZ = response.IsiData[responseIndex];
            if (deviceZ >= VersionZ)
                ReqZ = true;

            responseIndex++; // Go to Y
            int deviceY = response.IsiData[responseIndex];
            if (deviceY >= VersionY)
                ReqY = true;

            responseIndex++; // Go to X
            int deviceX = response.IsiData[responseIndex];
            if (deviceX >= VersionX)
                ReqX = true;

            string temps = "Device TestServer Version: " + deviceZ + "." + deviceY + "." + deviceX;
            string temps2 = "Requir TestServer Version: " + VersionZ + "." + VersionY + "." + VersionX;
            Console.WriteLine(temps);
            trace.TraceVerbose(temps);
            Console.WriteLine(temps2);
            trace.TraceVerbose(temps2);

            // This is compared like a version number: the first differing part decides, and equal
            // versions pass. E.g. device 1.3.0 against 1.2.25 gives true through Y, despite 0 <
            // 25; device 1.2.24 gives false through X.
            if (deviceZ != VersionZ)
                RetVal = ReqZ;
            else if (deviceY != VersionY)
                RetVal = ReqY;
            else
                RetVal = ReqX;
            trace.TraceVerbose("Version query: " + RetVal);

            // Return result
            return RetVal;
        }
        /// <summary>
        /// Releases this instance. Note that in termination this method is called automatically and it will call ChiConnection Release.
        /// </summary>
        public void Release()
        {
            if (IsReleased())
            {
                return;
            }

            // Release before Initialize throws, even though CreateInstance has already counted a
            // reference.
            if (!IsInitialized())
            {
                throw new InvalidOperationException("Not initialized.");
            }

            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the configure timeout.
        /// </summary>
        /// <value>
        /// The timeout value.
        /// </value>
        /// <exception cref="System.IO.InvalidDataException">Connections: ResponseTimeout does not allow negative ConfigureTimeout.</exception>
        public long ConfigureTimeout
        {
            get
            {
                this.trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                this.trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Converts ticks to milliseconds at 10,000 ticks per ms, so the default 50,000,000
                // ticks reads as 5000.
                return myTimeout / 10000;
            }
            set
            {
                this.trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                this.trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");

                // Zero is rejected as well as negative values.
                if (value > 0)
                {
                    this.trace.TraceVerbose("Charging ConfigureTimeout: " + value);
                    // E.g. 2000 ms becomes 20,000,000 ticks, a 2-second TimeSpan. Both fields are
                    // updated together here.
                    myTimeout = value * 10000; // Timeout value
                    myTimeSpan = new TimeSpan(myTimeout); // To TimeSpan
                    Console.WriteLine("Connections timeout: " + myTimeSpan);
                }
                else
                {
                    this.trace.TraceError("Connections ResponseTimeout was negative, => Not allowed: " + value);
                    throw new InvalidDataException("Connections: ResponseTimeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the response timeout for IsiMessages.
        /// </summary>
        /// <value>
        /// The timeout value.
        /// </value>
        /// <exception cref="System.IO.InvalidDataException">Connections: Configure timeout does not allow negative ResponseTimeout.</exception>
        public TimeSpan ResponseTimeout
        {
            get
            {
                this.trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                Console.WriteLine("Connections timeout value read: " + myTimeSpan);
                return myTimeSpan;
            }
            set
            {
                this.trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // Only strictly positive spans are accepted; zero throws too.
                if (value > new TimeSpan(0, 0, 0))
                {
                    myTimeSpan = value;
                    Console.WriteLine("Connections timeout: " + myTimeSpan);
                }
                else
                {
                    this.trace.TraceError("Connections: Configure timeout does not allow negative ResponseTimeout: " + value);
                    throw new InvalidDataException("Connections: Configure timeout does not allow negative ResponseTimeout.");
                }
            }
        }
        /// <summary>
        ///  This is SW switch statuding service interface. This service reads the current state of all memory card switches
        /// </summary>
        /// <param name="cardnumber">1 or 2</param>
        /// <returns>returns 1 if card is present, returns 0 if card is not present</returns>
        public Int32 MemoryCardStatus(Int32 cardnumber)
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            // Compose & Send memory Card Sense status request:
            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = (byte)0x4A;
            // Constant message content for this testing is Constant 0x00 message content.
            request += (byte)cardnumber;
            request += (byte)0x00;

            trace.TraceVerbose("Card number under test: " + cardnumber);
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            // Send message and wait response within defined time-out and handle
            IsiMessage response;
            try
            {
                // Any messaging failure, not only a timeout, is rethrown below as
                // TimeoutException. Only the original message text is kept, not the exception
                // itself.
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                String msg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //In case this service is disabled in the UI-L
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name +
                                                               " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name +
                                                 " is not supported by the device!");
                }
            }

            // Retrieve response content.
            int responseIndex = 0;
            // Byte 0 is the status; the card state follows in byte 1.
            int responseStatus = response.IsiData[responseIndex];

            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            responseIndex++;

            // Test that response status is OK.
            if (responseStatus == 0x00)
            {
                trace.TraceVerbose("Card status: " + response.IsiData[responseIndex]);
                return response.IsiData[responseIndex];
            }
            else
            {
                trace.TraceWarning("Card status not valid!");
                // 255 marks a non-zero device status, kept apart from the 0/1 card states.
                return (255);
            }
        }
        /// <summary>
        /// This service enables to read the inserted state of AV plug and it detects a cable connection
        /// </summary>
        /// <returns></returns>
        public Int32 AvPlugStatus()
        {
            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // Compose & Send: Special Av plug state request
            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = (byte)0x4E;
            request += (byte)Nokia.RD.MessageAPI.SosTest.AvPlugIDEnum.AV_CONNECTOR_TEST; // Constant 0x71 message content for this testing.
            request += (byte)0x00; // subblock count

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
            // Send message and wait response within defined time-out and handle
            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                String msg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //In case this service is disabled in the UI-L
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name +
                                                               " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name +
                                                 " is not supported by the device!");
                }
            }

            // Retrieve response content.
            int responseIndex = 0;
            int responseStatus = response.IsiData[responseIndex];
            responseIndex++;
            // Byte 1 is the subblock count; exactly one subblock is accepted below.
            int subblockCount = response.IsiData[responseIndex];

            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // Device status 0x01 is mapped to 0x40 before the check, so callers receive 0x40 for
            // it.
            if (responseStatus == 0x01)
            {
                responseStatus = 0x40;
                trace.TraceVerbose("Response status changed to: " + responseStatus);
                Console.WriteLine("Response status changed to: " + responseStatus);
            }
            // Test that response status is OK and Sub block count is 1
            if ((responseStatus == 0x00) && subblockCount == 1)
            {
                // Skips four bytes past the subblock count, so the plug state is read from byte 5.
                responseIndex = responseIndex + 4;
                trace.TraceVerbose("AV plug status: " + response.IsiData[responseIndex]);
                return response.IsiData[responseIndex];
            }
            else
            {
                trace.TraceWarning("No sub block or no TEST_OK status......");
                // On failure the status itself is returned, in the same Int32 as a plug state.
                return (byte)responseStatus;
            }
        }

        /// <summary>
        /// This service reads the current switch state for given section of HW switches.
        /// SwitchId can be ORâed for this service which reads the SwitchId's as defined in the request.
        /// </summary>
        /// <param name="switchId">
        /// Switch id. SwitchId can be ORâed for this service which reads the SwitchId's as defined in the request.
        /// </param>
        /// <returns>
        /// Array of SwitchStateInfoStruct
        /// </returns>
        public SwitchStateInfoStruct[] SwitchStateRead(Int32 switchId)
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            // Compose & Send: Switch read request
            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = (byte)0x44;
            trace.TraceVerbose("Swich ID: " + switchId + " under test.");
            // Only bits 15..0 of switchId are sent, high byte first; e.g. 0x0105 sends 0x01 then
            // 0x05.
            request += HelperFunctions.LMidByteOfDWord((uint)switchId);//Send switchId bit 15..8
            request += HelperFunctions.LoByteOfDWord((uint)switchId); // Send switchId bit7..0
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

            // Send message and wait response within defined time-out and handle
            IsiMessage response;
            try
            {
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
            }
            catch (Exception e)
            {
                String msg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            //In case this service is disabled in the UI-L
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name +
                                                               " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name +
                                                 " is not supported by the device!");
                }
            }

            // Retrieve response contents. Fill out result tables.
            int responseIndex = 0;
            int responseStatus = response.IsiData[responseIndex];
            int subblockCount = 0;

            trace.TraceVerbose("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);
            // A non-zero status throws here, unlike MemoryCardStatus, which returns 255.
            if (responseStatus != 0x00)
            {
                string outError = String.Format("Device returned error status: 0x{0:X} ", responseStatus);
                throw new ChiDeviceException(outError);
            }
            // Step 1. Calculate how many switch is enabled that we can reserve enough place for returned results.
            for (int i = 0; i < 16; i++)
            {
                int supportedSwitchID = (0x01 << i);
                if ((switchId & supportedSwitchID) > 0)
                {
                    trace.TraceVerbose("Added Switch ID: " + supportedSwitchID);
                    subblockCount++;
                }
            }
            if (subblockCount == 0) trace.TraceWarning("No Switch ID's found!");

            SwitchStateInfoStruct[] result = new SwitchStateInfoStruct[subblockCount];

            // Read desired response switches byte mask
            int deviceSwitchIdMask = HelperFunctions.UMsLsToWord(response.IsiData[2], response.IsiData[3]);
            // Verify that requested switches match to device supported switches. If not, throw error to user.
            if (switchId != deviceSwitchIdMask)
            {
                String error = "Device does not support all request switches! " +
                               "You requested: " + switchId + " (bin:)" + Convert.ToString(switchId, 2).PadLeft(16, '0') +
                               "  Device Supports: " + deviceSwitchIdMask + " (bin:)" + Convert.ToString(deviceSwitchIdMask, 2).PadLeft(16, '0');
                trace.TraceError(error);
                throw new InvalidDataException(error);
            }

            // Read response status byte mask
            int deviceSwitchStatusMask = HelperFunctions.MsLsToWord(response.IsiData[4], response.IsiData[5]);
            int structIndex = 0;
            for (int i = 0; i < 16; i++)
            {
                int supportedSwitchID = (0x01 << i);
                if ((switchId & supportedSwitchID) > 0)
                {
                    // Entries follow ascending bit order, the same order that sized the array
                    // above.
                    result[structIndex].SwitchId = supportedSwitchID;
                    result[structIndex].Status = (deviceSwitchStatusMask & supportedSwitchID) > 0;
                    trace.TraceVerbose("Status index: " + structIndex + " SwitchId: " + supportedSwitchID + " Value: " + result[structIndex].Status);
                    structIndex++;
                }
            }

            return result;
        }
        /// <summary>
        /// This service can be used to get list of supported switches.
        /// </summary>
        /// <returns>Array of SupportedSwitches</returns>
        public SupportedSwitches[] SupportedSwitchRead()
        {
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            if (!IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }

            //Check SosTest version
            bool RetvalSosVersion = TestServerVersionThisOrNewerThan(1, 2, 25);
            Console.WriteLine("Test Server version query result: " + RetvalSosVersion);

            if (RetvalSosVersion == true)
            {
                // Compose & Send Special get switch version request
                IsiMessage request = new IsiMessage();
                request.Resource = SosTestResource.ResourceId;
                request.MessageId = (byte)0x44;
                // All 16 bits set asks for every switch at once.
                request += (byte)0xFF; // Send switchId bit 15..8
                request += (byte)0xFF; // Send switchId bit7..0
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));

                // Send message and wait response within defined time-out and handle
                IsiMessage response;
                try
                {
                    response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                }
                catch (Exception e)
                {
                    String msg = String.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                    trace.TraceError(msg);
                    throw new TimeoutException(msg);
                }

                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

                //In case this service is disabled in the UI-L
                if (HelperFunctions.IsThisCommonMsg(response))
                {
                    if (HelperFunctions.IsThisCommonAuthMsg(response))
                    {
                        trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                        throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                    }
                    else
                    {
                        trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                        throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                    }
                }

                //Handle response
                int responseIndex = 0;
                int responseStatus, subblockCount = 0;

                responseStatus = response.IsiData[responseIndex];
                trace.TraceVerbose("Response status: " + responseStatus);
                Console.WriteLine("Response status: " + responseStatus);
                responseIndex++;
                // Byte 1 is skipped; the supported-switch mask is read from bytes 2 and 3.
                responseIndex++; // Skip status subblock ID

                int SupportedSwitchs = HelperFunctions.MsLsToWord(response.IsiData[responseIndex], response.IsiData[responseIndex + 1]);

                trace.TraceVerbose("Supported Switch: " + Convert.ToString(SupportedSwitchs, 2).PadLeft(16, '0'));
                Console.WriteLine("Supporte Switch: " + Convert.ToString(SupportedSwitchs, 2).PadLeft(16, '0'));

                // Calculate supported switches that we can reserve enough place for returned results.
                if (responseStatus == 0x42 ||
                    responseStatus == 0x00 ||
                    responseStatus == 0x40)
                {
                    for (int i = 0; i < 16; i++)
                    {
                        int supportedSwitchID = (0x01 << i);
                        if ((SupportedSwitchs & supportedSwitchID) > 0)
                        {
                            trace.TraceVerbose("Found Switch ID: " + Convert.ToString(supportedSwitchID, 2).PadLeft(16, '0'));
                            Console.WriteLine("Found Switch ID: " + Convert.ToString(supportedSwitchID, 2).PadLeft(16, '0'));
                            subblockCount++;
                        }
                    }
                }
                SupportedSwitches[] result = new SupportedSwitches[subblockCount];

                if (responseStatus == 0x42 ||
                    responseStatus == 0x00 ||
                    responseStatus == 0x40)
                {
                    int structIndex = 0;
                    for (int i = 0; i < 16; i++)
                    {
                        int supportedSwitchID = (0x01 << i);
                        if ((SupportedSwitchs & supportedSwitchID) > 0)
                        {
                            trace.TraceVerbose("Added Switch ID: " + supportedSwitchID);
                            Console.WriteLine("Added Switch ID: " + supportedSwitchID);
                            // Only SwitchId is filled; any other fields of the entry keep their
                            // default values.
                            result[structIndex].SwitchId = supportedSwitchID;
                            structIndex++;
                        }
                    }
                }

                return result;
            }
            else
            {
                throw new Exception("Device Test Server version is too old for supported switch read. " + "Minimum version is 1.2.25.");
            }
        }
    }
}
