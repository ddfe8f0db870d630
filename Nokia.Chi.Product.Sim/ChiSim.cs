using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;

namespace Nokia.Chi.Product.Sim
{
    /// <summary>
    /// SIM card tests over the Test Server "SoS test" service: one SIM test request (0x5C) whose first byte names
    /// the test; the response starts with its status.
    /// </summary>
    public class ChiSim : IChiSim
    {
        /// <summary>
        /// After message id 0x5C the request body is the test code (one of the three below), the
        /// slot, the interface type and a zero byte.
        /// </summary>
        private const byte SimTestReq = 0x5C;
        private const byte SimInserted = 0x01;
        private const byte SimStatus = 0x02;
        private const byte SimNfc = 0x03;

        /// <summary>
        /// One shared instance per connection id; the map and every ReferenceCount change are
        /// guarded by ChiSimInstancesFlagLock.
        /// </summary>
        private static readonly Dictionary<string, ChiSim> ChiSimInstances = new Dictionary<string, ChiSim>();
        private static readonly object ChiSimInstancesFlagLock = new object();
        private readonly IChiConnection ChiConn;
        private IChiIsiMessaging iChiMessaging;
        private bool released;
        private bool initialized;
        private string connectionId;
        private MarvinTraceSource trace;
        /// <summary>
        /// Default response timeout of 5 seconds.
        /// </summary>
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiSim"/> class.
        /// </summary>
        /// <param name="ChiConnection">The connection.</param>
        protected ChiSim(IChiConnection ChiConnection)
        {
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        }

        private int ReferenceCount { get; set; }

        /// <summary>
        /// Factory method to create the ChiSim instance of a connection.
        /// </summary>
        /// <param name="ChiConnection">IChiConnection identifying the ISI connection context to be used.</param>
        /// <returns>ChiSim instance.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">The method is being called at the same time by another caller.</exception>
        public static IChiSim CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits at most 5000 ms for the lock and throws instead of blocking indefinitely.
            if (Monitor.TryEnter(ChiSimInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Only the first call for a connection id creates an instance; two calls return
                // the same object with ReferenceCount 2, and only the second Release tears it
                // down.
                if (ChiSimInstances.ContainsKey(ChiConnection.GetConnectionId()) == false)
                {
                    ChiSimInstances[ChiConnection.GetConnectionId()] = new ChiSim(ChiConnection);
                }

                ChiSimInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;
                return ChiSimInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiSimInstancesFlagLock);
            }
        }

        /// <summary>
        /// Gets or sets the timeout for responses.
        /// </summary>
        public TimeSpan ResponseTimeout
        {
            get
            {
                return myTimeSpan;
            }

            set
            {
                // Zero is rejected as well as negative values.
                if (value <= TimeSpan.Zero)
                {
                    trace.TraceError("Sim: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new InvalidDataException("Sim: ResponseTimeout does not allow negative ResponseTimeout.");
                }

                myTimeSpan = value;
            }
        }

        /// <summary>
        /// Initializes the instance and its messaging.
        /// </summary>
        public void Initialize()
        {
            // A released instance cannot be initialized again; it has left the map, so
            // CreateInstance builds a new one.
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // The instance is shared, so messaging is set up once, by whichever holder calls
            // first.
            if (initialized)
            {
                return;
            }

            iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);
            iChiMessaging.Initialize();
            initialized = true;
        }

