#define TRACE
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Reflection;

using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;


namespace Nokia.Chi.Product.Sensors
{
    /// <summary>
    /// Class containing all the methods needed for talking to the Sensors service, such as barometer, accelerometer, gyroscope, magnetometer, proximity and als sensors
    /// </summary>
    public class ChiSensors : IChiSensors, IInitializable, IReleasable
    {
        // Singleton handling
        private static readonly Dictionary<string, ChiSensors> ChiSensorsInstances = new Dictionary<string, ChiSensors>();
        /// <summary>
        /// The dictionary above holds one shared ChiSensors per connection id, and this lock guards
        /// it along with every change to ReferenceCount. CreateInstance and ReleaseInstance wait at
        /// most 5 s for the lock and throw SimultaneousResourceHandlingException rather than block
        /// longer.
        /// </summary>
        private static readonly object ChiSensorsInstancesFlagLock = new object();

        /// <summary>
        /// The CHI connection used.
        /// </summary>
        public IChiConnection ChiConnection { get { return (this.ChiConn); } }
        /// <summary>
        /// Set once in the constructor. All holders of the shared instance for a connection id use
        /// this same connection.
        /// </summary>
        private readonly IChiConnection ChiConn;

        /// <summary>
        /// Null until InitializeMessaging runs, and again after the final release. Every command
        /// method dereferences it and relies on the IsInitialized check that precedes it.
        /// </summary>
        private IChiIsiMessaging iChiMessaging;

        /// <summary>
        /// Once set to true it is never reset. A released instance cannot be initialized again, but
        /// after its entry is removed CreateInstance builds a new one.
        /// </summary>
        private bool released;
        /// <summary>
        /// Cleared again by the final release at the same time as released is set.
        /// </summary>
        private bool initialized;
        /// <summary>
        /// Captured at construction and used as the dictionary key when releasing, so the id the
        /// connection reports later does not change which entry is decremented. It is cleared only
        /// after that entry is gone.
        /// </summary>
        private string connectionId;

        /// <summary>
        /// Set to null in the final release.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ChiConnection">Chi connection</param>
        protected ChiSensors(IChiConnection ChiConnection)
        {
            // Checked before GetConnectionId is called on it.
            if (ChiConnection == null) { throw new ArgumentNullException("ChiConnection"); }

            // This id is both the dictionary key and, through connectionId, the key used when
            // releasing.
            this.connectionId = ChiConnection.GetConnectionId();
            this.ChiConn = ChiConnection;

            //initialize trace
            MethodBase invokedMethod = MethodInfo.GetCurrentMethod();
            // Inside a constructor GetCurrentMethod returns the constructor itself. The trace
            // source is therefore named after the namespace, Nokia.Chi.Product.Sensors, and the
            // next line logs the name .ctor.
            this.trace = new MarvinTraceSource(invokedMethod.DeclaringType.Namespace);
            this.trace.TraceVerbose("{0} being initialized.", invokedMethod.Name);
            this.trace.TraceVerbose("Version of {0}.dll is {1}.",
                             Assembly.GetExecutingAssembly().GetName().Name,
                             Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // ReferenceCount is still 0 here, because CreateInstance increments it only after
            // construction. The + 1 logs the count the first caller will see, which is 1.
            this.trace.TraceVerbose("{0} called, instance count:{1}",
                MethodBase.GetCurrentMethod().Name,
                ReferenceCount + 1);
        }

        /// <summary>
        /// Number of CreateInstance calls for this connection id not yet matched by a release. It
        /// is changed only while ChiSensorsInstancesFlagLock is held.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Creation method for shared Sensors service objects based on a given CHI connection
        /// </summary>
        /// <param name="ChiConnection">Chi connection</param>
        /// <returns>New Sensors service instance.</returns>
        public static IChiSensors CreateInstance(IChiConnection ChiConnection)
        {
            // Checked before taking the lock, so a null argument throws ArgumentNullException
            // without waiting.
            if (ChiConnection == null) { throw new ArgumentNullException("ChiConnection"); }
            // TimeSpan.FromSeconds(5) gives 5000 ms. If another thread holds the lock longer than
            // that, the call fails instead of waiting.
            if (!Monitor.TryEnter(ChiSensorsInstancesFlagLock,
                (int)TimeSpan.FromSeconds(5).TotalMilliseconds))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try
            {
                // GetConnectionId is called for each lookup, and the code relies on it returning
                // the same id every time. A new ChiSensors is built only for an id not seen
                // before, or one whose entry the last release removed.
                if (!ChiSensorsInstances.ContainsKey(ChiConnection.GetConnectionId()))
                {
                    ChiSensorsInstances[ChiConnection.GetConnectionId()] = new ChiSensors(ChiConnection);
                }
                // Every call adds one reference, including the one that created the instance, so n
                // calls need n releases before teardown. For example, two calls for the same
                // connection return the same object with ReferenceCount 2.
                ChiSensorsInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;
                return ChiSensorsInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                // Released in finally, so a throwing constructor does not leave the lock held and
                // make every later call wait 5 s and fail.
                Monitor.Exit(ChiSensorsInstancesFlagLock);
            }
        }

        /// <summary>
        /// Initializes the messaging interface. A given interface is used for unit test mockups.
        /// </summary>
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            // Runs once per instance. Once iChiMessaging is set, both a passed-in object and a
            // repeated call are ignored.
            if (this.iChiMessaging == null)
            {
                // A supplied object is stored as it is, without Initialize being called on it;
                // preparing it is up to the caller.
                if (chiMessaging != null)
                {
                    this.iChiMessaging = chiMessaging;
                    return;
                }
                // Initialize passes null, so on that path messaging is created on this instance's
                // connection and initialized here.
                this.iChiMessaging = ChiIsiMessaging.CreateInstance(this.ChiConn);
                this.iChiMessaging.Initialize();
                if (this.iChiMessaging == null)
                {
                    Console.WriteLine("ChiSensors exception!");
                    throw new WrongConnectionTypeException();
                }
            }
        }

        #region Lifecycle

        /// <summary>
        /// Initializes the ChiSensors object.
        /// </summary>
        public void Initialize()
        {
            // Checked before the initialized flag, so a released instance throws
            // ObjectDisposedException instead of returning quietly.
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }
            // Idempotent. Every holder obtained from CreateInstance may call Initialize, and only
            // the first call creates messaging.
            if (initialized)
            {
                return;
            }
            // initialized is set only after InitializeMessaging returns. If that call throws, the
            // instance stays uninitialized and a later Initialize tries again.
            InitializeMessaging(null);
            initialized = true;
        }

        /// <summary>
        /// Queries if this object has been released
        /// </summary>
        internal virtual bool IsReleased()
        {
            return (this.released);
        }

        /// <summary>
        /// Queries if the object has been initialized
        /// </summary>
        internal virtual bool IsInitialized()
        {
            return (this.initialized);
        }

