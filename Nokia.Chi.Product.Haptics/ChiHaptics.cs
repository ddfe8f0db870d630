/*
 * Drives a connected device's vibration motor by sending fixed-layout ISI request messages and
 * returning the status byte from the reply. ChiHaptics keeps one shared instance per connection id
 * in a static dictionary guarded by a monitor lock. Each CreateInstance call for that id adds one
 * to its reference count, and each Release call removes one. Callers must call Initialize, which
 * sets up the messaging channel, before VibraOn or VibraOff. The last Release closes tracing and
 * the messaging channel. Both vibra calls wait for the reply up to the shared ResponseTimeout and
 * turn any messaging failure into a TimeoutException.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;


namespace Nokia.Chi.Product.Haptics
{
    /// <summary>
    /// Contract for the haptics service: it is initialized and released through the inherited
    /// lifecycle members and turns vibration on or off.
    /// </summary>
    public interface IChiHaptics : IInitializable, IReleasable
    {
        /// <summary>
        /// Timeout in milliseconds; the implementation converts it to ticks and to the same
        /// TimeSpan that ResponseTimeout exposes.
        /// </summary>
        long ConfigureTimeout { get; set; }
                /// <summary>
                /// Timeout each vibra request waits for its reply; values at or below zero are
                /// rejected by the implementation.
                /// </summary>
                TimeSpan ResponseTimeout { get;  set; }
        /// <summary>
        /// Intensity must lie in -100..100; the returned int is the first data byte of the device
        /// reply.
        /// </summary>
        int VibraOn(int intensity, VibraControl vibraControl);
        int VibraOff(VibraControl vibraControl);
    }


   /// <summary>
   /// Its numeric value (0, 1 or 2 by declaration order) is sent as one byte in each vibra request.
   /// </summary>
   public enum VibraControl
    {
        NormalCtrl,
        LoaderCtrl,
        PWControlBit
    }


   public class ChiHaptics : IChiHaptics
    {
        
        // ChiHaptics is singleton. 
        // ChiHapticsInstancesFlagLock is used for protected singleton: 
        // if this flag is in closed status, Monitor.TryEnter will enter it and 
        // ChiHapticsInstancesFlagLock will be in open status again when leaving method 
        // ChiHapticsInstancesFlagLock.
        // Parameter 5000 defines the timeout value for closing ChiHapticsInstancesFlagLock.
        // E.g. When create ChiHaptics instance by constructor(), other thread/method may access this
        // singleton class function too. ChiHapticsInstancesFlagLock is closed until constructor()
        // finish its task.
        
        private static readonly Dictionary<string, ChiHaptics> ChiHapticsInstances; 
        /// <summary>
        /// Serializes every read and write of ChiHapticsInstances and every reference count change,
        /// both in CreateInstance and in ReleaseInstance.
        /// </summary>
        private static readonly object ChiHapticsInstancesFlagLock;
        /// <summary>
        /// Connection passed at construction; it is also used to build the messaging channel when
        /// none is injected.
        /// </summary>
        private readonly IChiConnection ChiConn;
        /// <summary>
        /// Messaging channel set once by InitializeMessaging and cleared only by the final release.
        /// </summary>
        private IChiIsiMessaging iChiMessaging;
        /// <summary>
        /// Set only by the final release; once true, Release returns at once and Initialize throws
        /// ObjectDisposedException.
        /// </summary>
        private bool released;
        private bool initialized;
        /// <summary>
        /// Dictionary key for this instance; ReleaseInstance uses it to find and decrement the
        /// shared entry.
        /// </summary>
        private string connectionId;
        private MarvinTraceSource trace;
        
        /// <summary>
        /// Reference to a communication interface.
        /// </summary>
        public IChiConnection ChiConnection
        {
            get
            {
                return ChiConn;
            }
        }

        
        /// <summary>
        /// Creates the lock and dictionary once per process, before any instance can be created.
        /// </summary>
        static ChiHaptics()
        {
            ChiHapticsInstancesFlagLock = new object();
            ChiHapticsInstances = new Dictionary<string, ChiHaptics>();
        }

        /// <summary>
        /// Timeout in ticks of 100 ns: 50,000,000 ticks is 5 seconds, matching the default
        /// myTimeSpan below.
        /// </summary>
        private long myTimeout = 50000000;
		
        /// <summary>
        /// Five-second default reply timeout passed to every SendAndReceive call.
        /// </summary>
        private TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);

        
        #region constractor and Singleton class management
       
        /// <summary>
        /// Protected so that callers outside derived types go through CreateInstance, which
        /// registers the instance and counts references.
        /// </summary>
        protected ChiHaptics(IChiConnection ChiConnection)
        {
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }
            // Cached so that release can find the dictionary entry without going back to the
            // connection.
            connectionId = ChiConnection.GetConnectionId();
            ChiConn = ChiConnection;
            MethodBase currentMethod = MethodBase.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);
            trace.TraceVerbose("{0} being initialized.", currentMethod.Name);
            trace.TraceVerbose("Version of {0}.dll is {1}.",
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // Logs ReferenceCount + 1 because CreateInstance increments the count only after this
            // constructor returns.
            trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
        }

       /// <summary>
       /// Number of CreateInstance calls not yet matched by ReleaseInstance; it is changed only
       /// while ChiHapticsInstancesFlagLock is held.
       /// </summary>
       private int ReferenceCount { get; set; }
        /// <summary>
        /// Factory method to create the ChiHaptics instance.
        /// </summary>
        /// <param name="ChiConnection">IChiConnection identifying the ISI connection context to be used.</param>
        /// <returns>ChiHaptics instance.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">
        ///     ChiHaptics is singleton class. Others may access it..
        /// </exception>
        public static IChiHaptics CreateInstance(IChiConnection ChiConnection)
        {
            // Checked before taking the lock, so a null argument never holds up other callers.
            if (ChiConnection == null)
            {
                throw new ArgumentNullException("ChiConnection");
            }

            // Waits up to 5000 ms for the lock and throws rather than blocking forever; the try
            // block starts only after the lock is held, so the finally never exits a lock it did
            // not enter.
            if (Monitor.TryEnter(ChiHapticsInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }

            try
            {
                // Builds a new instance only for an unseen connection id; a second call with the
                // same id returns the existing object.
                if (ChiHapticsInstances.ContainsKey(ChiConnection.GetConnectionId()) == false)
                {
                    ChiHapticsInstances[ChiConnection.GetConnectionId()] = new ChiHaptics(ChiConnection);
                }

                // Every call adds one, e.g. two calls with the same id leave a count of 2, so two
                // Release calls are needed before teardown.
                ChiHapticsInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;

                return ChiHapticsInstances[ChiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiHapticsInstancesFlagLock);
            }
        }
#endregion

                /// <summary>
        /// Initializes the used messaging.
        /// </summary>
        /// <param name="chiMessaging">
        ///  ChiMessaging instance. If null, ChiMessaging instance is created
        ///  inside. 
        /// </param>
        /// <exception cref="WrongConnectionTypeException">
        ///     Messaging instance could not be created.
        /// </exception>
        internal virtual void InitializeMessaging(IChiIsiMessaging
            chiMessaging)
        {
            // Keeps the first channel it gets; later calls do nothing.
            if (iChiMessaging == null)
            {
                // An injected channel is stored as it is and, unlike a channel created here, is
                // not initialized by this method.
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    // Creates and initializes a channel from the stored connection when none was
                    // supplied.
                    iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);
                    iChiMessaging.Initialize();
                    if (iChiMessaging == null)
                    {
                        System.Console.WriteLine("ChiHaptics exception!");
                        throw new WrongConnectionTypeException();
                    }
                }
            }
        }

        
        #region Initialize and Release

       /// <summary>
       /// Idempotent: repeated calls after the first return without creating another channel.
       /// </summary>
       public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // A second Initialize on a shared instance, for example from another CreateInstance
            // holder, returns here.
            if (initialized)
            {
                return;
            }

            // Passing null makes InitializeMessaging build its own channel from the connection.
            InitializeMessaging(null);

            initialized = true;

        }

        /// <summary>
        /// Virtual accessor used by Release and both vibra methods in place of the field.
        /// </summary>
        internal virtual bool IsReleased()
        {
            return released;
        }

        internal virtual bool IsInitialized()
        {
            return initialized;
        }
        /// <summary>
        /// Drops one reference and tears down shared state only when no references remain and
        /// releasing is true.
        /// </summary>
        protected virtual void Release(bool releasing)
        {
            if (IsReleased())
            {
                return;
            }

            // Decrements the shared count under the lock and removes the dictionary entry once it
            // reaches zero, so a later CreateInstance for this id builds a fresh instance.
            ReleaseInstance(connectionId);

            if (trace != null)
            {
                trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name,
                    ReferenceCount);
            }

            // Other holders still use this object, so tracing and messaging must stay open.
            if (ReferenceCount > 0)
            {
                return;
            }
            
            // With false, the reference is dropped but nothing is closed.
            if (releasing)
            {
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
       /// Reference count bookkeeping for release; an id missing from the dictionary is ignored.
       /// </summary>
       private static void ReleaseInstance(string connectionId)
        {
            // Same 5000 ms bounded lock wait as CreateInstance.
            if (Monitor.TryEnter(ChiHapticsInstancesFlagLock, 5000) == false)
            {
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }

            try
            {
                // The count is only changed for an id that is still registered.
                if (ChiHapticsInstances.ContainsKey(connectionId) == true)
                {
                    ChiHaptics instance = ChiHapticsInstances[connectionId];
                    instance.ReferenceCount -= 1;

                    // Uses <= so the entry is also removed if the count has somehow dropped below
                    // zero.
                    if (instance.ReferenceCount <= 0)
                    {
                        ChiHapticsInstances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(ChiHapticsInstancesFlagLock);
            }
        }



        /// <summary>
        /// Public release for one holder: it drops this caller's reference and closes resources
        /// only when it is the last one.
        /// </summary>
        public void Release()
        {
            if (IsReleased())
            {
                return;
            }

            // Release before Initialize is refused, but release after final teardown returns
            // quietly.
            if (IsInitialized() == false)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
            Release(true);
            // Tells the runtime not to run a finalizer for this object after an explicit release.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Thread timout management
        /// <summary>
        /// Configure timeout settings in ms. This method will be removed in future!
        /// </summary>
        public long ConfigureTimeout
        {
            get
            {
                trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Converts ticks to milliseconds: 50,000,000 / 10,000 gives 5000.
                return myTimeout/10000;
            }
            set
            {
                trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Zero is rejected too, not just negative values.
                if (value > 0)
                {
                    // Milliseconds to ticks: 2000 ms becomes 20,000,000 ticks, which gives a
                    // 2-second TimeSpan.
                    myTimeout = value*10000;
                    myTimeSpan = new TimeSpan(myTimeout);
                    trace.TraceVerbose("Device Control Timeout: " + myTimeSpan);
                    Console.WriteLine("Haptics timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Haptics: Configure timeout does not allow negative value : " + value);
                    throw new System.IO.InvalidDataException("Haptics: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }
        public TimeSpan ResponseTimeout { 
            get
            {
                trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name);
                Console.WriteLine("Haptics timeout read: " + myTimeSpan);
                return this.myTimeSpan; 
            }
            set
            {
                trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
                // Only strictly positive spans are accepted; TimeSpan.Zero throws.
                if (value > new TimeSpan(0, 0, 0))
                {
                    this.myTimeSpan = value;
                    Console.WriteLine("Haptics timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Haptics: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new System.IO.InvalidDataException("Haptics: ResponseTimeout does not allow negative ResponseTimeout.");
                }
            }
        }
 

            #endregion
        
        #region Vibra on/off methods and messaging channel
        /// <summary>
        /// Vibra on method
        /// </summary>
        /// <param name="intensity">
        /// Intensity can be between 100 and -100, negativ value turns on vibra with opposite force
        /// </param>
        /// <param name="vibractrl">
        /// Loader Vibra Control options
        /// </param>
        /// <returns>
        ///  Response status, 0 = no error
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///     ChiHaptics not initialized.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        ///     ChiHaptics released already.
        /// </exception>
        /// <exception cref="TimeoutException">
        ///     Timeout has happened.
        /// </exception>
        public int VibraOn(int intensity,VibraControl vibractrl) 
        {
            // The instance must be initialized before a request is built; the released check
            // follows.
            if (IsInitialized() == false)
            {
                trace.TraceError("{0} ...not Initialized.",
                    MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.",
                    MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

            // Range check keeps the value within what one signed byte can carry before the cast
            // below.
            if (intensity > 100 || intensity < -100)
            {
                trace.TraceError("Intensity out of +-100, it was: " + intensity);
                throw new System.IO.InvalidDataException("Intensity out of +- 100, it was: " + intensity);
            }
            // Extrabyte (+0) is for future. Vibra control (88) loader vibra control.
            IsiMessage requestMsg = new IsiMessage();
            // Both vibra requests share this resource and message id; they differ only in the
            // bytes appended after it.
            requestMsg.Resource = SosTestResource.ResourceId;
            requestMsg.MessageId = (byte)138;
            requestMsg += (byte)(0);
            // The cast keeps the low eight bits, so a negative intensity goes out as two's
            // complement, e.g. -100 becomes 156 and 100 stays 100.
            requestMsg += (byte)(intensity);
            trace.TraceVerbose("Intensity: " + intensity);
            requestMsg += (byte)(88);
            // Enum to int to byte: NormalCtrl is sent as 0, LoaderCtrl as 1, PWControlBit as 2.
            requestMsg += (byte)(int)(vibractrl);
            trace.TraceVerbose("Vibra control: " + vibractrl);
            // The last two bytes are always zero, giving a six-byte payload of 0, intensity, 88,
            // control, 0, 0.
            requestMsg += (byte)(0);
            requestMsg += (byte)(0);
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(requestMsg, true));
            IsiMessage responseMsg;
            string ex;
            try
            {
                // Blocks until a reply arrives or myTimeSpan runs out.
                responseMsg = iChiMessaging.SendAndReceive(requestMsg, myTimeSpan);
            }
            catch (Exception exception)
            {
                // Any messaging failure is reported as a TimeoutException, and only the original
                // message text is carried over.
                ex= String.Format("Timeout happened in method {0} and Exception from messaging was: {1} " ,System.Reflection.MethodBase.GetCurrentMethod().Name.Clone(), exception.Message );
                trace.TraceError(ex);
                throw new TimeoutException(ex);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(responseMsg,false));
            // Common things which does not offend the telephony shell flow!
            if (HelperFunctions.IsThisCommonMsg(responseMsg))
            {

                // A common reply means the request was not served: one that needs authentication
                // raises ChiDeviceAuthenticationException, and any other raises
                // ChiDeviceException.
                if (HelperFunctions.IsThisCommonAuthMsg(responseMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }
            int tOffset =0;
            // The status is the first data byte of the reply, which the documentation above treats
            // as 0 for success.
            int reply = responseMsg.IsiData[tOffset];
            trace.TraceVerbose("Response status: " + reply);
            Console.WriteLine("Response status: " + reply);
            return reply;
        }

        /// <summary>
        ///  Vibra off
        /// </summary>
        /// <param name="vibractrl">
        ///  Loader Vibra Control options
        /// </param>
    
        /// <returns>
        ///  Response status, 0 = no error
        /// </returns>
        /// <exception cref="InvalidOperationException">
        ///     ChiHaptics not initialized.
        /// </exception>
        /// <exception cref="ObjectDisposedException">
        ///     ChiHaptics released already.
        /// </exception>
        /// <exception cref="TimeoutException">
        ///     Timeout has happened.
        /// </exception>
        public int VibraOff(VibraControl vibractrl)
        {

            // Same guard order as VibraOn: the initialized check comes first, then the released
            // check.
            if (IsInitialized() == false)
            {
                trace.TraceError("{0} ...not Initialized.",
                    MethodBase.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }

            if (IsReleased())
            {
                trace.TraceError("{0} ...released already.",
                    MethodBase.GetCurrentMethod().Name);
                throw new ObjectDisposedException(this.ToString());
            }
            trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

           
            // Extrabyte (+0) is for future. Vibra control (89) loader vibra control.
            IsiMessage requestMsg = new IsiMessage();
            // Same resource and message id as VibraOn; the payload is 0, 0, 89, control, 0, 0.
            requestMsg.Resource = SosTestResource.ResourceId;
            requestMsg.MessageId = (byte)138;
            requestMsg += (byte)(0);
            requestMsg += (byte)(0);
            // 89 takes the place of VibraOn's 88 in the third byte, and the intensity byte is
            // fixed at 0.
            requestMsg += (byte)(89);
            requestMsg += (byte)(int)(vibractrl);
            trace.TraceVerbose("Vibra control: " + vibractrl);
            requestMsg += (byte)(0);
            requestMsg += (byte)(0);
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(requestMsg,true));
            IsiMessage responseMsg;
            string ex;
            try
            {
                // Uses the same shared timeout and failure wrapping as VibraOn.
                responseMsg = iChiMessaging.SendAndReceive(requestMsg, myTimeSpan);
            }
            catch (Exception exception)
            {
                ex= String.Format("Timeout happened in method {0} and Exception from messaging was: {1} " ,System.Reflection.MethodBase.GetCurrentMethod().Name.Clone(), exception.Message );
                trace.TraceError(ex);
                throw new TimeoutException(ex);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(responseMsg,false));
            // Common things which does not offend the telephony shell flow!
            if (HelperFunctions.IsThisCommonMsg(responseMsg))
            {

                if (HelperFunctions.IsThisCommonAuthMsg(responseMsg))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service: " + System.Reflection.MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
            }

            
            int tOffset = 0;
            // As in VibraOn, the first reply data byte is returned unchanged as the status.
            int reply = responseMsg.IsiData[tOffset];
            trace.TraceVerbose("Response status: " + reply);
            Console.WriteLine("Response status: " + reply);
            return reply;
        }

        #endregion
        }
    
}
