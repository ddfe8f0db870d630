using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using Nokia.Chi.Connectivity;

namespace Nokia.Chi.Product.UserInterface
{
    public partial class ChiUserInterface
    {
        /// <summary>
        /// Tick count (100 ns units), so 50000000 is 5 seconds, the same as myTimeSpan. Only the
        /// ConfigureTimeout setter writes this field, and only the ConfigureTimeout getter reads
        /// it. Setting ResponseTimeout changes myTimeSpan alone.
        /// </summary>
        private long myTimeout = 50000000;
        /// <summary>
        /// This is the wait passed to every SendAndReceive in the class. Both timeout properties
        /// write it.
        /// </summary>
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);

        /// <summary>
        /// Message ids of the test resource requests.
        /// </summary>
        private enum SuMsgId : byte
        {
            /// <summary>
            /// Each value is cast to byte for IsiMessage.MessageId. The first data byte of each
            /// request then picks the operation within that message id.
            /// </summary>
            SU_KEYPAD_TEST_REQ = 0,
            SU_DISPLAY_TEST_IMAGE_REQ = 2,
            SU_DISPLAY_COLOR_CALIBRATION_REQ = 4,
            SU_TOUCH_TEST_REQ = 9,
            SU_PROXIMITY_TEST_REQ = 11,
            SU_LED_TEST_CONTROL_REQ = 100,
            SU_LED_TEST_CONFIGURE_READ_REQ = 102,
            SU_AUDIO_CALIBRATION_IHF_REQ = 132
        }

        /// <summary>
        /// Sub block ids used in the test resource messages.
        /// </summary>
        private enum SuSBId
        {
            /// <summary>
            /// LedConfRead and GetFwVersion compare these ids against a single byte. The display
            /// calibration code compares them against a two-byte big-endian word.
            /// </summary>
            SU_DISPLAY_CALIB_MODE = 8,
            SU_DISPLAY_CALIB_OBJECTS = 9,
            SU_DISPLAY_CALIB_WB = 10,
            SU_DISPLAY_CALIB_WRITE_WB = 11,
            SU_LED_TEST_SB_LED_CHANNEL = 105,
            SU_TOUCH_TEST_SB_DATA = 135,
            SU_TOUCH_TEST_SB_VERSION = 136
        }

        /// <summary>
        /// Protected, so callers go through CreateInstance. CreateInstance keeps one instance per
        /// connection id and raises ReferenceCount after this constructor returns.
        /// </summary>
        protected ChiUserInterface(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Init must be here to support multiple ways of construction
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;

            // Init show/log

            // module name
            MethodBase method = MethodBase.GetCurrentMethod();

            // The trace source is named after the namespace of the declaring type. Every part of
            // this class therefore logs to the same source.
            trace = new Nokia.Marvin.Utilities.MarvinTraceSource(method.DeclaringType.Namespace);

            trace.TraceVerbose("{0} being initialized.", method.Name);
            trace.TraceVerbose("Version of {0}.dll is {1}.", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // ReferenceCount is still 0 here because CreateInstance increments it after
            // construction. The + 1 logs the count the first caller will hold.
            trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);

        }

        /// <summary>
        /// How many references request exist 
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Creates and returns an instance of the ChiUserInterface-class.
        /// Returns an existing instance, if one exists.
        /// </summary>
        /// <param name="ChiConnection">Connection which provides methods to communicate with the device. Cannot be null.</param>
        /// <returns>Returns <see cref="IChiUserInterface">IChiUserInterface</see>
        /// interface of the created instance.<br/>
        /// If an existing instance is found, returns a reference to it.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown when the specified parameter is null.</exception>
        public static IChiUserInterface CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Timeout is 5000 ms. A caller that cannot take the table lock within that time gets
            // SimultaneousResourceHandlingException instead of blocking.
            if (!System.Threading.Monitor.TryEnter(ChiUserInterfaceInstancesFlagLock, Timeout))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // There is one instance per connection id. The count rises for new and reused
                // instances alike, so every CreateInstance needs a matching Release.
                if (!ChiUserInterfaceInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    // Create a new instance
                    ChiUserInterfaceInstances[ChiConnection.GetConnectionId()] = new ChiUserInterface(ChiConnection);
                }

                // Increment the reference counter
                ChiUserInterfaceInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;