        /// <summary>
        /// Releases the object
        /// </summary>
        /// <param name="releasing">Is releasing?</param>
        protected virtual void Release(bool releasing)
        {
            // Once the final teardown has run, further calls do nothing; they no longer decrement
            // any count.
            if (IsReleased())
            {
                return;
            }

            // The reference is dropped from the shared dictionary first, so ReferenceCount as read
            // below already reflects this call. With two holders, the first release leaves 1 and
            // returns early; the second leaves 0 and tears down.
            ReleaseInstance(this.connectionId);
            if (this.trace != null)
            {
                this.trace.TraceVerbose("{0} called, instance count:{1}",
                    MethodBase.GetCurrentMethod().Name,
                    ReferenceCount);
            }
            // Other holders still use this instance, so messaging and trace stay open for them.
            if (ReferenceCount > 0)
            {
                return;
            }

            // With releasing false the reference is still dropped, and the dictionary entry is
            // removed at zero, but nothing is torn down and released stays false.
            if (releasing)
            {
                // Final teardown, reached only when the count has fallen to 0 or below. The trace
                // is closed and nulled first, so nothing after this point in the object's life can
                // write to it.
                this.trace.Close();
                this.trace = null;

                this.released = true;
                this.initialized = false;
                this.connectionId = string.Empty;

                // Messaging is released last, after the flags already mark the instance as
                // released.
                this.iChiMessaging.Release();
                this.iChiMessaging = null;
            }
        }

        private static void ReleaseInstance(string connectionId)
        {
            // Same 5000 ms limit and exception as in CreateInstance.
            if (!Monitor.TryEnter(ChiSensorsInstancesFlagLock,
                (int)TimeSpan.FromSeconds(5).TotalMilliseconds))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try
            {
                // An id with no entry, such as one already removed, changes nothing.
                if (ChiSensorsInstances.ContainsKey(connectionId))
                {
                    ChiSensors inst = ChiSensorsInstances[connectionId];
                    inst.ReferenceCount -= 1;
                    // The entry is removed at zero, so the next CreateInstance for this id builds
                    // a fresh instance instead of handing out this one.
                    if (inst.ReferenceCount <= 0)
                    {
                        ChiSensorsInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiSensorsInstancesFlagLock);
            }
        }

        /// <summary>
        /// Stops the Chi Sensors service
        /// </summary>
        public void Release()
        {
            // Releasing twice is harmless. Releasing before Initialize throws
            // InvalidOperationException and drops no reference.
            if (IsReleased())
            {
                return;
            }
            if (!IsInitialized())
            {
                throw new InvalidOperationException("Not initialized.");
            }
            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            // Each public Release drops one reference, and only the last one tears the instance
            // down.
            Release(true);

            GC.SuppressFinalize(this);
        }
        #endregion
        #region Properies

        /// <summary>
        /// 50,000,000 ticks of 100 ns each is 5 s, the same value as myTimeSpan. ConfigureTimeout
        /// works through this tick value, while every request uses myTimeSpan.
        /// </summary>
        private long myTimeout = 50000000;
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5); // Default to 5 sec

