/*
 * Gives each connection one shared device control, counted by reference, that reads the device
 * state over ISI through the connection's shared ChiIsiMessaging. CreateInstance finds or creates
 * the instance by connection id under a static lock and counts one reference. Initialize then
 * takes and starts the messaging, ReadDeviceState sends a request to the SoS test resource and
 * decodes the reply, and Release drops a reference, with the last one removing the table entry and
 * releasing the messaging. The other device operations, from ChangeDeviceEnoswState to
 * DeviceModemReset, check the state and throw NotSupportedMethodException. Callers must keep the
 * order CreateInstance, Initialize, use, Release.
 */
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

namespace Nokia.Chi.Product.DeviceControl
{
    /// <summary>
    /// Device control over the Test Server "SoS test" service. Only the device state read is supported; the other
    /// members throw <see cref="NotSupportedMethodException"/>.
    /// </summary>
    public class ChiDeviceControl : IChiDeviceControl
    {
        /// <summary>
        /// SoS test message: device state read request (answered with status, current and target state).
        /// </summary>
        private const byte DeviceStateReadReq = 0x5A;

        /// <summary>
        /// The live instances by connection id. The first CreateInstance for an id adds the entry,
        /// and the Release that drops the last reference removes it.
        /// </summary>
        private static readonly Dictionary<string, ChiDeviceControl> ChiDeviceControlInstances = new Dictionary<string, ChiDeviceControl>();
        /// <summary>
        /// Guards the table and every change of ReferenceCount. CreateInstance and Release each
        /// wait up to 5000 ms for it and throw SimultaneousResourceHandlingException if it is still
        /// held.
        /// </summary>
        private static readonly object ChiDeviceControlInstancesFlagLock = new object();
        /// <summary>
        /// Initialize passes this connection to ChiIsiMessaging.CreateInstance, so the messaging is
        /// the one shared by all components on the same connection id.
        /// </summary>
        private readonly IChiConnection ChiConn;
        /// <summary>
        /// Null until Initialize sets it, and set back to null by the last Release.
        /// </summary>
        private IChiIsiMessaging iChiMessaging;
        /// <summary>
        /// Set by the last Release; after that Initialize throws ObjectDisposedException and
        /// Release returns at once, so a released instance cannot be started again.
        /// </summary>
        private bool released;
        private bool initialized;
        private string connectionId;
        private MarvinTraceSource trace;
        /// <summary>
        /// Response timeout, 5 seconds by default; ReadDeviceState passes it to SendAndReceive.
        /// </summary>
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiDeviceControl"/> class.
        /// </summary>
        /// <param name="ChiConnection">The connection.</param>
        protected ChiDeviceControl(IChiConnection ChiConnection)
        {
            // The id is kept so that Release can remove the table entry. The trace is created
            // here, so it exists before Initialize runs.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            // ReferenceCount is still 0 while the constructor runs, so the logged count adds the
            // one reference that CreateInstance is about to count.
            trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
        }

        /// <summary>
        /// The number of CreateInstance calls not yet matched by a Release; it is read and changed
        /// only while the static lock is held.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Factory method to create the ChiDeviceControl instance of a connection.
        /// </summary>
        /// <param name="ChiConnection">IChiConnection identifying the ISI connection context to be used.</param>
        /// <returns>ChiDeviceControl instance.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">The method is being called at the same time by another caller.</exception>
        public static IChiDeviceControl CreateInstance(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            if (Monitor.TryEnter(ChiDeviceControlInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // The instance is created only once per connection id. For example, two components
                // on connection "A" get the same object, and its ReferenceCount is 2 after both
                // calls.
                if (ChiDeviceControlInstances.ContainsKey(ChiConnection.GetConnectionId()) == false)
                {
                    ChiDeviceControlInstances[ChiConnection.GetConnectionId()] = new ChiDeviceControl(ChiConnection);
                }

                ChiDeviceControlInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;
                return ChiDeviceControlInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiDeviceControlInstancesFlagLock);
            }
        }

        /// <summary>
        /// Gets or sets the timeout for responses (same as <see cref="ResponseTimeout"/>).
        /// </summary>
        public TimeSpan ConfigureTimeout
        {
            get { return ResponseTimeout; }
            set { ResponseTimeout = value; }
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
                // Zero is rejected as well as negative values; InvalidDataException is thrown and
                // the previous timeout is kept.
                if (value <= TimeSpan.Zero)
                {
                    trace.TraceError("DeviceControl: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new InvalidDataException("DeviceControl: ResponseTimeout does not allow negative ResponseTimeout.");
                }

                myTimeSpan = value;
            }
        }

        /// <summary>
        /// Initializes the instance and its messaging.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // Because CreateInstance hands out one shared object, a second holder's Initialize
            // returns here, so the instance holds one messaging reference however many references
            // it has itself.
            if (initialized)
            {
                return;
            }