                // Return the requested instance
                return ChiUserInterfaceInstances[ChiConnection.GetConnectionId()];

            }

            finally
            {
                System.Threading.Monitor.Exit(ChiUserInterfaceInstancesFlagLock);
            }
        }

        /// <summary>
        /// Handles common ISI messaging with chi interface. Throws matching exception in case of messaging error (timeout)
        /// </summary>
        /// <param name="req">ISI request message to be handled.</param>
        /// <returns>Function returns ISI response message from chi interface. Throws exception in case of error.</returns>
        private Nokia.Connectivity.Messaging.Messages.IsiMessage HandleMsg(Nokia.Connectivity.Messaging.Messages.IsiMessage req)
        {
            // Sends a request built by StartTesting and returns the raw response for the caller to
            // parse. The status byte is only logged here and never checked.
            Nokia.Connectivity.Messaging.Messages.IsiMessage resp;
            string errorMsg;
            try
            {
                trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(req, true));
                resp = iChiMessaging.SendAndReceive(req, myTimeSpan);
                trace.TraceInformation(HelperFunctions.IsiMsgtoConsole(resp, false));
            }
            catch (Exception e)
            {
                // methodName comes from the last StartTesting call. Any exception from
                // SendAndReceive becomes a TimeoutException that keeps only the message text.
                errorMsg = String.Format("Error in {0}: {1} ", methodName, e.Message);
                trace.TraceError(errorMsg);
                throw new TimeoutException(errorMsg);
            }
            // This runs before IsiData[0] is read. A common reply is therefore always turned into
            // an authentication or not-supported exception and never returned as a status.
            if (HelperFunctions.IsThisCommonMsg(resp))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(resp))
                {
                    trace.TraceError("Service: {0} requires authentication.", methodName);
                    throw new ChiDeviceAuthenticationException("Service: " + methodName + " requires authentication.");
                }
                trace.TraceError("Service {0} not supported.", methodName);
                throw new ChiDeviceException("Service: " + methodName + " is not supported by.");
            }
            var responseStatus = resp.IsiData[0];
            trace.TraceInformation("Response status: " + responseStatus);
            Console.WriteLine("Response status: " + responseStatus);

            return resp;
        }

        /// <summary>
        /// Checks states, initialize testing ISI messaging (resource, messageId), ISI message can/shall be updated after return.
        /// </summary>
        /// <param name="msgId">Following ISI request message Id, e.g. sm.MessageId = (byte)SoftwareControl.MessageIds.SW_CONTROL_REQ</param>
        /// <param name="name">Optional, name of the following method to be accessed, good for debugging.</param>
        private Nokia.Connectivity.Messaging.Messages.IsiMessage StartTesting(byte msgId, string name="")
        {

            // Records name in methodName, which HandleMsg reads for its log and exception texts,
            // so call this before HandleMsg for each request. Callers append the data bytes after
            // it returns.
            if (!IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                throw new System.ObjectDisposedException(ToString());
            }
            methodName = name;
            trace.TraceInformation("{0} started.", methodName);

            var isiMsg = new Nokia.Connectivity.Messaging.Messages.IsiMessage();
            isiMsg.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            isiMsg.MessageId = msgId;

            return isiMsg;
        }

        /// <summary>
        /// Big-endian, high byte first. 8 (SU_DISPLAY_CALIB_MODE) appends 0x00, 0x08.
        /// </summary>
        private void AddShort(Nokia.Connectivity.Messaging.Messages.IsiMessage isiMsg,
                              short val)
        {
            isiMsg += (byte)((val >> 8));
            isiMsg += (byte)(val);
        }

        /// <summary>
        /// Big-endian, most significant byte first. 0x00018000 appends 00 01 80 00.
        /// </summary>
        private void AddUInt(Nokia.Connectivity.Messaging.Messages.IsiMessage isiMsg,
                              uint val)
        {
            isiMsg += (byte)(val >> 24);
            isiMsg += (byte)(val >> 16);
            isiMsg += (byte)(val >> 8);
            isiMsg += (byte)(val);
        }

        /// <summary>
        /// Big-endian two-byte read. The short cast makes 0xFF 0xFE read as -2. offset + 1 must lie
        /// inside msg.
        /// </summary>
        private static short ReadInt16(byte[] msg, int offset)
        {
            return (short)((msg[offset] << 8) | msg[offset + 1]);
        }

        /// <summary>
        /// Big-endian four-byte read as a signed value. 00 01 80 00 gives 98304, which callers
        /// divide by 65536 to get 1.5.
        /// </summary>
        private static Int32 ReadInt32(byte[] msg, int offset)
        {
            return (msg[offset] << 24) | (msg[offset + 1] << 16) | (msg[offset + 2] << 8) | msg[offset + 3];
        }

        /// <summary>
        /// Response timeout in milliseconds. Obsolete, use ResponseTimeout instead.
        /// </summary>
        public long ConfigureTimeout
        {
            get
            {
                trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Ticks to milliseconds: 50000000 / 10000 = 5000.
                return myTimeout / 10000;
            }
            set
            {
                trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Zero is rejected as well as negative values.
                if (value > 0)
                {
                    // Milliseconds to ticks: 2000 gives 20000000 ticks, a two-second TimeSpan.
                    myTimeout = value * 10000;
                    myTimeSpan = new TimeSpan(myTimeout);
                    Console.WriteLine("UserInterface timeout: " + myTimeSpan);
                    trace.TraceVerbose("Information timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Information: Configure timeout does not allow negative ConfigureTimeout: " + value);
                    throw new System.IO.InvalidDataException("UserInterface: Configure timeout does not allow negative ConfigureTimeout");
                }
            }
        }

        /// <summary>
        /// Time to wait for a response from the device.
        /// </summary>
        public TimeSpan ResponseTimeout
        {
            get
            {
                trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                Console.WriteLine("User Interface timeout read: " + myTimeSpan);
                return myTimeSpan;
            }
            set
            {
                trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // The value must be strictly positive, so TimeSpan.Zero is rejected too. myTimeout
                // is left unchanged.
                if (value > new TimeSpan(0, 0, 0))
                {
                    myTimeSpan = value;
                    Console.WriteLine("User Interface timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("User Interface: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new System.IO.InvalidDataException("User Interface: ResponseTimeout does not allow negative ResponseTimeout.");
                }
            }
        }
    }
}