        /// <summary>
        /// Obsolete. Use ResponseTimeout instead, which is TimeSpan.
        /// Time that the call blocks while waiting for a response from the device. 
        /// If the response is not received before the time expires the call throws a TimeoutException.
        /// Smallest Unit = 20 msec.
        /// </summary>
        public long ConfigureTimeout
        {
            get {
                // Inside an accessor GetCurrentMethod().Name is get_ConfigureTimeout, and that is
                // the name the trace records.
                this.trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                this.trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Converts ticks to milliseconds: 50,000,000 / 10,000 = 5000.
                return (myTimeout / 10000);
            }
            set {
                this.trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                this.trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Zero is rejected along with negative values.
                if (value > 0)
                {
                    // Converts milliseconds to ticks: 250 becomes 2,500,000 ticks, a TimeSpan of
                    // 0.25 s. Values above 922,337,203,685,477 overflow the long multiplication.
                    myTimeout = value * 10000;
                    // myTimeSpan is what SendAndReceive receives, so the new value takes effect
                    // from the next request.
                    myTimeSpan = new TimeSpan(myTimeout);
                    this.trace.TraceVerbose("Device Control Timeout: " + myTimeSpan);
                    Console.WriteLine("Sensors timeout: " + myTimeSpan);
                }
                else
                {
                    this.trace.TraceError("Sensors: Configure timeout does not allow negative value : " + value);
                    throw new InvalidDataException("Sensors: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// Time that the call blocks while waiting for a response from the device. 
        /// If the response is not received before the time expires the call throws a TimeoutException.
        /// Smallest Unit = 20 msec.
        /// </summary>
        public TimeSpan ResponseTimeout
        {
            get
            {
                this.trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                Console.WriteLine("Sensors timeout read: " + myTimeSpan);
               return (myTimeSpan);
            }
            set {
                this.trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // The timeout must be strictly positive. TimeSpan.Zero and negative spans throw
                // InvalidDataException, and the stored timeout keeps its previous value.
                if (value > new TimeSpan(0,0,0))
                {
                    myTimeSpan = value;
                    Console.WriteLine("Sensors timeout: " + myTimeSpan);
                }
                else
                {
                    this.trace.TraceError("Sensors: ResponseTimeout does not allow negative ResponseTimeout: " + value);                    
                    throw new InvalidDataException("Sensors: ResponseTimeout does not allow negative ResponseTimeout.");
                }
            }
        }

        #endregion
        #region Command methods

        /// <summary>
        /// Resets the gyroscope calibration, both from memory as well as from the persistent storage.
        /// </summary>
        /// <returns>
        /// Enumeration of the following:
		///	Request passed (0)
		///	Hardware busy cannot perform (1)
		///   </returns>		
        public int GyroscopeCalibrationReset()
        {
            // Every command method starts with these two checks. A fully released instance has
            // initialized set to false, so it throws InvalidOperationException from this check.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            // Every request in this class goes to the SosTest resource with message id 0x20. Only
            // the data bytes appended after it differ between methods.
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // Six data bytes. The first byte is 0x04 in every gyroscope request in this class.
            enquire += 0x04;
	        // This second byte is the only one that differs between the reset, partial, background
	        // start and single-point/complete requests.
	        enquire += 0x01;
	        enquire += 0x00;
	        enquire += 0x00; 
	        // PropVal				                        = none; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                // Waits at most myTimeSpan. The field is read at call time, so a timeout change
                // applies from the next request on.
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                // Every exception from SendAndReceive, not only an actual timeout, is rethrown as
                // TimeoutException carrying just the original message. The original exception is
                // not attached as InnerException, so callers cannot tell the causes apart by type.
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    // A common service reply carries no sensor payload. It is therefore turned
                    // into an exception before any byte of IsiData is parsed, so the offset reads
                    // below only ever see a service-specific reply.
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            // The status byte is returned as a value in 0..255 without being checked against the
            // documented codes. Callers have to compare it themselves.
            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);
            return Response;
        }

        /// <summary>
        /// Performs single point calibration, which uses the data points taken during this boot to compensate bias and temperature sensitivity coefficients.
        /// </summary>
        /// <returns>
        /// Data structure containing calibration status and gyroscope calibration data. 
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Hardware busy cannot perform (1)
		///	Data point buffer contains different temperature values (2)
		///	Data point buffer contains different sensor orientation values (3)
		///	Data point buffer contains only one temperature value (4)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 2	            xOffsetSample	    LSB
        /// 2	            xOffsetSample	    MSB
        /// 2	            yOffsetSample	    LSB
        /// 2	            yOffsetSample	    LSB
        /// 2	            zOffsetSample	    MSB
        /// 2	            zOffsetSample	    MSB
        /// 2	            xOffsetSampleStDev	LSB
        /// 2	            xOffsetSampleStDev	MSB
        /// 2	            yOffsetSampleStDev  LSB
        /// 2	            yOffsetSampleStDev  MSB
        /// 2	            zOffsetSampleStDev  LSB
        /// 2	            zOffsetSampleStDev  MSB
        /// 2	            temperature         LSB
        /// 2	            temperature         MSB
        /// 2	            xTempCoeffisient    LSB
        /// 2	            xTempCoeffisient    MSB
        /// 2	            yTempCoeffisient    LSB
        /// 2	            yTempCoeffisient    MSB
        /// 2	            zTempCoeffisient    LSB
        /// 2	            zTempCoeffisient    MSB
        /// 2	            temperatureDelta    LSB
        /// 2	            temperatureDelta    MSB
        /// 2	            sampleCount         LSB
        /// 2	            sampleCount         
        ///	2				sampleCount         
        ///	2				sampleCount         MSB
		///     __________________________________________________________
		///		
		///		</returns>		
        public GyroscopeCalibrationDataItem GyroscopeCalibrationSinglePoint()
        {
            // Reply layout: status at byte 0, record count at byte 1, then one calibration record
            // whose first field starts at byte 4.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x04;
	        // Same request bytes as GyroscopeCalibrationComplete. This method keeps at most the
	        // first record of the reply.
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal                             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            GyroscopeCalibrationDataItem ret = new GyroscopeCalibrationDataItem();
            ret.CalibrationStatus = Response;
            ret.GyroscopeCalibrationDataPoint = new GyroscopeCalibrationData();

            // Any non-zero count parses exactly one record, the first; further records in the
            // reply are ignored. With count 0 the returned data point keeps its default field
            // values and only CalibrationStatus carries information.
            if (SensorDataCount > 0)
            {
	            // *RD_TC_GYRO_CALIB_PARAMS*
	            // XOffsetSample                      ;  2 Bytes
	            arrayOffset++; //
	            // arrayOffset is 1 here. Three increments bring it to 4, so bytes 2 and 3 are
	            // never read.
	            arrayOffset++; //
	            arrayOffset++; //
                // The two-byte fields follow at 4, 6, 8, 10, 12, 14, 16, 18, 20, 22 and 24, then
                // the four-byte SampleCount at 26..29. A reply with a non-zero count therefore
                // needs at least 30 bytes of IsiData.
                ret.GyroscopeCalibrationDataPoint.XOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YOffsetSample                      ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.YOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZOffsetSample                      ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.ZOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // XOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.XOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.YOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.ZOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // Temperature                        ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.Temperature = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // XTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.XTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.YTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.ZTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // TemperatureDelta                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.TemperatureDelta = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // SampleCount                        ;  4 Bytes
                arrayOffset++; //
                arrayOffset++; //
                // SampleCount is the only four-byte field in the record. Two increments from 24
                // put it at 26..29, and nothing is read after it.
                ret.GyroscopeCalibrationDataPoint.SampleCount = (HelperFunctions.fourBytesToUInt32(
                    response.IsiData[arrayOffset + 0],  
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],  
                    response.IsiData[arrayOffset + 3]));
            }

            return (ret); 
        }

        /// <summary>
        /// In partial calibration algorithm uses current data and estimates new sensor bias and temperature sensitivity coefficients.
        /// </summary>
        /// <returns>
        /// Data structure containing calibration status and gyroscope calibration data. 
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Hardware busy cannot perform (1)
		///	Data point buffer contains different temperature values (2)
		///	Data point buffer contains different sensor orientation values (3)
		///	Data point buffer contains only one temperature value (4)
		///	Data point buffer contains wide range of temperature values (5)
		///	Data point buffer contains low number of data points (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	
		///_____Byte________Parameters________Description________________________
        /// 2	            xOffsetSample	    LSB
        /// 2	            xOffsetSample	    MSB
        /// 2	            yOffsetSample	    LSB
        /// 2	            yOffsetSample	    LSB
        /// 2	            zOffsetSample	    MSB
        /// 2	            zOffsetSample	    MSB
        /// 2	            xOffsetSampleStDev	LSB
        /// 2	            xOffsetSampleStDev	MSB
        /// 2	            yOffsetSampleStDev  LSB
        /// 2	            yOffsetSampleStDev  MSB
        /// 2	            zOffsetSampleStDev  LSB
        /// 2	            zOffsetSampleStDev  MSB
        /// 2	            temperature         LSB
        /// 2	            temperature         MSB
        /// 2	            xTempCoeffisient    LSB
        /// 2	            xTempCoeffisient    MSB
        /// 2	            yTempCoeffisient    LSB
        /// 2	            yTempCoeffisient    MSB
        /// 2	            zTempCoeffisient    LSB
        /// 2	            zTempCoeffisient    MSB
        /// 2	            temperatureDelta    LSB
        /// 2	            temperatureDelta    MSB
        /// 2	            sampleCount         LSB
        /// 2	            sampleCount         
        ///	2				sampleCount         
        ///	2				sampleCount         MSB		
        ///     __________________________________________________________
        ///	Service response array.
        ///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 1	            Response	        Response per request
        /// 1	            Count	            array size
        /// 
		///	4				xOffsetSample       current axis calibrated X-axis offset value from zero - the current X-axis dead zone size *
		///	4				yOffsetSample       same as x
		///	4               zOffsetSample       same as x
		///	4				xOffsetSampleStDev  Current axis sample standard deviation in X-axis sampling - current measurement noise level for X-axis *
		///	4				yOffsetSampleStDev  Same as X
		///	4				zOffsetSampleStDev  Same as X
		///	2				temperature         Current temperature used in calibration
		///	2				xTempCoeffisient    Calibrated X axis offset per temperature change
        ///	2				yTempCoeffisient    Same as X
        ///	2				zTempCoeffisient    Same as X
        ///	2				temperatureDelta    Difference between max and min 
		///	4				sampleCount	Number of data samples used in calibration		
		///     __________________________________________________________
		///		* The effective dead zone size is COMBINED_STDEVS_TO_USE_MULTIPLIER x STDEV + SWITCH_OFFSET
		///		
		///		</returns>		
        public GyroscopeCalibrationDataItem GyroscopeCalibrationPartial()
        {
            // The reply layout is the same as for GyroscopeCalibrationSinglePoint. The record is
            // parsed only when the count is exactly 1.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x04;
	        // Differs from the single-point request only in this byte.
	        enquire += 0x02;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal                             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            GyroscopeCalibrationDataItem ret = new GyroscopeCalibrationDataItem();
            ret.CalibrationStatus = Response;
            ret.GyroscopeCalibrationDataPoint = new GyroscopeCalibrationData();

            // Only a count of exactly 1 is parsed. A count of 0, or any larger count, returns the
            // status with a default data point. When parsed, the layout matches
            // GyroscopeCalibrationSinglePoint: two-byte fields at 4..25 and SampleCount at 26..29.
            if (SensorDataCount == 1)
            {
	            // *RD_TC_GYRO_CALIB_PARAMS*
	            // XOffsetSample                      ;  2 Bytes
	            arrayOffset++; //
	            // arrayOffset moves from the count byte at 1 to 4, skipping bytes 2 and 3.
	            arrayOffset++; //
	            arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.XOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YOffsetSample                      ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.YOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZOffsetSample                      ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.ZOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // XOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.XOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.YOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.ZOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // Temperature                        ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.Temperature = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // XTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.XTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.YTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.ZTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // TemperatureDelta                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.TemperatureDelta = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // SampleCount                        ;  4 Bytes
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoint.SampleCount = (HelperFunctions.fourBytesToUInt32(
                    response.IsiData[arrayOffset + 0],  
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],  
                    response.IsiData[arrayOffset + 3]));
            }

            return (ret); 
        }
        
        /// <summary>
        /// Sets state of the calibration to be executed in background. After call to this MAEMO can fetch collected data any time to calculate calibrations
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Hardware busy cannot perform (1)			
		/// </summary>
		public int GyroscopeCalibrationBackroundStart()
        {
            // As in GyroscopeCalibrationReset, only the status byte of the reply is read. A reply
            // with no data bytes throws on that read.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x04;
	        // Differs from the other gyroscope calibration requests only in this byte.
	        enquire += 0x03;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal   		                                ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);
            return Response;
        }