            // The messaging keeps its own reference count; this takes one reference, which the
            // last Release gives back.
            iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);
            iChiMessaging.Initialize();
            initialized = true;
        }

        /// <summary>
        /// Releases one reference; the last one releases the messaging.
        /// </summary>
        public void Release()
        {
            // A Release after the final one does nothing, but a Release before Initialize throws
            // at the next check.
            if (released)
            {
                return;
            }

            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            if (Monitor.TryEnter(ChiDeviceControlInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Every Release except the last only decrements the count. For example, with a
                // count of 2 the first Release leaves 1 and returns, and the instance stays in the
                // table and usable.
                if (--ReferenceCount > 0)
                {
                    return;
                }

                ChiDeviceControlInstances.Remove(connectionId);
            }
            finally
            {
                Monitor.Exit(ChiDeviceControlInstancesFlagLock);
            }

            // This runs after the lock is released. Because the entry is already gone, a new
            // CreateInstance for the same connection builds a fresh instance instead of returning
            // this one.
            trace.Close();
            released = true;
            initialized = false;
            iChiMessaging.Release();
            iChiMessaging = null;
        }

        /// <summary>
        /// Reads the current device state and the state it is changing to.
        /// </summary>
        /// <returns>The current and target device mode.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        /// <exception cref="ChiDeviceException">The service is not supported by the device.</exception>
        /// <exception cref="ChiDeviceAuthenticationException">The service requires authentication.</exception>
        /// <exception cref="InvalidDataException">The device failed to read its state.</exception>
        public DeviceState ReadDeviceState()
        {
            CheckState();
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            IsiMessage request = new IsiMessage();
            request.Resource = SosTestResource.ResourceId;
            request.MessageId = DeviceStateReadReq;
            request += (byte)0;
            request += (byte)0;

            IsiMessage response;
            // Any failure of SendAndReceive, not only a timeout, is reported as TimeoutException.
            // Only the original exception's message is carried into it.
            try
            {
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
                response = iChiMessaging.SendAndReceive(request, myTimeSpan);
                trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name, e.Message);
                trace.TraceError(msg);
                throw new TimeoutException(msg);
            }

            // The common message is checked before the status, because its data does not have the
            // state-read layout. The authentication case is tested first so that it gets its own
            // exception type.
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

            // The reply data is a status byte (0 means success), then the current state, then the
            // target state. For example, data {2} fails with "status = 2", and empty data fails
            // with "status = -1".
            if (response.IsiDataLength < 3 || response.IsiData[0] != 0)
            {
                string msg = string.Format("Device state read failed, status = {0}", response.IsiDataLength > 0 ? response.IsiData[0] : -1);
                trace.TraceError(msg);
                throw new InvalidDataException(msg);
            }

            DeviceState state = new DeviceState();
            // The bytes are cast to DeviceMode as they stand, so a value with no named member
            // comes back as its number.
            state.CurrentState = (DeviceMode)response.IsiData[1];
            state.TargetState = (DeviceMode)response.IsiData[2];
            trace.TraceVerbose("Device state: {0}, target state: {1}", state.CurrentState, state.TargetState);
            return state;
        }

        /// <summary>
        /// NotSupported runs CheckState first. Before Initialize or after the last Release, these
        /// methods therefore throw InvalidOperationException or ObjectDisposedException instead of
        /// NotSupportedMethodException.
        /// </summary>
        public int ChangeDeviceEnoswState(int state)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int ChangeDeviceEnoswState(DeviceMode state)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public DeviceMode GetDeviceEnoswState()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int CpuStressTestStart(uint threadCnt, uint maxTime)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int CpuStressTestStop()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public List<ThermalZone> ReadThermalZones()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public bool PowerOff()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int SleepTest(int sleeptime, bool reset)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int CallSetAutoanswerModeOff(int modem)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int CallSetAutoanswerModeOn(int modem, NetworkRfMode rfMode, Operator oper)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public NetworkInfo CallGetNetworkState(int modem)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public CallStatus CallGetCallState(int modem)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public GyroscopeCalibData CalibrateGyroscope()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int WriteTraceInfo(string traceInfo)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public long ReadTraceLog(int logType, int logRevision, string fileName, string filePath)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public List<LogFile> ReadAllTraceLogs(string fileName, string filePath)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public BootUpStatus ReadDeviceBootUpStatus()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int TestServerConfigReset()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public string TestServerConfigRead(string fileName, string filePath)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int TestServerConfigWrite(string[] configurations)
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int TestServerReStart()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        public int DeviceModemReset()
        {
            throw NotSupported(MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Throws unless the instance is initialized and not released.
        /// </summary>
        private void CheckState()
        {
            if (!initialized) throw new InvalidOperationException("Not initialized.");
            if (released) throw new ObjectDisposedException(ToString());
        }

        /// <summary>
        /// Checks the state and gives the exception of a method that the device control does not support.
        /// </summary>
        /// <param name="name">The method.</param>
        /// <returns>The exception to throw.</returns>
        private NotSupportedMethodException NotSupported(string name)
        {
            // The exception is returned rather than thrown, so each caller writes "throw
            // NotSupported(...)". That lets the compiler accept methods with non-void return types
            // that end in the throw.
            CheckState();
            trace.TraceInformation("{0} called.", name);
            return new NotSupportedMethodException(name);
        }
    }
}
