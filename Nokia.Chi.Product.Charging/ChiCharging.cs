/*
 * Wraps a per-connection messaging object and exposes charging, battery, ADC, sleeve, boost and
 * backup-battery operations as request/response exchanges with a target. CreateInstance hands out
 * one shared instance per connection ID from a locked static registry and counts the holders.
 * Initialize must run before any operation, and Release only tears down the instance when the last
 * holder releases it. Each operation builds an IsiMessage of header bytes plus fixed-layout
 * sub-blocks, sends it through SendAndReceive with the configured timeout, and rejects common
 * replies as authentication or unsupported-service errors. It then reads the reply at fixed byte
 * offsets. The three charging setpoints are stored on the shared instance and only take effect in
 * the next USB or wireless charging-on request.
 */
namespace Nokia.Chi.Product.Charging
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Threading;
    using System.Reflection;
    using System.IO;

    using Nokia.Chi.Connectivity;
    using Nokia.Chi.Connectivity.Messaging;
    using Nokia.Connectivity.Messaging;
    using Nokia.Connectivity.Messaging.Messages;
    using Nokia.Marvin.Utilities;
    using Nokia.RD.MessageAPI.SosTest;
    using Nokia.RD.MessageAPI.SosTest.Tables;

    /// <summary>
    /// This is the implementation class of the IChiCharging interface. This class is a wrapper around a
    /// messaging class, but communicates over the interface IChiIsiMessaging, that may at actual currently 
    /// used actually be an implementation of it that doesn't communicate with a physical target.
    /// </summary>
    public class ChiCharging : IChiCharging, IInitializable, IReleasable
    {
        /// <summary>
        /// Contains a registry of instances of this class, per connection.
        /// </summary>
        private static readonly Dictionary<String, ChiCharging> ChiChargingInstances;

        /// <summary>
        /// Used to lock against parallel usage of this shared resource across threads.
        /// </summary>
        private static readonly object ChiChargingInstancesFlagLock;

        /// <summary>
        /// Connection used by this instance.
        /// </summary>
        private readonly IChiConnection ChiConn;

        /// <summary>
        /// Messaging object used to communicate with the target.
        /// </summary>
        private IChiIsiMessaging iChiMessaging;

        /// <summary>
        /// Did we release this object already? If we did, there is no point on using it any further.
        /// </summary>
        private bool released;

        /// <summary>
        /// Has this object been initialized successfully? There is no point on using it any further otherwise.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Contains the ID of the connection that was enabled.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Trace source used for logging.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Static class constructor.
        /// </summary>
        static ChiCharging()
        {
            // Both statics are created once, before any static member is used, so CreateInstance
            // and ReleaseInstance can always lock on the same object and see the same registry.
            ChiChargingInstancesFlagLock = new object();
            ChiChargingInstances = new Dictionary<String, ChiCharging>();
        }

        /// <summary>
        /// Protected constructor, to ensure that no instances of this class are created without using this class.
        /// </summary>
        /// <param name="ChiConnection">ChiConnection that will be used by the instance being built.</param>
        protected ChiCharging(IChiConnection ChiConnection)
        {
            // The connection is dereferenced just below for its ID, so a null argument is rejected
            // here rather than failing with a NullReferenceException.
            if (ChiConnection == null)
            {
                throw new System.ArgumentNullException(@"ChiConnection");
            }

            // The ID is kept in a field because Release later uses it to find and decrement this
            // instance's registry entry; final release resets it to an empty string.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;

            // GetCurrentMethod here returns the constructor, so the trace source is named after
            // the namespace of the declaring type, and the verbose line below logs the
            // constructor's name.
            MethodBase who = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(who.DeclaringType.Namespace);
            trace.TraceVerbose(@"{0} being initialized.", who.Name);
            trace.TraceVerbose(@"Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // ReferenceCount is still zero while the constructor runs, because CreateInstance
            // increments it only after construction, so one is added to log the count the caller
            // will end up with.
            trace.TraceVerbose(@"{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
        }

        /// <inheritdoc/>
        public IChiConnection ChiConnection
        {
            get
            {
                // Returns the connection given at construction; the field is readonly, so it is
                // the same object for the whole life of the instance.
                return ChiConn;
            }
        }

        /// <summary>
        /// Gets or sets the amount of objects that has been created that use the same IChiConnection instance. Used with the singleton design pattern.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Creates an instance of IChiCharging object.
        /// </summary>
        /// <param name="ChiConnection">ChiConnection that will be used by the instance being built.</param>
        /// <returns>An initialized instance of the object that was built.</returns>
        public static IChiCharging CreateInstance(IChiConnection ChiConnection)
        {
            // The connection's ID is the registry key, so a null connection is rejected before the
            // lock is taken.
            if (ChiConnection == null)
            {
                throw new System.ArgumentNullException(@"ChiConnection");
            }

            // If another thread holds the registry lock for more than 5000 ms, the call fails with
            // SimultaneousResourceHandlingException instead of waiting indefinitely.
            if (!Monitor.TryEnter(ChiChargingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Only the first request for a connection ID builds an instance; every later
                // request with the same ID gets that same object back. The returned instance is
                // not initialized here, so each caller still has to call Initialize.
                if (!ChiChargingInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    ChiChargingInstances[ChiConnection.GetConnectionId()] = new ChiCharging(ChiConnection);
                }

                // Each successful call adds one holder. For example, two CreateInstance calls for
                // the same connection leave ReferenceCount at 2, and two Release calls are then
                // needed before the instance is torn down.
                ++ChiChargingInstances[ChiConnection.GetConnectionId()].ReferenceCount;

                return ChiChargingInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                // The finally block releases the lock even if construction throws, so a failed
                // call does not block later CreateInstance or ReleaseInstance calls.
                Monitor.Exit(ChiChargingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Initializes the messaging object used to communicate with the target.
        /// If no messaging object is given, one is created for the connection.
        /// </summary>
        /// <param name="chiMessaging">Reference to an ChiIsiMessaging object.</param>
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            // Once a messaging object is set, later calls change nothing. A caller in the same
            // assembly can therefore supply its own IChiIsiMessaging before Initialize, and
            // Initialize's call with null keeps it.
            if (iChiMessaging == null)
            {
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    // Without a supplied object, a messaging instance is created for this
                    // connection and initialized at once, so it is ready for SendAndReceive when
                    // operations run.
                    iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);

                    ((IInitializable)iChiMessaging).Initialize();

                    if (iChiMessaging == null)
                    {
                        Console.WriteLine("CHiCharging exception!");
                        throw new WrongConnectionTypeException();
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the IChiCharging instance. This method can be called multiple times,
        /// since some methods may create instances of this object and call this.
        ///
        /// This operation initializes access to the ChiConnection IChiCharging instance
        /// and to the ChiCharging target.
        ///
        /// This operation must be called by the client, before calling other operations.
        /// </summary>
        public void Initialize()
        {
            // A fully released instance cannot be initialized again; callers need a new instance
            // from CreateInstance.
            if (released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Repeated calls are cheap no-ops, which lets every holder of the shared instance call
            // Initialize without re-creating the messaging object.
            if (initialized)
            {
                return;
            }

            //// init messaging. No messaging == don't communicate
            InitializeMessaging(null);

            // The flag is set only after messaging setup returns, so if setup throws, the instance
            // stays uninitialized and every operation keeps rejecting calls.
            initialized = true;
        }

        /// <summary>
        /// Returns if this object has been released already.
        /// </summary>
        /// <returns>Returns if this object has been released already</returns>
        internal virtual bool IsReleased()
        {
            return released;
        }

        /// <summary>
        /// Returns if this object has been initialized already.
        /// </summary>
        /// <returns>Returns if this object has been initialized already</returns>
        internal virtual bool IsInitialized()
        {
            return initialized;
        }

        /// <summary>
        /// Releases all resources used by this ChiCharging instance.
        /// </summary>
        /// <param name="releasing">If true the release operation was caused by via calling Release explicitly by the client.
        /// Otherwise it was called via the Garbage Collector via the finalizer.</param>
        protected virtual void Release(bool releasing)
        {
            // A second release of an already torn-down instance does nothing, so the registry
            // count is not decremented twice by it.
            if (this.IsReleased())
            {
                return;
            }

            // The registry count is decremented first. The checks below then decide whether this
            // call was the last holder's.
            ReleaseInstance(connectionId);

            if (trace != null)
            {
                trace.TraceVerbose(@"{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, this.ReferenceCount);
            }

            // While other holders remain, nothing is closed and the instance stays initialized and
            // usable. For example, a count of 2 drops to 1 and the method returns here.
            if (this.ReferenceCount > 0)
            {
                return;
            }

            // Teardown only happens for an explicit release. With releasing set to false, only the
            // registry count changes.
            if (releasing)
            {
                trace.Close();
                trace = null;
                released = true;
                initialized = false;
                connectionId = string.Empty;

                ((IReleasable)iChiMessaging).Release();
                iChiMessaging = null;
            }
        }

        /// <summary>
        /// Decrements the holder count of the registry entry for the given connection ID under the
        /// same 5000 ms lock as CreateInstance, and removes the entry once the count reaches zero
        /// or below.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            if (!Monitor.TryEnter(ChiChargingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // An ID that is not in the registry, such as the empty string left after final
                // release, is silently ignored.
                if (ChiChargingInstances.ContainsKey(connectionId))
                {
                    ChiCharging instance = ChiChargingInstances[connectionId];
                    // The count lives on the instance, so Release(bool) sees the decremented value
                    // right after this call returns.
                    --instance.ReferenceCount;
                    if (instance.ReferenceCount <= 0)
                    {
                        // Removing the entry means the next CreateInstance for this connection ID
                        // builds a brand-new instance instead of returning the torn-down one.
                        ChiChargingInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiChargingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Releases constant, ChiCharging resources that were used during the
        /// lifetime of this object. After calling this method this object
        /// can no longer be used.
        /// </summary>
        public void Release()
        {
            if (this.IsReleased())
            {
                return;
            }

            // Releasing an instance that was never initialized throws instead of decrementing the
            // registry count.
            if (!this.IsInitialized())
            {
                throw new InvalidOperationException("Not initialized.");
            }

            trace.TraceVerbose(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            // The true argument marks this as an explicit client release, which allows full
            // teardown once this is the last holder.
            this.Release(true);

            // Finalization is suppressed even when other holders keep the instance alive, because
            // this caller's share has already been returned to the registry.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Timeout in 100 ns ticks, used only by the millisecond-based ConfigureTimeout: 50,000,000
        /// ticks equals 5 seconds, the same as myTimeSpan.
        /// </summary>
        private long myTimeout = 50000000;
        /// <summary>
        /// Timeout actually passed to every SendAndReceive call. It starts at 5 seconds and is
        /// changed by either timeout property.
        /// </summary>
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);

        /// <summary>
        /// Gets or sets the current time of timeout. (0-x) 
        /// This should be used so long that all messages (with maximum response time) have been taken into account. 
        /// If response is not received during the time given time, TimeoutException will be thrown. 
        /// </summary>
        /// <value>
        /// Configure timeout of the IChiCharging instance.
        /// </value>
        public long ConfigureTimeout
        {
            get
            {
                trace.TraceVerbose(@"{0} get called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning(@"This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Converts ticks back to milliseconds, for example 50,000,000 / 10,000 = 5000.
                // Only this property's setter updates myTimeout, so after ResponseTimeout is set
                // this getter can report a value that differs from the one in use.
                return myTimeout / 10000L;
            }

            set
            {
                trace.TraceVerbose(@"{0} set called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning(@"This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Zero is rejected as well as negative values, even though the error message only
                // mentions negatives.
                if (value > 0)
                {
                    trace.TraceVerbose("Charging ConfigureTimeout: " + value);
                    // 10,000 ticks make one millisecond. For example, a value of 2000 ms becomes
                    // 20,000,000 ticks.
                    this.myTimeout = value * 10000L; //msec to 100ns
                    // The tick count is converted into the TimeSpan the messaging calls use. For
                    // example, 20,000,000 ticks give a 2-second response timeout.
                    this.myTimeSpan = new TimeSpan(myTimeout);
                    Console.WriteLine("Charging timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Charging ConfigureTimeout was negative, => Not allowed: " + value);
                    throw new InvalidDataException("Charging: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// Gets or sets the current time of timeout. (0-x) 
        /// This should be used so long that all messages (with maximum response time) have been taken into account. 
        /// If response is not received during the time given time, TimeoutException will be thrown. 
        /// </summary>
        /// <value>
        /// Configured timeout span of the IChiCharging instance.
        /// </value>
        public TimeSpan ResponseTimeout
        {
            get
            {
                trace.TraceVerbose(@"{0} get called.", MethodBase.GetCurrentMethod().Name);
                return myTimeSpan;
            }

            set
            {
                trace.TraceVerbose(@"{0} set called.", MethodBase.GetCurrentMethod().Name);
                // Only strictly positive spans are accepted, so TimeSpan.Zero throws
                // InvalidDataException like a negative span.
                if (value > new TimeSpan(0, 0, 0))
                {
                    myTimeSpan = value;
                    Console.WriteLine("Charging timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Charging: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new InvalidDataException("Charging: ResponseTimeout does not allow negative ResponseTimeout.");
                }
            }
        }

        /// <summary>
        /// From Ch2.0. Sets Target voltage for USB charging. <br />
        /// Units are [mV]. Valid range is (3800,4500) <br />
        /// </summary>
        /// <param name="voltage"> Battery voltage </param>
        /// <returns> True, if the value was accepted </returns>
        public bool SetChargingTargetVoltage(int voltage)
        {
            // Final release also clears the initialized flag, so a released instance fails on this
            // check with InvalidOperationException before the disposed check below is reached. The
            // same order is used by every operation that follows.
            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            // Only negative values are refused. There is no upper bound check here, and zero is
            // accepted, which makes the next charging-on request leave out the voltage sub-block.
            if (voltage < 0)
            {
                trace.TraceWarning(@"SetChargingTargetVoltage voltage bellow zero: " + voltage);
                return false;
            }
            else
            {
                trace.TraceVerbose(@"SetChargingTargetVoltage voltage: " + voltage);
                // The value is stored on the shared per-connection instance, so it affects later
                // charging-on requests from every holder of this connection until it is set again.
                this.targetVoltageValue = (uint)voltage;
                return true;
            }
        }

        /// <summary>
        /// From Ch2.0. Sets charging input current limit <br />
        /// The value is used by the next charging control request.
        /// </summary>
        /// <param name="inputCurrent"> Input current value </param>
        /// <returns> True, if the value was accepted </returns>
        public bool SetChargingInputCurrent(int inputCurrent)
        {
            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            // Negative input currents return false and leave the previously stored value
            // unchanged.
            if (inputCurrent < 0)
            {
                trace.TraceWarning(@"SetChargingInputCurrent voltage bellow zero: " + inputCurrent);
                return false;
            }
            else
            {
                trace.TraceVerbose(@"SetChargingInputCurrent: " + inputCurrent);
                // A stored value of zero means no input-current sub-block is sent by
                // UsbChargingControlOn or WirelessChargingOn.
                this.inputCurrentValue = (uint)inputCurrent;
                return true;
            }
        }

        /// <summary>
        /// From Ch2.0. Turn ON USB charging. V88394_12 <br />
        /// If user has set charging voltage, input current or battery current target, 
        /// active control request is done, otherwise default charging values are taken into use. <br />
        /// </summary>
        /// <returns> True, if Control message sent to the DUT </returns>
        public bool UsbChargingControlOn()
        {
            IsiMessage tempControlMsg;
            // Counts the sub-blocks actually appended; its final value is written into the message
            // header afterwards.
            int sbCount = 0;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // The first header byte after the message ID varies by operation: 0x03 is used for the
            // USB control and battery reads, and other operations use other values.
            tempControlMsg += (byte)0x03;
            // Placeholder for the sub-block count, which is overwritten at index 11 once all
            // sub-blocks have been appended.
            tempControlMsg += (byte)0x00;
            sbCount = 0;

            // Each optional sub-block is sent only when its stored value is above zero, so
            // setpoints that were never set or were set to zero fall back to the target's
            // defaults.
            if (inputCurrentValue > 0)
            {
                trace.TraceVerbose(@"EM_CONTROL_INPUT_CURRENT SB added. Current: " + inputCurrentValue);
                sbCount++;
                AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_INPUT_CURRENT, this.inputCurrentValue);
            }

            if (targetVoltageValue > 0)
            {
                trace.TraceVerbose(@"EM_CONTROL_CHARGING_VOLTAGE SB added. Voltage: " + targetVoltageValue);
                sbCount++;
                AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_CHARGING_VOLTAGE, this.targetVoltageValue);
            }

            if (maxCurrentToBatt > 0)
            {
                trace.TraceVerbose(@"EM_CONTROL_BATTERY_CURRENT SB added. Voltage: " + maxCurrentToBatt);
                sbCount++;

                AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_BATTERY_CURRENT, this.maxCurrentToBatt);
            }

            //this is mandatory
            sbCount++;
            // The charging-mode sub-block with data 1 is appended in every case. For example, with
            // only a target voltage of 4200 stored, the message carries two sub-blocks: the
            // voltage one and then this mode one.
            AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_CHARGING_MODE, 0x01);

            // Overwrites the placeholder byte with the real count. In the example above it becomes
            // 2; with all three setpoints stored it becomes 4.
            tempControlMsg[11] = (byte)sbCount;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            IsiMessage tempResponseMsg;
            try
            {
                // Any exception from messaging, not only a timeout, is rethrown as
                // TimeoutException; only its message text is carried over.
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            // A common reply means the target did not run the request: an authentication reply
            // becomes ChiDeviceAuthenticationException, and any other common reply becomes
            // ChiDeviceException.
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            // The status byte is read at message index 10, and only a value of 0 is treated as
            // success.
            int responseStatus = tempResponseMsg[10];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);

            if (responseStatus == 0)
                return true;
            else
                return false;
        }

        /////Electricity module
        /// <summary>
        /// From Ch2.0. Turn off the USB charging. V88394_12 <br />
        /// Sends control message with pipe handle info.
        /// </summary>
        /// <returns>Returns True, if Control message sent to CHARGING</returns>
        public bool UsbChargingControlOff()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // Same header selector byte as the USB charging-on request.
            tempControlMsg += (byte)0x03;
            // The sub-block count is fixed at 1 because exactly one sub-block follows.
            tempControlMsg += (byte)0x01;

            // An eight-byte control sub-block, laid out like the ones AddUsbChargingSb builds: ID,
            // length 0x08, a zero fill byte, the action, then four data bytes.
            tempControlMsg += (byte)SosTest.TS_SB_EM_CONTROL;
            tempControlMsg += (byte)0x08;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)SbEm_Control_Action_E.EM_CONTROL_CHARGING_MODE;
            // All four data bytes are zero, so the charging-mode action is sent with value 0, in
            // contrast to the value 1 used by UsbChargingControlOn.
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int responseStatus = tempResponseMsg[10];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);

            if (responseStatus == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// From Ch2.0. Get actual battery voltage. V88394_12 <br />
        /// Asks battery voltage from battery controller module, 
        /// and awaits for response. Sends control message to CHARGING, includes pipe handle info.
        /// </summary>
        /// <returns> Target battery voltage value [mV]</returns>
        public int GetBatteryVoltage()
        {
            // Unlike the other operations, tracing happens here before the initialized and
            // released checks.
            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_READ_REQ;
            // The read request carries no sub-blocks, which is why the count byte that follows is
            // 0.
            tempControlMsg += (byte)0x03;
            tempControlMsg += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));

            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));

            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int batteryVoltage = 0;
            // This method reads the reply by whole-message index: 9 is the message ID, 10 the
            // status and 11 the sub-block count, and the sub-block starts at 12.
            int msgIndex = 9;

            byte msgId = tempResponseMsg[msgIndex++];
            byte status = tempResponseMsg[msgIndex++];
            byte sbCount = tempResponseMsg[msgIndex++];

            // Both the reply message ID and a zero status are required here; any other combination
            // throws InvalidDataException with both values in the text.
            if (msgId == SosTest.TS_EM_CONTROL_READ_RESP && status == 0)
            {
                // Exactly one sub-block is accepted. Replies with zero or several sub-blocks are
                // reported as a wrong sub-block count.
                if (sbCount == 1)
                {
                    byte sbId = tempResponseMsg[msgIndex++];
                    byte sbLen = tempResponseMsg[msgIndex++];
                    // The two bytes after ID and length are skipped as fill, so the voltage starts
                    // at message index 16.
                    msgIndex += 2; //fill

                    // Both accepted lengths start with the same four-byte voltage, so this method
                    // reads the first value either way. GetBatteryStatus also reads the second
                    // value that the longer form carries.
                    if (sbId == 0xA1 && (sbLen == SbLen.TS_SB_EM_CONTROL_INT32 || sbLen == SbLen.TS_SB_EM_CONTROL_BATTERY_LEVEL))
                    {
                        // Four consecutive bytes from index 16 to 19 are combined into the voltage
                        // that this method returns.
                        batteryVoltage = HelperFunctions.fourBytesToInt32(tempResponseMsg[msgIndex], tempResponseMsg[msgIndex + 1], tempResponseMsg[msgIndex + 2], tempResponseMsg[msgIndex + 3]);
                    }
                    else
                    {
                        string msg = string.Format("TS_EM_CONTROL_READ_RESP, has wrong SB content, sBId = {0:X}, sBLen = {1:X}", sbId, sbLen);
                        trace.TraceError(msg);
                        throw new System.IO.InvalidDataException(msg);
                    }
                }
                else
                {
                    string msg = string.Format("TS_EM_CONTROL_READ_RESP, has wrong amount of sBs, sBCount = {0}", sbCount);
                    trace.TraceError(msg);
                    throw new System.IO.InvalidDataException(msg);
                }
            }
            else
            {
                string msg = string.Format("TS_EM_CONTROL_READ_RESP(0x89) with status TEST OK expected but msgId = {0:X}, status = {1:X}", msgId, status);
                trace.TraceError(msg);
                throw new System.IO.InvalidDataException(msg);
            }

            string response = string.Format("Response TS_EM_CONTROL_READ_RESP status = {0}, Battery voltage = {1} ", status, batteryVoltage);
            trace.TraceVerbose(response);
            System.Console.WriteLine(response);

            return batteryVoltage;
        }

        /// <summary>
        /// From Ch2.0. Get Battery status.
        /// <br />
        /// Send electricy control read message to get Battery voltage. 
        /// </summary>
        /// <returns>Battery Status struct</returns>
        public BatteryStatus GetBatteryStatus()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_READ_REQ;
            tempControlMsg += (byte)0x03;
            tempControlMsg += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));

            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));

            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int batteryVoltage = 0;
            int msgIndex = 9;
            // Unlike GetBatteryVoltage, a non-zero status does not throw here; it is recorded in
            // the returned struct and the reply is still parsed.
            BatteryStatus returnStruct = new BatteryStatus();

            byte msgId = tempResponseMsg[msgIndex++];
            byte status = tempResponseMsg[msgIndex++];
            returnStruct.TestResultStatus = status;
            byte sbCount = tempResponseMsg[msgIndex++];

            // Only the message ID is checked, so replies with a failed status still reach the
            // sub-block checks below.
            if (msgId == SosTest.TS_EM_CONTROL_READ_RESP)
            {
                if (sbCount == 1)
                {
                    byte sbId = tempResponseMsg[msgIndex++];
                    byte sbLen = tempResponseMsg[msgIndex++];
                    msgIndex += 2; //fill

                    if (sbId == 0xA1 && (sbLen == SbLen.TS_SB_EM_CONTROL_INT32 || sbLen == SbLen.TS_SB_EM_CONTROL_BATTERY_LEVEL))
                    {
                        batteryVoltage = HelperFunctions.fourBytesToInt32(tempResponseMsg[msgIndex], tempResponseMsg[msgIndex + 1], tempResponseMsg[msgIndex + 2], tempResponseMsg[msgIndex + 3]);
                        returnStruct.BatteryVoltage = batteryVoltage;
                        // -1 marks that no capacity level was reported. It stays in the result
                        // when the sub-block has the shorter INT32 length.
                        returnStruct.BatteryCapacityLevel = -1;
                        if (sbLen == SbLen.TS_SB_EM_CONTROL_BATTERY_LEVEL)
                        {
                            // The capacity value follows directly after the voltage. For example,
                            // with the voltage at indexes 16 to 19, the capacity is read from 20
                            // to 23.
                            msgIndex += 4;
                            int battLeft = HelperFunctions.fourBytesToInt32(tempResponseMsg[msgIndex], tempResponseMsg[msgIndex + 1], tempResponseMsg[msgIndex + 2], tempResponseMsg[msgIndex + 3]);
                            returnStruct.BatteryCapacityLevel = battLeft;
                        }
                    }
                    else
                    {
                        string msg = string.Format("TS_EM_CONTROL_READ_RESP, has wrong SB content, sBId = {0:X}, sBLen = {1:X}", sbId, sbLen);
                        trace.TraceError(msg);
                        throw new System.IO.InvalidDataException(msg);
                    }
                }
                else
                {
                    string msg = string.Format("TS_EM_CONTROL_READ_RESP, has wrong amount of sBs, sBCount = {0}", sbCount);
                    trace.TraceError(msg);
                    throw new System.IO.InvalidDataException(msg);
                }
            }
            else
            {
                string msg = string.Format("TS_EM_CONTROL_READ_RESP(0x89) with status TEST OK expected but msgId = {0:X}", msgId);
                trace.TraceError(msg);
                throw new System.IO.InvalidDataException(msg);
            }

            string response = string.Format("Response TS_EM_CONTROL_READ_RESP status = {0}, Battery voltage = {1} , Battery left Capacity = {2}", returnStruct.TestResultStatus, returnStruct.BatteryVoltage, returnStruct.BatteryCapacityLevel);
            trace.TraceVerbose(response);
            System.Console.WriteLine(response);

            return returnStruct;
        }

        /// <summary>
        /// From Cholesterol 2.0 <br />
        /// Turn ON wireless charging by control message, including pipe
        /// handle.
        /// </summary>
        /// <returns>Returns true if response message success</returns>
        public bool WirelessChargingControlOn()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // Wireless control requests use header selector 0x04, followed by one sub-block.
            tempControlMsg += (byte)0x04;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_CONTROL;
            tempControlMsg += (byte)0x08;
            tempControlMsg += (byte)0x00;
            // Action byte 0x05 is written as a raw number here, unlike the USB requests that name
            // their action from the enum.
            tempControlMsg += (byte)0x05;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            // The last data byte is 1 here. WirelessChargingControlOff sends the identical message
            // except that this byte is 0.
            tempControlMsg += (byte)0x01;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            // Success is judged from message index 10, as in the USB control methods.
            int responseStatus = tempResponseMsg[10];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);

            if (responseStatus == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// From Cholesterol 2.0 <br />
        /// Turn OFF wireless charging by control message.
        /// </summary>
        /// <returns>Returns true if OK, false if error</returns>
        public bool WirelessChargingControlOff()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            tempControlMsg += (byte)0x04;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_CONTROL;
            tempControlMsg += (byte)0x08;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x05;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int responseStatus = tempResponseMsg[10];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);

            if (responseStatus == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// From Cholesterol 2.0 <br />
        /// Initiates sleeve detection. Sends and receive sleeve detection
        /// control message and query the sleeve detection status.
        /// </summary>
        /// <param name="maxSampleCount">Measurement sample count</param>
        /// <param name="timeout">Timeout in seconds</param>
        /// <returns>Returns sleeve detection struct</returns>
        public WLCSleeveStatus WirelessChargerSleeveDetection(int maxSampleCount, uint timeout)
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // Sleeve detection uses header selector 0x05 with one sub-block.
            tempControlMsg += (byte)0x05;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_SLEEVE_DETECTION_START_REQ;
            tempControlMsg += (byte)0x08;
            // The sample count is cast to short and split into two bytes. For example, 1000 is
            // sent as 0x03 then 0xE8; values above 32767 keep their low 16 bits.
            tempControlMsg += HelperFunctions.MsOfWord((short)maxSampleCount);
            tempControlMsg += HelperFunctions.LsOfWord((short)maxSampleCount);
            // The uint timeout fills the remaining four bytes of the eight-byte sub-block.
            tempControlMsg += HelperFunctions.HiByteOfDWord(timeout);
            tempControlMsg += HelperFunctions.HMidByteOfDWord(timeout);
            tempControlMsg += HelperFunctions.LMidByteOfDWord(timeout);
            tempControlMsg += HelperFunctions.LoByteOfDWord(timeout);

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int responseIndex = 0;
            // This reply is read through IsiData: index 0 holds the status and index 1 the
            // sub-block count.
            int responseStatus = tempResponseMsg.IsiData[responseIndex];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);
            WLCSleeveStatus returnStruct = new WLCSleeveStatus();

            returnStruct.TestStatus = responseStatus;
            responseIndex++;
            int sbCount = tempResponseMsg.IsiData[responseIndex];

            // The measurement fields are filled only for an OK status with exactly one sub-block;
            // otherwise only TestStatus is set in the result.
            if (responseStatus == (int)EmSleeveDetectionStatus.Ok && sbCount == 1)
            {
                responseIndex++;
                responseIndex++; //sbId always 0x03
                responseIndex++; //sbLen always 0x08
                // The three increments above move the index to 4, past the status, count,
                // sub-block ID and length bytes, so the two-byte sample count comes from IsiData
                // indexes 4 and 5.
                returnStruct.MeasureSampleCount = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[responseIndex], tempResponseMsg.IsiData[responseIndex + 1]);
                responseIndex++;
                responseIndex++;
                // Two more increments put the index at 6, so the four-byte threshold time comes
                // from indexes 6 to 9.
                returnStruct.TresholdTime = HelperFunctions.fourBytesToUInt32(tempResponseMsg.IsiData[responseIndex], tempResponseMsg.IsiData[responseIndex + 1], tempResponseMsg.IsiData[responseIndex + 2], tempResponseMsg.IsiData[responseIndex + 3]);
                responseIndex++;
                responseIndex++;
                responseIndex++;
                responseIndex++;
                // After four more increments, the self-diagnostic status is the single byte at
                // IsiData index 10.
                returnStruct.SelfDiagStatus = (SelfDiagnosticStatus)tempResponseMsg.IsiData[responseIndex];
            }

            return returnStruct;
        }

        /// <summary>
        /// From Cholesterol 2.0 <br />
        /// EM control Boost test. Sends and receive Em control boost test
        /// control message and read the test output
        /// </summary>
        /// <returns>Returns boost test output struct</returns>
        public EmBoostStatus EmControlBoostTest()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // The boost test request uses header selector 0x06 and carries no sub-blocks.
            tempControlMsg += (byte)0x06;
            tempControlMsg += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));

            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int responseIndex = 0;
            // As in the sleeve detection reply, status and sub-block count are the first two
            // IsiData bytes.
            int responseStatus = tempResponseMsg.IsiData[responseIndex];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);
            EmBoostStatus returnStruct = new EmBoostStatus();
            returnStruct.TestStatus = responseStatus;

            responseIndex++;
            int sbCount = tempResponseMsg.IsiData[responseIndex];
            // The voltages are parsed only when the status is OK and exactly one sub-block was
            // returned; otherwise all measured fields keep their default values.
            if (responseStatus == (int)EmBoostStatus_E.EM_BOOST_STATUS_OK && sbCount == 1)
            {
                responseIndex++;
                // The sub-block ID sits at IsiData index 2, and the length byte after it is
                // skipped.
                uint sbId = tempResponseMsg.IsiData[responseIndex];
                if (sbId == SosTest.TS_SB_EM_BOOST_RESULT)
                {
                    responseIndex++;
                    responseIndex++;
                    // Four two-byte readings follow in order from index 4: battery voltage at 4
                    // and 5, bypass voltage at 6 and 7, low boost at 8 and 9, and high boost at 10
                    // and 11.
                    returnStruct.MeasuredVbat = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[responseIndex], tempResponseMsg.IsiData[responseIndex + 1]);
                    responseIndex += 2;
                    returnStruct.MeasuredByPassVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[responseIndex], tempResponseMsg.IsiData[responseIndex + 1]);
                    responseIndex += 2;
                    returnStruct.MeasuredLowBoostVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[responseIndex], tempResponseMsg.IsiData[responseIndex + 1]);
                    responseIndex += 2;
                    returnStruct.MeasuredHighBoostVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[responseIndex], tempResponseMsg.IsiData[responseIndex + 1]);
                }
                else
                {
                    // An unexpected sub-block ID overrides the OK status with the undefined
                    // status, so callers can tell the measured fields were not read.
                    returnStruct.TestStatus = (int)EmBoostStatus_E.EM_BOOST_STATUS_UNDEFINED;
                }
            }

            return returnStruct;
        }

        /// <summary>
        /// From Ch2.0. Set charging current in milliampers [mA]. V88394_12 <br />
        /// Current to battery. Valid range is (0,1500) <br />  
        /// it differes from the input current limit. The value is used by
        /// the next charging control request.
        /// </summary>
        /// <param name="battCurrent">Battery current value to be set</param>
        /// <returns>True, if the value was accepted.</returns>
        public bool SetBatteryCurrent(int battCurrent)
        {
            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            // As with the other setpoint setters, zero is accepted and causes the battery-current
            // sub-block to be left out of the next charging-on request.
            if (battCurrent < 0)
            {
                trace.TraceWarning(@"SetBatteryCurrent current bellow zero: " + battCurrent);
                return false;
            }
            else
            {
                trace.TraceVerbose(@"SetBatteryCurrent: " + battCurrent);
                // Stored on the shared instance and applied by both UsbChargingControlOn and
                // WirelessChargingOn.
                this.maxCurrentToBatt = (uint)battCurrent;
                return true;
            }
        }

        /// <summary>
        /// The three setpoints start at zero, so charging-on requests send only the mandatory mode
        /// sub-block until a setter stores a positive value.
        /// </summary>
        private uint targetVoltageValue = 0;
        private uint inputCurrentValue = 0;
        private uint maxCurrentToBatt = 0;

        /// <summary>
        /// Add SB to SosTest control message for usb charging
        /// </summary>
        /// <param name="tempIsiMSG">ISI message</param>
        /// <param name="action">Control messages action, defined in SosTest.cs</param>
        /// <param name="data">Data to be set</param>
        private void AddUsbChargingSb(ref IsiMessage tempIsiMSG, byte action, uint data)
        {
            // Appends one eight-byte control sub-block; the caller's ref message is reassigned by
            // each += so the appended bytes end up in the caller's variable.
            tempIsiMSG += (byte)SosTest.TS_SB_EM_CONTROL;
            // The length byte 0x08 covers the whole sub-block, including the ID and length bytes
            // themselves: ID, length, fill, action and four data bytes.
            tempIsiMSG += (byte)0x08;
            tempIsiMSG += (byte)0x00;
            tempIsiMSG += (byte)action;
            // The uint value is split into four bytes through the HiByteOfDWord to LoByteOfDWord
            // helpers in that order. For example, 4200 (0x00001068) gives the bytes 00 00 10 68.
            tempIsiMSG += HelperFunctions.HiByteOfDWord(data);
            tempIsiMSG += HelperFunctions.HMidByteOfDWord(data);
            tempIsiMSG += HelperFunctions.LMidByteOfDWord(data);
            tempIsiMSG += HelperFunctions.LoByteOfDWord(data);
        }

        /// <summary>
        /// From Charging 2.0 <br />
        /// Reads the given ADC channel (sends request and returns values for the ADC channel).
        /// </summary>
        /// <param name="adcChannel">ADC channel to read</param>
        /// <param name="readCount">Amount of reads</param>
        /// <returns>Read results, includes min, max, median and average</returns>
        public adcData ReadAdcChannel(EmControlAdcLogicalChannel adcChannel, uint readCount)
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_READ_REQ;
            // The ADC read request uses header selector 0x07 with one sub-block.
            tempControlMsg += (byte)0x07;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_READ_ADC;
            tempControlMsg += (byte)0x08;
            // The read count is cast to short, so only its low 16 bits are sent.
            tempControlMsg += HelperFunctions.MsOfWord((short)readCount);
            tempControlMsg += HelperFunctions.LsOfWord((short)readCount);
            // The channel enum is converted to int and then to short, and sent as two bytes in the
            // same way as the read count.
            tempControlMsg += HelperFunctions.MsOfWord((short)(int)adcChannel);
            tempControlMsg += HelperFunctions.LsOfWord((short)(int)adcChannel);
            // Two zero bytes pad the sub-block to the eight bytes stated in its length field.
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));

            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int responseIndex = 0;

            // The post-increment leaves the index at 1, the sub-block count.
            int responseStatus = tempResponseMsg.IsiData[responseIndex++];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);

            var metaData = new adcData();

            // The status is recorded even on failure, so callers can tell an empty result from a
            // failed read.
            metaData.Status = responseStatus;

            //Response parsing here
            var sbCount = tempResponseMsg.IsiData[responseIndex++];
            // Channel and statistics are filled only for an OK status with exactly one sub-block;
            // otherwise only Status is set.
            if (responseStatus == (int)EmAdcReadStatus.Ok && sbCount == 1)
            {
                var sbId = tempResponseMsg.IsiData[responseIndex++];

                if (sbId == SosTest.TS_SB_EM_READ_ADC_RESULT)
                {
                    // After the ID at index 2, the length at index 3 is skipped, so the ADC data
                    // starts at IsiData index 4.
                    responseIndex++; //Skip length

                    // The index is passed by value, so the helper reads its own copy starting at 4
                    // and the local index here does not move.
                    GetAdcData(tempResponseMsg, responseIndex, out metaData.Channel, out metaData.Min, out metaData.Max, out metaData.Median, out metaData.Mean);
                }
            }

            return metaData;
        }

        /// <summary>
        /// From Charging 2.0 <br />
        /// Reads the given ADC channel (sends request and returns values for the ADC channel) until one reading fulfills the condition.
        /// The reading starts after given delay and ends when condition is set or timeout is elapsed
        /// limits can be set to read values up to the limit(s)
        /// </summary>
        /// <param name="adcChannel">ADC channel to read</param>
        /// <param name="readCount">Amount of reads</param>
        /// <param name="compOp">Condition</param>
        /// <param name="measDelay">delay before measuring starts [microseconds]</param>
        /// <param name="timeout">Time to end measure</param>
        /// <param name="limit1">Edge value for LT GT or LOW of BETWEEN condition [µV]</param>
        /// <param name="limit2">Edge value HIGH of BETWEEN condition [µV]</param>
        /// <returns>Read results, includes min, max, median and average</returns>
        public adcData ReadAdcTriggerChannel(EmControlAdcLogicalChannel adcChannel, uint readCount, EmControlCompareOperation compOp, uint measDelay, uint timeout, int limit1, int limit2)
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_READ_REQ;
            // The triggered ADC read uses header selector 0x08 with one sub-block.
            tempControlMsg += (byte)0x08;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_READ_ADC_TRIGGER;
            // 0x18 is 24 bytes: ID, length, read count (2), channel (2), a zero byte, the compare
            // operation (1), then delay, timeout, limit 1 and limit 2 at four bytes each.
            tempControlMsg += (byte)0x18;
            tempControlMsg += (byte)HelperFunctions.MsOfWord((short)readCount);
            tempControlMsg += (byte)HelperFunctions.LsOfWord((short)readCount);
            tempControlMsg += (byte)HelperFunctions.MsOfWord((short)(int)adcChannel);
            tempControlMsg += (byte)HelperFunctions.LsOfWord((short)(int)adcChannel);
            tempControlMsg += (byte)0x00;
            // The compare operation enum is sent as a single byte, so only its low eight bits
            // reach the target.
            tempControlMsg += (byte)compOp;

            //Delay
            tempControlMsg += HelperFunctions.HiByteOfDWord(measDelay);
            tempControlMsg += HelperFunctions.HMidByteOfDWord(measDelay);
            tempControlMsg += HelperFunctions.LMidByteOfDWord(measDelay);
            tempControlMsg += HelperFunctions.LoByteOfDWord(measDelay);

            //timeout
            tempControlMsg += HelperFunctions.HiByteOfDWord(timeout);
            tempControlMsg += HelperFunctions.HMidByteOfDWord(timeout);
            tempControlMsg += HelperFunctions.LMidByteOfDWord(timeout);
            tempControlMsg += HelperFunctions.LoByteOfDWord(timeout);

            //limit_1
            tempControlMsg += HelperFunctions.HiByteOfDWord((uint)limit1);
            tempControlMsg += HelperFunctions.HMidByteOfDWord((uint)limit1);
            tempControlMsg += HelperFunctions.LMidByteOfDWord((uint)limit1);
            tempControlMsg += HelperFunctions.LoByteOfDWord((uint)limit1);

            //limit_2
            tempControlMsg += HelperFunctions.HiByteOfDWord((uint)limit2);
            tempControlMsg += HelperFunctions.HMidByteOfDWord((uint)limit2);
            tempControlMsg += HelperFunctions.LMidByteOfDWord((uint)limit2);
            tempControlMsg += HelperFunctions.LoByteOfDWord((uint)limit2);

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));

            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            int responseIndex = 0;

            int responseStatus = tempResponseMsg.IsiData[responseIndex++];
            trace.TraceVerbose(@"Response status: " + responseStatus);
            System.Console.WriteLine(@"Response status: " + responseStatus);

            var metaData = new adcData();

            metaData.Status = responseStatus;

            //Response parsing here
            var sbCount = tempResponseMsg.IsiData[responseIndex++];
            // The reply is handled exactly like ReadAdcChannel's: fields are filled only for an OK
            // status, one sub-block and the ADC result sub-block ID.
            if (responseStatus == (int)EmAdcReadStatus.Ok && sbCount == 1)
            {
                var sbId = tempResponseMsg.IsiData[responseIndex++];

                if (sbId == SosTest.TS_SB_EM_READ_ADC_RESULT)
                {
                    responseIndex++; //Skip length

                    // Channel and statistics are parsed from IsiData index 4 onward, after status,
                    // count, sub-block ID and length.
                    GetAdcData(tempResponseMsg, responseIndex, out metaData.Channel, out metaData.Min, out metaData.Max, out metaData.Median, out metaData.Mean);
                }
            }

            return metaData;
        }

        /// <summary>
        /// Helper method to parse adc response data
        /// </summary>
        /// <param name="responseData">ISI message with response data</param>
        /// <param name="ofset">Length of the common part in response data </param>
        /// <param name="channel">OUT-parameter for channel</param>
        /// <param name="min">OUT-parameter for minimum value</param>
        /// <param name="max">OUT-parameter for maximum value</param>
        /// <param name="median">OUT-parameter for median</param>
        /// <param name="mean">OUT-parameter for mean</param>
        private void GetAdcData(IsiMessage responseData, int ofset, out EmControlAdcLogicalChannel channel, out int min, out int max, out int median, out int mean)
        {
            // C# evaluates arguments left to right, so each ofset++ takes the next byte in order:
            // the channel from offsets 0 and 1 relative to the start, then min, max, median and
            // mean at four bytes each.
            channel = (EmControlAdcLogicalChannel)HelperFunctions.MsLsToWord(responseData.IsiData[ofset++], responseData.IsiData[ofset++]);
            // With a starting offset of 4, min is read from 6 to 9, max from 10 to 13, median from
            // 14 to 17 and mean from 18 to 21.
            min = HelperFunctions.fourBytesToInt32(responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++]);
            max = HelperFunctions.fourBytesToInt32(responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++]);
            median = HelperFunctions.fourBytesToInt32(responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++]);
            mean = HelperFunctions.fourBytesToInt32(responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++], responseData.IsiData[ofset++]);
        }

        /// <summary>
        /// From Ch2.0. Turn ON wireless charging with control message. V88394_12 <br />
        /// If user has set charging voltage, input current or battery current
        /// target,  active control request is done, otherwise default charging
        /// values are taken into use. Includes pipe handle info.
        /// </summary>
        /// <returns>True, if Control message sent to the DUT</returns>
        public bool WirelessChargingOn()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // Same sub-block building as UsbChargingControlOn, but with the wireless header
            // selector 0x04.
            tempControlMsg += (byte)0x04;
            tempControlMsg += (byte)0x00;
            // As in the USB variant, the count starts at zero and ends at the number of optional
            // setpoints present plus one for the mandatory mode sub-block.
            int sbCount = 0;

            if (inputCurrentValue > 0)
            {
                trace.TraceVerbose(@"EM_CONTROL_INPUT_CURRENT SB added. Current: " + inputCurrentValue);
                sbCount++;
                AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_INPUT_CURRENT, this.inputCurrentValue);
            }

            if (targetVoltageValue > 0)
            {
                trace.TraceVerbose(@"EM_CONTROL_CHARGING_VOLTAGE SB added. Voltage: " + targetVoltageValue);
                sbCount++;
                AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_CHARGING_VOLTAGE, this.targetVoltageValue);
            }

            if (maxCurrentToBatt > 0)
            {
                trace.TraceVerbose(@"EM_CONTROL_BATTERY_CURRENT SB added. Current: " + maxCurrentToBatt);
                sbCount++;
                AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_BATTERY_CURRENT, this.maxCurrentToBatt);
            }

            //this is mandatory
            sbCount++;
            AddUsbChargingSb(ref tempControlMsg, (byte)SbEm_Control_Action_E.EM_CONTROL_CHARGING_MODE, 0x01);

            // The placeholder at index 11 receives the final count. For example, with an input
            // current of 500 and no other setpoints it becomes 2.
            tempControlMsg[11] = (byte)sbCount;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            bool responseSet = false;

            // Success is judged from the first IsiData byte rather than from message index 10 as
            // in the USB methods; only 0 counts as success.
            if (tempResponseMsg.IsiData[0] == 0)
            {
                responseSet = true;
            }

            trace.TraceVerbose(@"Response status: " + tempResponseMsg.IsiData[0]);
            System.Console.WriteLine(@"Response status: " + tempResponseMsg.IsiData[0]);

            return responseSet;
        }

        /// <summary>
        /// From Ch2.0. Turn off the wireless charging with control message. <br />
        /// Sends control message, includes pipe handle info.
        /// </summary>
        /// <returns>True, if Control message sent to the DUT</returns>
        public bool WirelessChargingOff()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // The header selector and the single all-zero charging-mode sub-block match
            // UsbChargingControlOff except for this selector byte.
            tempControlMsg += (byte)0x04;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_CONTROL;
            tempControlMsg += (byte)0x08;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)SbEm_Control_Action_E.EM_CONTROL_CHARGING_MODE;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            bool responseSet = false;

            if (tempResponseMsg.IsiData[0] == 0)
            {
                responseSet = true;
            }

            trace.TraceVerbose(@"Response status: " + tempResponseMsg.IsiData[0]);
            System.Console.WriteLine(@"Response status: " + tempResponseMsg.IsiData[0]);

            return responseSet;
        }

        /// <summary>
        /// From Ch2.0. Get information of wireless charging type <br />
        /// Send charging read message to get wireless types message. Includes
        /// pipe handle info, and awaits for response.
        /// </summary>
        /// <returns>Wireless charging type</returns>
        public wlcType GetWirelessChargingType()
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_READ_REQ;
            // The wireless type read uses header selector 0x09 and no sub-blocks.
            tempControlMsg += (byte)0x09;
            tempControlMsg += (byte)0x00;
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));

            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));

            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            wlcType returnStruct = new wlcType();
            // Type defaults to 0 and keeps that value whenever the status, sub-block count or
            // sub-block ID does not match.
            returnStruct.Type = 0;
            int msgIndex = 0;

            returnStruct.Status = tempResponseMsg.IsiData[msgIndex++];

            int sbCount = tempResponseMsg.IsiData[msgIndex++];

            // The type is parsed only when the status equals the TEST_OK constant and exactly one
            // sub-block was returned.
            if (returnStruct.Status == (int)SosTest.TEST_OK && sbCount == 1)
            {
                uint acceptedId = tempResponseMsg.IsiData[msgIndex++];
                // Skips the length byte at index 3, so the type byte is read from IsiData index 4.
                msgIndex++;

                if (acceptedId == SosTest.TS_SB_EM_WIRELESS_CHARGING_TYPE)
                {
                    // Only the first data byte of the sub-block is cast to the wireless type enum;
                    // any remaining bytes are ignored.
                    returnStruct.Type = (EmControlWlcType)tempResponseMsg.IsiData[msgIndex++];
                }
            }

            trace.TraceVerbose(@"Response status: " + tempResponseMsg.IsiData[0]);
            System.Console.WriteLine(@"Response status: " + tempResponseMsg.IsiData[0]);

            return returnStruct;
        }

        /// <summary>
        /// Sends backup battery charge  request to charging server
        /// and checks battery status change response after certain time.
        /// if wait time was 0ms, default time will be used (DEFAULT_TEST_WAIT_TIME_MS)
        /// </summary>
        /// <param name="waitTime">Wait Time</param>
        /// <returns>Returns backup battery test struct, which includes status, initial voltage and result</returns>
        public BackupBatteryResult BackUpBattCharge(int waitTime)
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            // Backup battery requests use header selector 0x0B with one sub-block; charge and
            // discharge differ only in the route byte.
            tempControlMsg += (byte)0x0B;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_BACKUP_BATTERY;
            tempControlMsg += (byte)0x08;

            tempControlMsg += (byte)0x00;

            // The negative check runs after the header is already built, but it throws before
            // anything is sent.
            if (waitTime < 0)
            {
                throw new InvalidDataException("Wait time can not be negative: " + Convert.ToString(waitTime));
            }
            else
            {
                tempControlMsg += (byte)0x01; //CHG-> TestRoute: MBB charge
                // The wait time is sent as two bytes from a ushort cast, so values above 65535
                // wrap. For example, 70000 becomes 4464.
                tempControlMsg += HelperFunctions.MsOfWord((ushort)waitTime);
                tempControlMsg += HelperFunctions.LsOfWord((ushort)waitTime);
            }

            // Two zero bytes complete the eight-byte sub-block: ID, length, fill, route, two
            // wait-time bytes and these two.
            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            BackupBatteryResult returnStruct = new BackupBatteryResult();
            int msgIndex = 0;

            // The status goes straight into the result. A non-zero status, or a sub-block count
            // other than 1, returns the result with zero voltages and no exception.
            returnStruct.TestStatus = tempResponseMsg.IsiData[msgIndex++];
            int sbCount = tempResponseMsg.IsiData[msgIndex++];

            if (returnStruct.TestStatus == 0 && sbCount == 1)
            {
                uint acceptedId = tempResponseMsg.IsiData[msgIndex++];
                // Skips the sub-block length byte at IsiData index 3.
                msgIndex++;
                if (acceptedId == SosTest.TS_SB_EM_BACKUP_BATTERY_RESULT)
                {
                    msgIndex++; //CHG-> TestRoute: Indecator
                    msgIndex++; //fill
                    // After the indicator byte and the fill byte are skipped, the initial voltage
                    // is read from IsiData indexes 6 and 7.
                    returnStruct.InitialVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[msgIndex], tempResponseMsg.IsiData[msgIndex + 1]);
                    msgIndex++;
                    msgIndex++;
                    // The result voltage follows directly at indexes 8 and 9.
                    returnStruct.ResultVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[msgIndex], tempResponseMsg.IsiData[msgIndex + 1]);
                }
                else
                {
                    // Unlike the ADC and boost methods, an unexpected sub-block ID throws instead
                    // of returning a default result.
                    throw new System.IO.InvalidDataException("Wrong sub block received from Device. ID: " + acceptedId);
                }
            }

            trace.TraceVerbose(@"Response status: " + tempResponseMsg.IsiData[0]);
            System.Console.WriteLine(@"Response status: " + tempResponseMsg.IsiData[0]);

            return returnStruct;
        }

        /// <summary>
        /// Sends backup battery discharge  request to charging server and checks battery status
        /// change response after certain time.
        /// if wait time was 0ms, default time will be used (DEFAULT_TEST_WAIT_TIME_MS)
        /// </summary>
        /// <param name="waitTime">Wait Time</param>
        /// <returns>Returns backup battery test struct, which includes status, initial voltage and result</returns>
        public BackupBatteryResult BackUpBattDischarge(int waitTime)
        {
            IsiMessage tempControlMsg, tempResponseMsg;

            if (!this.IsInitialized())
            {
                trace.TraceError(@"{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (this.IsReleased())
            {
                trace.TraceError(@"{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }

            trace.TraceInformation(@"{0} called.", MethodBase.GetCurrentMethod().Name);

            tempControlMsg = new IsiMessage();
            tempControlMsg.Resource = SosTestResource.ResourceId;
            tempControlMsg.MessageId = (byte)SosTest.TS_EM_CONTROL_REQ;
            tempControlMsg += (byte)0x0B;
            tempControlMsg += (byte)0x01;

            tempControlMsg += (byte)SosTest.TS_SB_EM_BACKUP_BATTERY;
            tempControlMsg += (byte)0x08;

            tempControlMsg += (byte)0x00;

            if (waitTime < 0)
            {
                throw new InvalidDataException("Wait time can not be negative: " + Convert.ToString(waitTime));
            }
            else
            {
                // A route byte of 0 instead of 1 is the only difference from BackUpBattCharge's
                // request; the wait time and the other bytes are encoded the same way.
                tempControlMsg += (byte)0x00; //CHG-> TestRoute: MBB discharge
                tempControlMsg += HelperFunctions.MsOfWord((ushort)waitTime);
                tempControlMsg += HelperFunctions.LsOfWord((ushort)waitTime);
            }

            tempControlMsg += (byte)0x00;
            tempControlMsg += (byte)0x00;

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempControlMsg, true));
            try
            {
                tempResponseMsg = iChiMessaging.SendAndReceive(tempControlMsg, myTimeSpan);
            }
            catch (Exception e)
            {
                string msg = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
                trace.TraceError(msg);
                throw new System.TimeoutException(msg);
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(tempResponseMsg, false));
            if (HelperFunctions.IsThisCommonMsg(tempResponseMsg))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(tempResponseMsg))
                {
                    trace.TraceError(@"This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    trace.TraceError(@"This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service:" + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }

            BackupBatteryResult returnStruct = new BackupBatteryResult();
            int msgIndex = 0;

            returnStruct.TestStatus = tempResponseMsg.IsiData[msgIndex++];
            int sbCount = tempResponseMsg.IsiData[msgIndex++];

            // The reply is parsed exactly as in BackUpBattCharge: a non-zero status or a wrong
            // sub-block count gives zero voltages without an exception.
            if (returnStruct.TestStatus == 0 && sbCount == 1)
            {
                uint acceptedId = tempResponseMsg.IsiData[msgIndex++];
                msgIndex++;
                if (acceptedId == SosTest.TS_SB_EM_BACKUP_BATTERY_RESULT)
                {
                    msgIndex++; //CHG-> TestRoute: Indecator
                    msgIndex++; //fill
                    returnStruct.InitialVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[msgIndex], tempResponseMsg.IsiData[msgIndex + 1]);
                    msgIndex++;
                    msgIndex++;
                    returnStruct.ResultVoltage = HelperFunctions.MsLsToWord(tempResponseMsg.IsiData[msgIndex], tempResponseMsg.IsiData[msgIndex + 1]);
                }
                else
                {
                    // A sub-block with any ID other than the backup battery result throws
                    // InvalidDataException with the received ID.
                    throw new System.IO.InvalidDataException("Wrong sub block received from Device. ID: " + acceptedId);
                }
            }

            trace.TraceVerbose(@"Response status: " + tempResponseMsg.IsiData[0]);
            System.Console.WriteLine(@"Response status: " + tempResponseMsg.IsiData[0]);

            return returnStruct;
        }
    }
}