        /// <summary>
        /// Releases one reference; the last one releases the messaging.
        /// </summary>
        public void Release()
        {
            if (released)
            {
                return;
            }

            // Release before Initialize throws and leaves ReferenceCount as it was.
            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            if (Monitor.TryEnter(ChiSimInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Decremented under the lock; every reference but the last returns here.
                if (--ReferenceCount > 0)
                {
                    return;
                }

                // Removed from the map before teardown, so any later CreateInstance builds a new
                // instance instead of handing out this one.
                ChiSimInstances.Remove(connectionId);
            }
            finally
            {
                Monitor.Exit(ChiSimInstancesFlagLock);
            }

            // Only the last reference reaches this point, outside the lock.
            trace.Close();
            released = true;
            initialized = false;
            iChiMessaging.Release();
            iChiMessaging = null;
        }

        /// <summary>
        /// Tells whether a SIM card is inserted (response: status, inserted 1/0).
        /// </summary>
        /// <param name="slotNumber">The SIM slot (1 or 2).</param>
        /// <param name="ifType">The SIM interface type.</param>
        /// <returns>True if a SIM card is inserted.</returns>
        /// <exception cref="InvalidDataException">The device failed the test.</exception>
        public bool IsSimInserted(int slotNumber, int ifType)
        {
            // The int arguments are cast to byte; in an unchecked context only the low 8 bits are
            // sent, so slot 257 sends 1.
            IsiMessage response = SendSimTest(SimInserted, "IsSimInserted", (byte)slotNumber, (byte)ifType);
            // A nonzero status or fewer than two bytes throws; otherwise byte 1 equal to 1 means
            // inserted and any other value means not.
            if (response.IsiData[0] != 0 || response.IsiDataLength < 2)
            {
                trace.TraceError("IsSimInserted failed, status: " + response.IsiData[0]);
                throw new InvalidDataException("IsSimInserted failed, status: " + response.IsiData[0]);
            }

            return response.IsiData[1] == 1;
        }

        /// <summary>
        /// Reads the status of the SIM card in a slot (response: status).
        /// </summary>
        /// <param name="slotNumber">The SIM slot (1 or 2).</param>
        /// <param name="ifType">The SIM interface type.</param>
        /// <returns>0 for a working SIM card, else the device's error code.</returns>
        public int GetDualSimStatus(int slotNumber, int ifType)
        {
            // The status byte is returned as is, 0 to 255, without a check.
            return SendSimTest(SimStatus, "GetDualSimStatus", (byte)slotNumber, (byte)ifType).IsiData[0];
        }

        /// <summary>
        /// Runs the SIM NFC test (response: status).
        /// </summary>
        /// <returns>True if the test passed.</returns>
        public bool SimNfcTest()
        {
            // Slot and interface type are sent as 0 for this test.
            return SendSimTest(SimNfc, "SimNfcTest", 0, 0).IsiData[0] == 0;
        }

        /// <summary>
        /// Sends a SIM test request and checks its response.
        /// </summary>
        /// <param name="test">The test.</param>
        /// <param name="name">The calling method, for the trace and the exceptions.</param>
        /// <param name="slotNumber">The SIM slot.</param>
        /// <param name="ifType">The SIM interface type.</param>
        /// <returns>The response.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        /// <exception cref="ChiDeviceException">The service is not supported by the device.</exception>
        /// <exception cref="ChiDeviceAuthenticationException">The service requires authentication.</exception>
        private IsiMessage SendSimTest(byte test, string name, byte slotNumber, byte ifType)
        {
            // Release clears initialized, so a released instance fails this first check and throws
            // InvalidOperationException, not ObjectDisposedException.
            if (!initialized) throw new InvalidOperationException("Not initialized.");
            if (released) throw new ObjectDisposedException(ToString());
            trace.TraceInformation("{0} called.", name);

            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = SimTestReq;
            request += test;
            request += slotNumber;
            request += ifType;
            request += (byte)0;

            IsiMessage response;
            // Any messaging exception, not only a timeout, reaches the caller as a
            // TimeoutException carrying the original message text.
            try
            {
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", name, e.Message);
                trace.TraceError(msg);
                throw new TimeoutException(msg);
            }

            // A common message replaces the test response; the authentication case is checked
            // first, and any other common message counts as unsupported.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", name);
                    throw new ChiDeviceAuthenticationException("Service: " + name + " requires authentication before usage!");
                }

                trace.TraceError("This service {0} is not supported by the device!", name);
                throw new ChiDeviceException("Service: " + name + " is not supported by the device!");
            }

            // No status check here; each caller interprets IsiData[0] itself.
            trace.TraceVerbose("Response status: " + response.IsiData[0]);
            return response;
        }
    }
}