        /// <summary>
        /// Fetches gathered data from gyroscope into buffer and calculates and stores current bias and temperature sensitivity value in the buffer. ** 
        /// Storage is done when gyro object is released or RD_TC_GYRO_CALIB_RESET is called ***. But storagr does not contain data collected after sensor release.
        /// </summary>
        /// <returns>
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Hardware busy cannot perform (1)
		///	Data point buffer contains different temperature values (2)
		///	Data point buffer contains different sensor orientation values (3)
		///	Data point buffer contains only one temperature value (4)
		///	Data point buffer contains wide range of temperature values (5)
		///	Data point buffer contains low number of data points (6)
		///  Data structure containing calibration status and gyroscope calibration data. 
        ///  ----------------------------------------------------------------------------
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 1	            Response	        Response per request
        /// 1	            Count	            array size
        /// 
		///	4				xOffsetSample       current axis calibrated X-axis offset value from zero - the current X-axis dead zone size *
		///	4				yOffsetSample       same as x
		///	4               zOffsetSample       same as x
		///	4				xOffsetSampleStDev  Current axis sample standard deviation in X-axis sampling - current measurement noise level for X-axis *
		///	4				yOffsetSampleStDev  Same as X
		///	4				zOffsetSampleStDev  Same as X
		///	2				temperature         Current temperature used in calibration
		///	2				xTempCoeffisient    Calibrated X axis offset per temperature change
        ///	2				yTempCoeffisient    Same as X
        ///	2				zTempCoeffisient    Same as X
        ///	2				temperatureDelta    Difference between max and min 
		///	4				sampleCount	Number of data samples used in calibration		
		///     __________________________________________________________
		///		* The effective dead zone size is COMBINED_STDEVS_TO_USE_MULTIPLIER x STDEV + SWITCH_OFFSET
		///		
		///		</returns>		
        public GyroscopeCalibrationDataList GyroscopeCalibrationComplete()
        {
            // Reply layout: status at byte 0, record count at byte 1, then count records of 28
            // bytes each, the first starting at byte 2.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x04;
	        // This request is byte for byte the same as the one GyroscopeCalibrationSinglePoint
	        // sends. The two methods differ only in how many records they take from the reply:
	        // this one reads all of them, the single-point method only the first.
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal                             	                    ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            GyroscopeCalibrationDataList ret = new GyroscopeCalibrationDataList();
            ret.CalibrationStatus = Response;
            ret.GyroscopeCalibrationDataPoints = new List<GyroscopeCalibrationData>();

            // Parses SensorDataCount records back to back. Each record takes 28 bytes: two bytes
            // that are skipped, then 26 bytes of fields. With count 2 the fields sit at 4..29 and
            // 32..57, so IsiData must hold at least 58 bytes; in general it needs 28 × count + 2
            // bytes, or the indexing throws. A count of 0 returns an empty list with
            // CalibrationStatus still set.
            for (int i = 0; i < SensorDataCount; i++)
            {
            // A new object for each record, so every list entry holds its own values and none is
            // overwritten by the next pass.
            var tmpData = new GyroscopeCalibrationData();
	            // *RD_TC_GYRO_CALIB_PARAMS*
	            // XOffsetSample                      ;  2 Bytes
	            arrayOffset++; //
	            // On the first pass arrayOffset goes from 1 to 4, skipping bytes 2 and 3. On later
	            // passes it goes from the previous record's last byte over two skipped bytes to
	            // the next record's first field.
	            arrayOffset++; //
	            arrayOffset++; //
                tmpData.XOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YOffsetSample                      ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.YOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZOffsetSample                      ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.ZOffsetSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // XOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.XOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.YOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZOffsetSampleStDev                 ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.ZOffsetSampleStDev = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // Temperature                        ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.Temperature = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // XTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.XTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // YTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.YTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // ZTempCoeffisient                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.ZTempCoeffisient = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // TemperatureDelta                   ;  2 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.TemperatureDelta = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // SampleCount                        ;  4 Bytes
                arrayOffset++; //
                arrayOffset++; //
                tmpData.SampleCount = (HelperFunctions.fourBytesToUInt32(
                    response.IsiData[arrayOffset + 0],  
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],  
                    response.IsiData[arrayOffset + 3]));
                // These three increments move arrayOffset from 26, the first SampleCount byte, to
                // 29, its last byte. The three increments at the top of the next pass then land on
                // 32, the next record's XOffsetSample, so records start at 4, 32, 60 and so on.
                // Changing either group of increments shifts every later record.
                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
                ret.GyroscopeCalibrationDataPoints.Add(tmpData);
            }
            return (ret); 
        }
        
        /// <summary>
        /// Initiates ALS Irradiance calibration.
        ///	Sensor must be enabled in advance  **
        /// </summary>
        /// <param name="targetLux">10-bit ADC or ALS raw value in visible channel for test or TVL value in Lux for calibration
        /// Depends on ALS mode: if target lux is 1 -> == raw value calibration with raw value of 350. where as e.g. 5000 -> calibration with TVL value of 5000,
        /// etc</param>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
        ///	Calibration too small (3)
        ///	Calibration too big (4)
		///	Raw value too big (5)
		///	Raw Value too small (6)
		///	IR input too large with cal value (7)
		///     __________________________________________________________
		///	Sensor data array.
		///	Second item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 4	            calibrationCoefficientMaster	Calculation coefficient that used for final output (in lux)
        /// 4	            rawVisibleLight	                Visible (Clear) - IR light raw value
        /// 4	            rawValueIr	                    10-bit (0..1023) ADC reading of the content of lux sensor “ir” register (ALS_IR_DATA) field
        ///	4				alsCalibratedValue              Calibrated light sensor value (in lux), the current environment light
		///_____________________________________________________
		///		</returns>		
        public AlsIrradianceCalibrationResult AlsIrradianceCalibration(uint targetLux)
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 four unsigned 32-bit
            // values from byte 6.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // The request is 14 data bytes: ten fixed bytes, then four bytes of targetLux. The
            // crosstalk and proximity offset requests follow the same shape.
            enquire += 0x01;
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        enquire += 0x00;
	        // IsiMessage.OBJ_ALSIRR_CALIB          = Constant; 2 Bytes
	        enquire += 0x01; // IsiMessage.OBJ_ALSIRR_CALIB
	        enquire += 0x30; //
	        // count  = second array size
            enquire += 0x08;
	        enquire += 0x00;
	        enquire += 0x00;
            // targetLux is sent as four bytes in the order the helpers are called: HiByte,
            // HMidByte, LMidByte, then LoByte. Every uint value is accepted; the range rules in
            // the summary are not checked here.
            enquire += (byte) HelperFunctions.HiByteOfDWord(targetLux);
            enquire += (byte) HelperFunctions.HMidByteOfDWord(targetLux);
            enquire += (byte) HelperFunctions.LMidByteOfDWord(targetLux);
            enquire += (byte) HelperFunctions.LoByteOfDWord(targetLux);
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            AlsIrradianceCalibrationResult ret = new AlsIrradianceCalibrationResult();
            ret.CalibrationStatus = Response;

            // Only a count of exactly 1 is parsed. For any other count only CalibrationStatus is
            // set, and the numeric fields keep their defaults.
            if (SensorDataCount == 1)
            {
	            // 4	                       calibrationCoefficientMaster	Calculation coefficient that used for final output (in lux)
	            arrayOffset++; //
	            // arrayOffset goes from the count byte at 1 to 6, skipping bytes 2..5.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // The four 32-bit fields are read at 6..9, 10..13, 14..17 and 18..21, so a reply
                // with count 1 needs 22 bytes of IsiData.
                ret.CalibrationCoefficientMaster  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                       rawVisibleLight	                Visible (Clear) - IR light raw value
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.RawVisibleLight = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                        rawValueIr	                    10-bit (0..1023) ADC reading of the content of lux sensor “ir” register (ALS_IR_DATA) field
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.RawValueIr = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                       alsCalibratedValue              Calibrated light sensor value (in lux), the current environment light
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.AlsValueAfterCalibration = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }
            
            return (ret); 
        }
        
        /// <summary>
        /// Initiates Proximity Crosstalk calibration
        /// You must disable plugins with proximity control connected to this execution locks for now and to prevent other connections to use it during call-in/out.
        /// You must have the sensor in off-state when execution is started. ***Maemo takes care of this.
        /// After execution state will be off
        /// </summary>
        /// <param name="targetValue">10-bit ADC or ALS raw value in visible channel for test or TVL value in Lux for calibration
        /// Depends on ALS mode: if target lux is 1 -> == raw value calibration with raw value of 350. where as e.g. 5000 -> calibration with TVL value of 5000,
        /// etc</param>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	Inconsistent near and far ALS value (3)
		///	Near ALS is bigger than the limit (4)
		///	Inconsistent far and near ALS value (5)
		///	Far ALS is bigger then limit (6)
		///	Too high crosstalk value for ALS (7)
		///	Too high crosstalk value (8)		
        ///	Near to far adc count is too low (9)
		///     __________________________________________________________
		///	Sensor data array.
		///	Second item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 4	            nearToFar	                    PXY:nearToFar  value -how much content of the PXY pixel changes between 'far away' to 'close-up' position
        /// 4	            farToNear	                    PXY:farToNear  farToNear -to imagine what would be the pixel value in the case of optical 'close-up', if the device is really far away (far away from something reflecting back the light)"
        /// 4	            crosstalk                       PXY:crosstalk is the same as the same of PXY:farToNear.
        ///	4				
		///_____________________________________________________
		///		</returns>		
        public ProximityCrosstalkCalibrationResult ProximityCrosstalkCalibration(uint targetValue)
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 three unsigned 32-bit
            // values from byte 6.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // Same 14-byte shape as AlsIrradianceCalibration. Only the first byte and the object
            // constant differ, and targetValue takes the place of targetLux.
            enquire += 0x02;
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        enquire += 0x00;
	        // IsiMessage.OBJ_PROX_CROSSTALK            = Constant; 2 Bytes
	        enquire += 0x01; // IsiMessage.OBJ_PROX_CROSSTALK
	        enquire += 0x37; //
	        // count  = second array size
            enquire += 0x08;
	        enquire += 0x00;
	        enquire += 0x00;
            // targetValue is sent in Hi, HMid, LMid, Lo order without any range check.
            enquire += (byte) HelperFunctions.HiByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.HMidByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.LMidByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.LoByteOfDWord(targetValue);
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            ProximityCrosstalkCalibrationResult ret = new ProximityCrosstalkCalibrationResult();
            ret.CalibrationStatus = Response;

            // Only a count of exactly 1 is parsed; any other count leaves the three values at
            // their defaults.
            if (SensorDataCount == 1)
            {
	            // 4	                           nearToFar	                    PXY:nearToFar  value -how much content of the PXY pixel changes between 'far away' to 'close-up' position
	            arrayOffset++; //
	            // Five increments from the count byte give offset 6.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // NearToFar, FarToNear and Crosstalk are read at 6..9, 10..13 and 14..17, so a
                // reply with count 1 needs 18 bytes.
                ret.NearToFar  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                          farToNear	                    PXY:farToNear  farToNear -to imagine what would be the pixel value in the case of optical 'close-up', if the device is really far away (far away from something reflecting back the light)"
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.FarToNear = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                       crosstalk                       PXY:crosstalk is the same as the same of PXY:farToNear.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.Crosstalk = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }

            return (ret); 
        }
        /// <summary>
        /// Initiates Proximity offset calibration, which means turning the red led on.
        /// You must disable plugins with proximity control connected to this execution locks for now and to prevent other calls to use it during call-in/out.
        /// You must have the sensor enabled when execution starts. **Maemo takes care of this.
        /// After execution state will be on.
        /// </summary>
        /// <param name="targetValue">10-bit ADC or ALS raw value in visible channel for test or TVL value in Lux for calibration
        /// Depends on ALS mode: if target lux is 1 -> == raw value calibration with raw value of 350. where as e.g. 5000 -> calibration with TVL value of 5000,
        /// etc</param>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
        ///	Too low crosstalk value for offset calibration (3)
		///	Too high crosstalk value for offset calibration (4)
		///     __________________________________________________________
		///	Sensor data array.
		///	Second item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 4	            crosstalk                       SPS_PS_DATA value -how much content of the pixel changes between 'far away' to 'close-up' position. Same as crosstalk of proximity crosstalk calibration.
        /// 4	            offsetFactor                    Calibrated offset between the start of ranging and SPS digital output (SPS_PS_DATA). Signed integer value. For input only
        ///
		///_____________________________________________________
		///		</returns>		
        public ProximityOffsetCalibrationResult ProximityOffsetCalibration(uint targetValue)
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 two unsigned 32-bit values
            // from byte 6.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // Same 14-byte shape as ProximityCrosstalkCalibration. The two requests differ only in
            // the object constant.
            enquire += 0x02;
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        enquire += 0x00;
	        // IsiMessage.OBJ_PROX_OFFSET           = Constant; 2 Bytes
	        enquire += 0x01; // IsiMessage.OBJ_PROX_OFFSET
	        enquire += 0x39; //
	        // count  = second array size
            enquire += 0x08;
	        enquire += 0x00;
	        enquire += 0x00;
            enquire += (byte) HelperFunctions.HiByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.HMidByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.LMidByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.LoByteOfDWord(targetValue);
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            ProximityOffsetCalibrationResult ret = new ProximityOffsetCalibrationResult();
            ret.CalibrationStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only CalibrationStatus is set.
            if (SensorDataCount == 1)
            {
	            // 4	                          crosstalk                       SPS_PS_DATA value -how much content of the pixel changes between 'far away' to 'close-up' position. Same as crosstalk of proximity crosstalk calibration.
	            arrayOffset++; //
	            // Offset 1 to 6, skipping bytes 2..5.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // Crosstalk is read at 6..9 and OffsetFactor at 10..13, so a reply with count 1
                // needs 14 bytes. Both are read with the unsigned helper.
                ret.Crosstalk  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4 	                        offsetFactor                    Calibrated offset between the start of ranging and SPS digital output (SPS_PS_DATA). Signed integer value. For input only

	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.OffsetFactor = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }

            return (ret); 
            
        }

        /// <summary>
        /// Initiates Proximity reflector calibration.
        /// You should have device at same distance from object as you will operate and disable plugins with proximity control connected to this, as execution locks this execution and others that may call during phone call etc. 
        /// You must have sensor on when the execution starts **Maemo takes care of this.
        /// After execution state will be on.
        /// </summary>
        /// <param name="reflectorType">Constant of Proximity reflector type (black, gray, white)</param>
        /// <param name="targetValue">10-bit ADC or ALS raw value in visible channel for test or TVL value in Lux for calibration
        /// Depends on ALS mode: if target lux is 1 -> == raw value calibration with raw value of 350. where as e.g. 5000 -> calibration with TVL value of 5000,
        /// etc</param>
        /// <param name="distance">current distance to object. Values from 0 to 65535 .</param>
        /// <param name="reflectivity">reflector type in percentage based on specification. Values from 0 to 100.</param>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	Invalid value (3)
		///     __________________________________________________________
		///	Sensor data array.
		///	Second item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 4	            nearToFar	                    PXY:nearToFar  value -how much content of the PXY pixel changes between 'far away' to 'close-up' position
        /// 4	            farToNear	                    PXY:farToNear  farToNear -to imagine what would be the pixel value in the case of optical 'close-up', if the device is really far away (far away from something reflecting back the light)"
        ///
        ///_____________________________________________________
        ///		
        ///
        ///
        ///		</returns>		
        public ProximityReflectorCalibrationResult ProximityReflectorCalibration(ProximityReflectorType reflectorType, uint targetValue, int distance, int reflectivity)
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 two unsigned 32-bit values
            // from byte 6. The caller's distance and reflectivity are narrowed without checks when
            // the request is built.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // This request is 18 data bytes: the fixed header, reflectorType, four bytes of
            // targetValue, two bytes of distance, one byte of reflectivity and a trailing zero
            // byte.
            enquire += 0x02;
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        enquire += 0x00;
	        // IsiMessage.OBJ_PROX_REFLECTOR           = Constant; 2 Bytes
	        enquire += 0x01; // IsiMessage.OBJ_PROX_REFLECTOR
	        enquire += 0x38; //
	        // count  = second array size
            enquire += 0x0C; // size = 12
	        enquire += 0x00;
	        // The enum value is narrowed to a single byte; only its low byte is sent.
	        enquire += (byte)reflectorType; //  // PROX_CAL_REFLECTOR_BLACK = 0 // PROX_CAL_REFLECTOR_GRAY = 1 // PROX_CAL_REFLECTOR_WHITE = 2 
            enquire += (byte) HelperFunctions.HiByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.HMidByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.LMidByteOfDWord(targetValue);
            enquire += (byte) HelperFunctions.LoByteOfDWord(targetValue);
            // distance is cast to ushort with no range check. In the default unchecked context
            // 70000 becomes 4464 and -1 becomes 65535. The result is appended as two bytes in the
            // order of the helper calls, MsOfWord first.
            enquire += HelperFunctions.MsOfWord((ushort)distance);
            enquire += HelperFunctions.LsOfWord((ushort)distance);
	        // reflectivity is narrowed to one byte with no check, so 300 is sent as 44 and -1 as
	        // 255.
	        enquire += (byte) reflectivity;
	        enquire += (byte) 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            ProximityReflectorCalibrationResult ret = new ProximityReflectorCalibrationResult();
            ret.CalibrationStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only CalibrationStatus is set.
            if (SensorDataCount == 1)
            {
	            // 4	                           nearToFar	                    PXY:nearToFar  value -how much content of the PXY pixel changes between 'far away' to 'close-up' position
	            arrayOffset++; //
	            // Offset 1 to 6, skipping bytes 2..5.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // NearToFar is read at 6..9 and FarToNear at 10..13, so a reply with count 1 needs
                // 14 bytes.
                ret.NearToFar  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                          farToNear	                    PXY:farToNear  farToNear -to imagine what would be the pixel value in the case of optical 'close-up', if the device is really far away (far away from something reflecting back the light)"

	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.FarToNear = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }

            return (ret); 
        }

        /// <summary>
        /// Initiates Barometer Calibration. Used by calibration tool but can be used by applications too.
        /// </summary>
        /// <param name="ReferencePressure">Reference pressure value (hPa) to be used in calibration. Notation: UFFF.FFF</param>
        /// <param name="ReferenceTemperature">Reference temperature value (C) to be used in calibration. Notation: UFF.FF</param>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
        ///	Inconsistent near and far ALS value (3)
        ///	Near ALS is bigger than the limit (4)
        ///	Inconsistent far and near ALS value (5)
        ///	Far ALS is bigger then limit (6)
        ///	Too high crosstalk value for ALS (7)
        ///	Too high crosstalk value (8)		
        ///	Near to far adc count is too low (9)
		///     __________________________________________________________
		///	Sensor data array.
		///	Second item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
        /// 4	            rawPessure	                    Raw pressure value without any offsatts
        /// 4	            pressureWithOffset	            pressure value with current calibration offset value a offset to RawPessure. Not needed by user.
        /// 4	            temperature                     Current temperature without ofsets.
        ///	4				compensatedPressure             Final pressure value
        ///_____________________________________________________
        ///_____________________________________________________
		///		</returns>		
        public BarometerCalibrationResult BarometerCalibration(uint ReferencePressure,uint ReferenceTemperature)
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 three unsigned 32-bit
            // values from byte 6.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // The request is 22 data bytes: ten fixed bytes, two four-byte reference values and
            // four trailing zero bytes.
            enquire += 0x06;
	        enquire += 0x04;
	        enquire += 0x00;
	        enquire += 0x00;
	        enquire += 0x00;
	        // IsiMessage.OBJ_BAROMETER_CALIBRATION           = Constant; 2 Bytes
	        enquire += 0x01; // IsiMessage.OBJ_BAROMETER_CALIBRATION
	        enquire += 0x3F; //
	        // count  = second array size
            enquire += 0x10;
	        enquire += 0x00;
	        enquire += 0x00;
	        
            // ReferencePressure and then ReferenceTemperature are appended, each as four bytes in
            // Hi, HMid, LMid, Lo order, followed by four zero bytes. Both values are passed on
            // exactly as the caller gives them.
            enquire += (byte) HelperFunctions.HiByteOfDWord(ReferencePressure);
            enquire += (byte) HelperFunctions.HMidByteOfDWord(ReferencePressure);
            enquire += (byte) HelperFunctions.LMidByteOfDWord(ReferencePressure);
            enquire += (byte) HelperFunctions.LoByteOfDWord(ReferencePressure);
            enquire += (byte) HelperFunctions.HiByteOfDWord(ReferenceTemperature);
            enquire += (byte) HelperFunctions.HMidByteOfDWord(ReferenceTemperature);
            enquire += (byte) HelperFunctions.LMidByteOfDWord(ReferenceTemperature);
            enquire += (byte) HelperFunctions.LoByteOfDWord(ReferenceTemperature);
            enquire += (byte) 0x00;
            enquire += (byte) 0x00;
            enquire += (byte) 0x00;
            enquire += (byte) 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            BarometerCalibrationResult ret = new BarometerCalibrationResult();
            ret.CalibrationStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only CalibrationStatus is set.
            if (SensorDataCount == 1)
            {
	            // 4	                           rawPessure	                    Raw pressure value without any offsatts
	            arrayOffset++; //
	            // arrayOffset moves from 1 to 6, so bytes 2..5 are skipped.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // The three 32-bit fields are read at 6..9, 10..13 and 14..17, into RawPessure,
                // Temperature and CompensatedPressure in that order. A reply with count 1 needs 18
                // bytes of IsiData.
                ret.RawPessure  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                           temperature	                    Raw temperature value
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.Temperature  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                           compensatedPressure	            Final pressure value.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.CompensatedPressure  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }

            return (ret); 
        }


        /// <summary>
        /// Magnetometer sensor data.
        /// </summary>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	No sensors found (3)
		///	Pluggins not loaded (4)
		///	Pluggins not found in the config list (5)
		///	Calibration data reset needed (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
		///	4				RawComponentX       X-axis, Noncalibrated
		///	4				RawComponentY       Y-axis, Noncalibrated
		///	4	            RawComponentZ       Z-axis, Noncalibrated
		///	2	            CalibratedX         X-axis, Calibrated
		///	2				CalibratedY         Y-axis, Calibrated
		///	2				CalibratedZ         Z-axis, Calibrated
		///	2	            ErrorMargin         Magnetic Errorholding magnetic error coming from the device (softirons etc), which must be taken into account when calculating a direction or an angle
		///_____________________________________________________
		///		</returns>		
        public MagnetometerValue MagnetometerValueRead()
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 three signed 32-bit raw
            // components from byte 6 followed by four 16-bit values from byte 18.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // Read requests use six data bytes: a per-sensor first byte, 0x05, and four zero
            // bytes.
            enquire += 0x05;
	        enquire += 0x05;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            MagnetometerValue ret = new MagnetometerValue();
            ret.ValueReadStatus = Response;

            // Only a count of exactly 1 fills the magnetometer fields. Any other count returns
            // only ValueReadStatus.
            if (SensorDataCount == 1)
            {
	            // 4	                          RawComponentX                     X-axis, Noncalibrated
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // The raw components are read with fourBytesToInt32 rather than the unsigned
                // helper used by the other four-byte fields in this class. They sit at 6..9,
                // 10..13 and 14..17.
                ret.RawComponentX  = HelperFunctions.fourBytesToInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                          RawComponentY                     Y-axis, Noncalibrated
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.RawComponentY  = HelperFunctions.fourBytesToInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                          RawComponentZ                     Z-axis, Noncalibrated
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.RawComponentZ  = HelperFunctions.fourBytesToInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 2	                          CalibratedX                      X-axis, Calibrated
	            arrayOffset++; //
	            // Four increments move arrayOffset from 14 to 18, just past the last byte of
	            // RawComponentZ. The two-byte fields then sit at 18, 20, 22 and 24, so a reply
	            // with count 1 needs 26 bytes of IsiData.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.CalibratedX = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);

                // 2	                          CalibratedY                      Y-axis, Calibrated
	            arrayOffset++; //
	            arrayOffset++; //
                ret.CalibratedY = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);

                // 2	                          CalibratedZ                      Z-axis, Calibrated
	            arrayOffset++; //
	            arrayOffset++; //
                ret.CalibratedZ = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
                // 2	                          ErrorMargin                      magnetic-error calibration
	            arrayOffset++; //
	            arrayOffset++; //
                ret.ErrorMargin = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
	            arrayOffset++; //
            }

            return (ret); 
        }

        /// <summary>
        /// Barometer sensor data.
        /// </summary>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	No sensors found (3)
		///	Pluggins not loaded (4)
		///	Pluggins not found in the config list (5)
		///	Calibration data reset needed (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
		///	4				RawPessure          raw pressure, without offset -whichence means it's OUT OF CALIB
		///	4	            Temperature         raw temperature -which hence means it's OUT OF CALIB. It's scaled
		///	4	            CompensatedPressure pressure with calibration offset
		///_____________________________________________________
		///		</returns>		
		public BarometerValue BarometerValueRead()
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 three unsigned 32-bit
            // values from byte 6.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x06;
	        enquire += 0x05;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            BarometerValue ret = new BarometerValue();
            ret.ValueReadStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only ValueReadStatus is set.
            if (SensorDataCount == 1)
            {
	            // 4	                           RawPessure	                    raw pressure, without offset -which hence means it's OUT OF CALIB
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // RawPessure, Temperature and CompensatedPressure are read at 6..9, 10..13 and
                // 14..17, so a reply with count 1 needs 18 bytes.
                ret.RawPessure  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                           Temperature	                    raw temperature -which hence means it's OUT OF CALIB. It's scaled
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.Temperature  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                           CompensatedPressure	            pressure with calibration offset
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.CompensatedPressure  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }

            return (ret); 
        }

        /// <summary>
        /// Gyroscope sensor data.
        /// </summary>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	No sensors found (3)
		///	Pluggins not loaded (4)
		///	Pluggins not found in the config list (5)
		///	Calibration data reset needed (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
		///	2	            XSample             X-axis
		///	2				YSample             Y-axis
		///	2	            ZSample             Z-axis
		///_____________________________________________________
		///		</returns>		
		public GyroscopeValue GyroscopeValueRead()
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 three 16-bit samples from
            // byte 4.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x04;
	        enquire += 0x05;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            GyroscopeValue ret = new GyroscopeValue();
            ret.ValueReadStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only ValueReadStatus is set.
            if (SensorDataCount == 1)
            {
	            // 2	                          XSample For X-axis *
	            arrayOffset++; //
	            // arrayOffset goes from 1 to 4, so the two-byte samples sit at 4, 6 and 8 and a
	            // reply with count 1 needs 10 bytes. This differs from the four-byte reads in this
	            // class, whose first field starts at 6.
	            arrayOffset++; //
	            arrayOffset++; //
                ret.XSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);

                // 2	                          YSample For Y-avis
	            arrayOffset++; //
	            arrayOffset++; //
                ret.YSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);

                // 2	                          ZSample For Z-axis
	            arrayOffset++; //
	            arrayOffset++; //
                ret.ZSample = HelperFunctions.MsLsToWord(response.IsiData[arrayOffset + 0],  response.IsiData[arrayOffset + 1]);
	            arrayOffset++; //
            }

            return (ret); 
        }

        /// <summary>
        /// Accelerometer sensor data.
        /// </summary>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	No sensors found (3)
		///	Pluggins not loaded (4)
		///	Pluggins not found in the config list (5)
		///	Calibration data reset needed (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
		///	4				XAxis               X-axis
		///	4				YAxis               Y-axis
		///	4	            ZAxis               Z-axis
		///_____________________________________________________
		///		</returns>		
        public AccelerometerValue AccelerometerValueRead()
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 three signed 32-bit axes
            // from byte 6.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            // Same six-byte read request as the other sensors. Only this first byte differs.
            enquire += 0x03;
	        enquire += 0x05;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            AccelerometerValue ret = new AccelerometerValue();
            ret.ValueReadStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only ValueReadStatus is set.
            if (SensorDataCount == 1)
            {
	            // 4	                          XAxis                     X-axis
	            arrayOffset++; //
	            // Offset 1 to 6, skipping bytes 2..5.
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                // The three axes are signed 32-bit values read with fourBytesToInt32 at 6..9,
                // 10..13 and 14..17; a reply with count 1 needs 18 bytes.
                ret.XAxis  = HelperFunctions.fourBytesToInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                          YAxis                     Y-axis
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.YAxis  = HelperFunctions.fourBytesToInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                // 4	                          ZAxis                     Z-axis
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
                ret.ZAxis  = HelperFunctions.fourBytesToInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
	            arrayOffset++; //
	            arrayOffset++; //
	            arrayOffset++; //
            }
            return (ret); 
        }

        /// <summary>
        /// Proximity sensor sensor data.
        /// </summary>
        /// <returns>
        /// Returns structure containing:
        ///  It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	No sensors found (3)
		///	Pluggins not loaded (4)
		///	Pluggins not found in the config list (5)
		///	Calibration data reset needed (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
		///	4				RawValue          CSPS as Detection bit RAW value
		///	4				ALSValue          CALS as RAW value
		///	1	            SensorStatus      ProximitSensorStatus In proximity or Not in proximity
		///_____________________________________________________
		///		</returns>		
        public ProximityValue ProximityValueRead()
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 a status byte at 5 and an
            // unsigned 32-bit value at 6..9.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x02;
	        enquire += 0x05;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            ProximityValue ret = new ProximityValue();
            ret.ValueReadStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise SensorStatus and RawValue keep their
            // defaults.
            if (SensorDataCount == 1)
            {
                // arrayOffset goes from 1 to 5. SensorStatus is the single byte at 5 and RawValue
                // the four bytes at 6..9, so a reply with count 1 needs 10 bytes of IsiData. The
                // byte is cast to ProximitSensorStatus without validation; a C# enum cast accepts
                // any byte, so values outside the declared members pass through as unnamed enum
                // values.
                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
	            // 1	                          SensorStatus      ProximitSensorStatus In proximity or Not in proximity
                ret.SensorStatus  = (ProximitSensorStatus)response.IsiData[arrayOffset + 0];

	            // 4	                          RawValue          CSPS as Detection bit RAW value
	            arrayOffset++; //
                // A single increment moves from the status byte at 5 to the first RawValue byte at
                // 6.
                ret.RawValue  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);

                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
            }

            return (ret); 
        }

        /// <summary>
        /// Als sensor data.
        /// </summary>
        /// <returns>
        /// Returns structure containing:
        /// It returns enumaration of the following:
		///	Request passed (0)
		///	Request failed (1)
		///	Device busy (2)
		///	No sensors found (3)
		///	Pluggins not loaded (4)
		///	Pluggins not found in the config list (5)
		///	Calibration data reset needed (6)
		///     __________________________________________________________
		///	Sensor data array.
		///	First item is data array size. 0-Means that there are no sensor data.
		///_____Byte________Parameters________Description________________________
		///	4				SensorValue          CALS as Lux value
		///_____________________________________________________
		///		</returns>		
        public AlsValue AlsValueRead()
        {
            // Reply: status at byte 0, count at byte 1, and for count 1 one unsigned 32-bit value
            // at 6..9.
            if (!IsInitialized())
            {
                // Not initialized...
                this.trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (IsReleased())
            {
                // Released already...
                this.trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }
            this.trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);
            // Construct ISI message
            IsiMessage enquire = new IsiMessage(); 
            enquire.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
            enquire.MessageId = 0x20;       // RD_TC_TEST_REQ
            enquire += 0x01;
	        enquire += 0x05;
	        enquire += 0x00;
	        enquire += 0x00;
	        // PropVal             	            ; 2 Bytes
	        enquire += 0x00; // PropVal
	        enquire += 0x00;
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(enquire, true));
            // Send message to the modem
            IsiMessage response;
            try
            {
                response = this.iChiMessaging.SendAndReceive(enquire, myTimeSpan);
            }
            catch (Exception ex)
            {
                string msgEx = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), ex.Message);
                this.trace.TraceError(msgEx);
                throw new TimeoutException(msgEx);
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Check if common service messages
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                // Check if the service needs authentication
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                else
                {
                    this.trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
                }
            }
            
            // parse ISI message byte array
            int arrayOffset = 0;
            // Return values:
            // Response = UInt8;   Constant   1 Byte
            int Response  = response.IsiData[arrayOffset];
            arrayOffset++;
            // SensorDataCount = UInt8;      1 Byte
            int SensorDataCount  = response.IsiData[arrayOffset];

            this.trace.TraceVerbose("Response status: " + Response);
            Console.WriteLine("Response status: " + Response);

            AlsValue ret = new AlsValue();
            ret.ValueReadStatus = Response;

            // Only a count of exactly 1 is parsed; otherwise only ValueReadStatus is set.
            if (SensorDataCount == 1)
            {
                // Five increments take arrayOffset from 1 to 6. SensorValue is the four bytes at
                // 6..9, so a reply with count 1 needs 10 bytes.
                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
                arrayOffset++; //
	            // 4	                          SensorValue          CALS as Lux value
                ret.SensorValue  = HelperFunctions.fourBytesToUInt32(response.IsiData[arrayOffset + 0],
                    response.IsiData[arrayOffset + 1], 
                    response.IsiData[arrayOffset + 2],
                    response.IsiData[arrayOffset + 3]);
            }

            return (ret); 
        }
        #endregion
    }
}
