/*
 * Drives camera tests on a connected device by building request messages for a test resource,
 * sending them over an IChiIsiMessaging channel and decoding the byte replies. CreateInstance
 * hands out one shared ChiCamera per connection id from a static dictionary and counts its
 * holders. Callers call Initialize, which creates the messaging channel, before any service
 * method, and Release, which tears the channel down only when the last holder lets go. SnapPicture
 * sends a capture request and then uses FetchPicture to pull the picture in chunks and write .raw
 * and .data files. RunTest starts a test whose results ReadTestResult decodes into a CameraResult.
 * Every service method waits for replies with the timeout held in myTimeSpan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI.SosTest;
using Nokia.RD.MessageAPI.SosTest.Tables;
using Nokia.Chi.Product.Camera;
using Nokia.Connectivity.Messaging.Messages;

namespace Nokia.Chi.Product.Camera
{
    /// <summary>
    /// ChiCameraInterface implementation.
    /// </summary>
    // @cond
    public class ChiCamera: IChiCamera, IInitializable, IReleasable
	// @endcond
    {
        /// Dictionary, where key is ConnectionId and value is instance of ChiCamera i.e. this object.
        private static readonly Dictionary<string, ChiCamera> ChiCameraInstances = new Dictionary<string, ChiCamera>();

        /// <summary>
        /// Guards ChiCameraInstances and each instance's ReferenceCount. CreateInstance and
        /// ReleaseInstance take it with Monitor.TryEnter and a 5000 ms limit, so a caller held up
        /// longer gets SimultaneousResourceHandlingException instead of waiting indefinitely.
        /// </summary>
        private static readonly object ChiCameraInstancesFlagLock = new object();

        /// <summary>
        /// The connection this instance was built for. Its id is the key under which the instance
        /// sits in ChiCameraInstances, and it is handed to ChiIsiMessaging.CreateInstance when no
        /// messaging object is injected.
        /// </summary>
        private readonly IChiConnection ChiConn;

        // Is ChiCamera instance released
        private bool released = false;

        // Is ChiCamera instance initialized
        private bool initialized = false;

        // Connection ID
        private string connectionId = null;

        /// Tracing utility.
        private MarvinTraceSource trace = null;

        /// Picture format sub block of the last fetched picture.
        private byte[] pictureFormatData;

        /// Constructor.
		// @cond
        protected ChiCamera(IChiConnection chiConnection)
			// @endcond
        {
            // The constructor is protected, so instances come from CreateInstance or a subclass.
            // The null check must come first because the next statement calls GetConnectionId on
            // the argument.
            if (null == chiConnection)
            {
                throw new ArgumentNullException("chiConnection");
            }
            // The id is cached so that Release can still find the dictionary entry under the same
            // key; teardown later replaces it with an empty string.
            this.connectionId = chiConnection.GetConnectionId();
            this.ChiConn = chiConnection;

            // Start trace.
            MethodBase theMethod = MethodBase.GetCurrentMethod();
            // Each instance gets its own trace source, but all of them use the declaring type's
            // namespace as the source name, so their output appears under one name.
            this.trace = new MarvinTraceSource(theMethod.DeclaringType.Namespace);

            this.trace.TraceVerbose("{0} being initialized.", theMethod.Name);
            // The assembly name and version are logged once per newly built instance, not once per
            // CreateInstance call.
            this.trace.TraceVerbose("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // ReferenceCount is still 0 while the constructor runs, because CreateInstance
            // increments it only after construction; adding 1 logs the count the new instance is
            // about to have.
            this.trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, this.ReferenceCount + 1);
        }

        /// Reference count
        private int ReferenceCount { get; set; }

        /// Create an instance of a ChiCamera object.
        public static IChiCamera CreateInstance(IChiConnection chiConnection)
        {
            // Validate the input parameters.
            if (null == chiConnection)
            {
                // Rejected before the lock is taken, so a null argument never holds the lock or
                // delays other callers.
                throw new ArgumentNullException("chiConnection");
            }

            // first check if current connection id is not used
            if (!Monitor.TryEnter(ChiCameraInstancesFlagLock, 5000))
            {
                // The same exception comes whether the lock is held by another CreateInstance call
                // or by ReleaseInstance, since both use this one lock object.
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            // The finally block releases the monitor on every path, including when the ChiCamera
            // constructor throws.
            try
            {
                // if connection id not found, new object
                if (!ChiCameraInstances.ContainsKey(chiConnection.GetConnectionId()))
                {
                    // Only the first request for a connection id builds an instance; later
                    // requests with that id reuse it. Holders on one connection therefore share
                    // the messaging channel, the timeout settings and the initialized and released
                    // flags. Example: two CreateInstance calls on the same connection return the
                    // same object with ReferenceCount 2.
                    ChiCameraInstances[chiConnection.GetConnectionId()] = new ChiCamera(chiConnection);
                }

                // increase reference count because this instance is in use
                ChiCameraInstances[chiConnection.GetConnectionId()].ReferenceCount += 1;

                // Return the instance anyway.
                return ChiCameraInstances[chiConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(ChiCameraInstancesFlagLock);
            }
        }


        /// IChiConnection
        public IChiConnection ChiConnection
        {
            // Returns the connection supplied at construction, which is the same object for every
            // caller sharing this instance.
            get
            {
                return this.ChiConn;
            }
        }

        /// ChiMessaging object.
        private IChiIsiMessaging iChiMessaging;

        /// Internal factory method.
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            // Initialize the messaging instance.
            if (null == iChiMessaging)
            {
                // Nothing happens once iChiMessaging is set, so later calls keep the existing
                // channel even if a different object is passed. An injected object is stored as
                // given; Initialize is called here only on a channel that this method creates
                // itself.
                if (chiMessaging != null)
                {
                    iChiMessaging = chiMessaging;
                }
                else
                {
                    // Without an injected object a channel is created on this instance's
                    // connection and initialized at once. Initialize passes null, so this is the
                    // path ordinary callers take.
                    iChiMessaging = ChiIsiMessaging.CreateInstance(this.ChiConn);
                    iChiMessaging.Initialize();

                    if (null == iChiMessaging)
                    {
                        Console.WriteLine("CHiCamera exception!");
                        throw new WrongConnectionTypeException();
                    }
                }
            }
        }

        /// <summary>
        /// <para>Initializes the ChiCamera object.</para>
        /// </summary>
        /// <exception cref="System.ObjectDisposedException">
        /// Thrown if <see cref="Release"/> method has been already called.
        /// </exception> 
        public void Initialize()
        {
            // released is never reset, so after the final Release this object cannot be
            // initialized again; CreateInstance must be called to get a fresh instance.
            if (this.released)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Repeated calls do nothing, which matters because several CreateInstance callers may
            // share this object and each may call Initialize.
            if (!this.initialized)
            {
                // Messaging is set up before the flag is raised, so if this throws, initialized
                // stays false and the service methods keep refusing with
                // InvalidOperationException.
                this.InitializeMessaging(null);
                this.initialized = true;
            }
        }

        /// Indicates whether this object has been released.
        internal virtual bool IsReleased()
        {
            // Release and the service methods read the flags through these virtual accessors
            // rather than the fields, so an override changes what they see.
            return this.released;
        }

        /// Indicates whether this object has been initialized.
        internal virtual bool IsInitialized()
        {
            return this.initialized;
        }

        /// Releasing the resources of this object.
        protected virtual void Release(bool releasing)
        {
            // Once the final release has set released, further calls return here, so the shared
            // count is not decremented past that point.
            if (this.IsReleased())
            {
                return;
            }


            // reference count
            ReleaseInstance(connectionId);

            // this might be disposed in destructor
            if (trace != null)
            {
                // The count logged here already includes ReleaseInstance's decrement, for example
                // 1 when a second holder remains.
                trace.TraceVerbose("{0} called, instance count:{1}", MethodInfo.GetCurrentMethod().Name, ReferenceCount);
            }

            // another instance is using Camera
            if (ReferenceCount > 0)
            {
                // Another holder still has the instance, so the channel and trace stay open.
                // Example: with two holders the first Release takes the count from 2 to 1 and
                // stops here; only the second goes on to tear down.
                return;
            }

            // With releasing false nothing but the count is changed; the public Release passes
            // true.
            if (releasing)
            {
                // Close the trace object.
                this.trace.Close();
                // The trace is closed and dropped only by the last holder, after the count check
                // has shown nobody else uses it.
                this.trace = null;
                // From here on, Initialize throws ObjectDisposedException and both Release
                // overloads return at once.
                this.released = true;
                this.initialized = false;
                // The id is cleared only after ReleaseInstance has already removed the dictionary
                // entry under the original key.
                this.connectionId = string.Empty;

                // Release all the objects...
                this.iChiMessaging.Release();
                // The channel is released last and dropped. Because the dictionary entry is gone,
                // a later CreateInstance for this connection id builds a new ChiCamera with its
                // own channel.
                this.iChiMessaging = null;
            }

        }

        /// <summary>
        /// Decrements the shared count for a connection id under the same lock as CreateInstance
        /// and removes the dictionary entry once the count reaches zero or below. An id not in the
        /// dictionary is ignored, with no change and no error.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            // first check if current connection id is not used
            if (!Monitor.TryEnter(ChiCameraInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // if instance exists and is referenced based on connectionId
                if (ChiCameraInstances.ContainsKey(connectionId))
                {
                    // The count lives on the instance itself, so the Release that called this
                    // method sees the decrement as soon as this method returns.
                    ChiCamera chiCamera = ChiCameraInstances[connectionId];

                    // decrease reference count because this instance has been released
                    chiCamera.ReferenceCount -= 1;

                    // remove instance if it's not in use
                    if (chiCamera.ReferenceCount <= 0)
                    {
                        // After removal CreateInstance builds a new object for this id, while any
                        // reference still held to this one keeps pointing at the old instance.
                        ChiCameraInstances.Remove(connectionId);
                    }

                }
            }
            finally
            {
                Monitor.Exit(ChiCameraInstancesFlagLock);
            }


        }

        /// <summary>
        /// Releases the resources of ChiCamera object.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Not initialized.</exception>
        ///<exception cref="System.ObjectDisposedException">Released</exception> 
		// @cond
        public void Release()
			// @endcond
        {
            // A Release after teardown returns quietly without touching the count.
            if (this.IsReleased())
            {
                return;
            }

            // Release is only accepted after Initialize; an uninitialized holder gets
            // InvalidOperationException and its reference stays counted.
            if (!this.IsInitialized())
            {
                throw new InvalidOperationException("Not initialized.");
            }

            // Traced before Release(true), because the last holder's teardown closes and nulls the
            // trace.
            this.trace.TraceVerbose("{0} called.", MethodInfo.GetCurrentMethod().Name);

            this.Release(true);
            // GC.SuppressFinalize runs whether or not this call dropped the last reference.
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Internal function to handle requests
        /// </summary>
        /// <param name="msg">message to send</param>
        /// <param name="time"> Timeout</param>
        /// <param name="name"> Name of the service method being called</param>
        /// <returns>response message</returns>
        private IsiMessage Sendrequest(IsiMessage msg, TimeSpan time, string name = "")
        {
            // Sends one request and waits up to the given time for its reply; exceptions from the
            // channel propagate unchanged. FetchPicture, which calls it, wraps them in
            // ChiDeviceException.
            IsiMessage response = this.iChiMessaging.SendAndReceive(msg, time);
                    // A common reply in place of the service reply means the device refused the
                    // request. Authentication-required replies map to
                    // ChiDeviceAuthenticationException and every other common reply maps to
                    // ChiDeviceException.
                    if (HelperFunctions.IsThisCommonMsg(response))
                    {
                        if (HelperFunctions.IsThisCommonAuthMsg(response))
                        {
                            this.trace.TraceError("Authentication required for service {0}", name);
                            throw new ChiDeviceAuthenticationException("Authentication required");
                        }
                        this.trace.TraceError("Service {0} not supported by the device", name);
                        throw new ChiDeviceException("Service not supported by the device");
                    }
            // Any other reply is returned without looking at its status byte; FetchPicture reads
            // the status itself.
            return response;
        }

        /// <summary>
        /// Walks the sub blocks of a reply and yields the byte offset of each, starting at start
        /// and yielding at most nr offsets. As an iterator it reads the message lazily, one step
        /// for each item the caller's foreach asks for.
        /// </summary>
        static private IEnumerable<int> GetNextSb(IsiMessage msg, int nr, int start)
        {
            int nextSbStart = start;
            int nextSbSize = 0;

            // A count of 0 or less yields nothing.
            if (nr > 0)
            {
                // The first offset is yielded without reading any bytes, so a count of 1 never
                // touches the message here.
                yield return nextSbStart;
            }

            for (int i = 1; i < nr; ++i)
            {
                // File data sub blocks carry a two-byte size at offsets 2 and 3, with the high
                // byte first as the shift shows; every other sub block has a one-byte size at
                // offset 1. Example: from start 2, a sub block with size byte 8 puts the next at
                // 10. If that one is file data with size bytes 0x01 0x10, its size is 272 and the
                // next starts at 282.
                if (msg.IsiData[nextSbStart] == (byte)SubblockIds.TS_SB_FILE_DATA)
                {
                    nextSbSize = (msg.IsiData[nextSbStart + 2] << 8) | msg.IsiData[nextSbStart + 3];
                }
                else
                {
                    nextSbSize = msg.IsiData[nextSbStart + 1];
                }
                // A zero size would yield the same offset again, so the walk stops early and the
                // caller sees fewer than nr sub blocks.
                if (nextSbSize == 0)
                    yield break;

                // The size is added to the sub block's own start, so it spans the sub block's
                // header as well as its payload.
                nextSbStart = nextSbStart + nextSbSize;
                yield return nextSbStart;
            }
        }


        /// <summary>
        /// These time is for responses...
        /// </summary>
        long myTimeout = 5000 * TimeSpan.TicksPerMillisecond;
        /// <summary>
        /// These time is for responses
        /// </summary>
        TimeSpan myTimeSpan = new TimeSpan(0, 0, 5);
        /// <summary>
        /// Configure responsetimeout for test operations
        /// </summary>
        public Int64 ConfigureTimeout
        {
            get
            {
                // Each get and set logs a warning that points to ResponseTimeout. The value
                // handled here is in milliseconds, while myTimeout keeps it in ticks.
                this.trace.TraceVerbose("{0} get called.", MethodInfo.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Dividing ticks by TicksPerMillisecond (10,000) converts back, so the default
                // 50,000,000 ticks reads as 5000.
                return myTimeout/ TimeSpan.TicksPerMillisecond;
            }
            set
            {
                this.trace.TraceVerbose("{0} set called.", MethodInfo.GetCurrentMethod().Name);
                trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
                // Only positive millisecond values are accepted; zero and negative values throw
                // InvalidDataException. Example: 2000 becomes 20,000,000 ticks, and myTimeSpan
                // becomes 2 seconds, which is the value every request actually waits with.
                if ((0 < value))
                {
                    trace.TraceVerbose("Camera ConfigureTimeout: " + value);
                    myTimeout = value * TimeSpan.TicksPerMillisecond;
                    // myTimeSpan is rebuilt from the ticks, so both fields agree after this
                    // setter.
                    myTimeSpan = new TimeSpan(myTimeout);
                    Console.WriteLine("Camera timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Camera ConfigureTimeout was negative => Not allowed: " + value);
                    throw new InvalidDataException("Camera: Configure timeout does not allow negative ConfigureTimeout.");
                }
            }
        }

        /// <summary>
        /// Configure responsetimeout for test operations
        /// </summary>
        public TimeSpan ResponseTimeout
        {
            get
            {
                this.trace.TraceVerbose("{0} get called.", MethodInfo.GetCurrentMethod().Name);
                // ResponseTimeout reads and writes myTimeSpan directly. Its setter leaves
                // myTimeout alone, so ConfigureTimeout then still reports the last millisecond
                // value set through it, or the 5000 default.
                return myTimeSpan;
            }
            set
            {
                this.trace.TraceVerbose("{0} set called.", MethodInfo.GetCurrentMethod().Name);
                // Only a strictly positive span is stored; TimeSpan.Zero and negative spans throw
                // InvalidDataException.
                if (value > new TimeSpan(0, 0, 0))
                {
                    // The timeout belongs to the instance, and every CreateInstance caller on the
                    // same connection shares that instance, so changing it here changes it for all
                    // of them.
                    myTimeSpan = value;
 
                    Console.WriteLine("Camera timeout: " + myTimeSpan);
                }
                else
                {
                    trace.TraceError("Camera: ResponseTimeout does not allow negative ResponseTimeout: " + value);
                    throw new InvalidDataException("Camera: ResponseTimeout does not allow negative ResponseTimeout.");

                }
            }
        }


        /// <summary>
        /// Snaps picture with camera in use and flash optionally
        /// </summary>
        /// <param name="cameraId"> Camera ID 1 == primary use camera, 2 == secondary use camera</param>
        /// <param name="flash">true == take flash picture</param>
        /// <param name="filePath">path</param>
        /// <param name="fileName">base filename</param>
        /// <returns>file size</returns>
        /// <exception cref ="ChiDeviceException">Thrown if the QT device does not support this method.</exception>
        /// <exception cref ="ObjectDisposedException">Thrown if the ChiCamera object is already released.</exception>
        /// <exception cref ="InvalidOperationException">Thrown if the Chicamera object is not initialized.</exception>
        public Int64 SnapPicture(int cameraId, bool flash, string filePath, string fileName)
        {
            // Sends a capture request and checks only that the device accepted the service. It
            // then downloads the picture through FetchPicture and returns the size of the .raw
            // file written.
            trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            // No message is built unless Initialize has run, since iChiMessaging is only set
            // during initialization.
            if (false == this.IsInitialized())
            {
                trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (this.IsReleased())
            {
                trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }



            // Create message
            IsiMessage msg = new IsiMessage();
            // After the resource and message id, the payload is the request id, the sub block
            // count, then each sub block as id, length 4, value and spare byte. Example with flash
            // on camera 1: request id, 2, camera sub block id, 4, 1, 0, flash sub block id, 4, 1,
            // 0.
            msg.Resource = SosTestResource.ResourceId;
            msg.MessageId = (byte)ChiSosTestMailboxMessageIds.ChiMsgIdSosTestRequest;
            msg += (byte)ChiSosTestMailboxMessageIds.ChiSosTestReqIdPictureShot;
            // The count byte has to match the sub blocks appended below: 2 when the flash sub
            // block follows, 1 otherwise.
            if (flash)
            {
                trace.TraceVerbose("Flash sub added to SB amount: " + flash);
                msg += (byte)2;
            }
            else
            {
                trace.TraceVerbose("No flash SB: " + flash);
                msg += (byte)1;
            }
            // Add sub block for TS_SB_CAMERA
            trace.TraceVerbose("TS_SB_CAMERA added to request.");
            msg += (byte)(SubblockIds.TS_SB_CAMERA);
            msg += (byte)4; // length
            // cameraId is narrowed to one byte, so in the default unchecked context only its low 8
            // bits are sent; for example 257 goes out as 1.
            msg += (byte)cameraId;
            msg += (byte)0; // spare
            // Add sub block for TS_SB_CAMERAFLASH
            if (flash)
            {
                trace.TraceVerbose("TS_SB_CAMERAFLASH added to request.");
                msg += (byte)(SubblockIds.TS_SB_CAMERAFLASH);
                msg += (byte)4; // length
                msg += (byte)1; // type flash, 2 for assist-lamp
                msg += (byte)0; // spare
            }

            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(msg, true));
            IsiMessage response;
            try
            {
                // Any exception from the channel, not only a timeout, is rethrown as
                // TimeoutException carrying the original message.
                response = this.iChiMessaging.SendAndReceive(msg, myTimeSpan);
            }
            catch (Exception ex)
            {
                string str = string.Format(
                 "Timeout happened in method {0} and Exception from messaging was: {1} ",
                 MethodInfo.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(str);

                throw new TimeoutException(str);
            }
            trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));
            

            // Only a common reply counts as failure here. The capture reply's status byte is not
            // read; FetchPicture checks the status of its own fetch request.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    trace.TraceError("This Service: {0} requires authentication before usage!",
                        MethodInfo.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" +
                    MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                trace.TraceError("This Service: {0} is not supported by the device!",
                    MethodInfo.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service:" +
                MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }

            trace.TraceVerbose("Calling FetchPicture, to created the response. ");

            // FetchPicture is called with the same filePath and fileName, and its return value,
            // the .raw file length or 0, is passed straight back.
            return this.FetchPicture(filePath, fileName);

        }


        /// <summary>
        /// Fetch picture from phone
        /// </summary>
        /// <param name="filePath">Path</param>
        /// <param name="fileName">base filename, ".raw" is added</param>
        /// <returns>file size</returns>
        /// <exception cref ="ChiDeviceException"></exception>
        /// <exception cref ="WrongConnectionTypeException"></exception>
        /// <exception cref ="ChiDeviceException">Thrown if the QT device does not support this method.</exception>
        /// <exception cref ="ObjectDisposedException">Thrown if the ChiCamera object is already released.</exception>
        /// <exception cref ="InvalidOperationException">Thrown if the Chicamera object is not initialized.</exception>
        public Int64 FetchPicture(string filePath, string fileName)
        {
            // Downloads the last captured picture. One request returns the first chunk together
            // with format and frame sub blocks. Further chunks arrive as messages read with Wait
            // until the file state stops being transmitting. The chunks are then written to
            // fileName.raw, and the metadata to fileName.data, in filePath.
            string methodName = MethodInfo.GetCurrentMethod().Name;
            // Stays 0 when the device reports anything but success, in which case no file is
            // written.
            Int64 retVal = 0;
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (false == this.IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }


            // The directory must already exist. It is not created here, and a missing one gives
            // ChiDeviceException before anything is sent.
            if (Directory.Exists(filePath))
            {
                // stage names the current phase and goes into the message the catch block builds,
                // so a failure reads as initial communication, picture fetch or saving image.
                string stage = "initial communication";
                int i = 0;

                IsiMessage msg = new IsiMessage();
                msg.Resource = SosTestResource.ResourceId;
                msg.MessageId = (byte)ChiSosTestMailboxMessageIds.ChiMsgIdSosTestRequest;
                msg += (byte)ChiSosTestMailboxMessageIds.ChiSosTestReqIdPictureFetch;
                // The fetch request carries no sub blocks: just the request id and a count of 0.
                msg += (byte)0;

                this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(msg, true));

                IsiMessage response;

                byte[] arr;

                // collect all the data first
                List<byte[]> allData = new List<byte[]>();
                // Chunks are kept in order in allData and written only after the whole picture has
                // arrived, so a failure during transfer creates no .raw file in this call.
                int dataLen = 0;
                int nextSbSize;
                try
                {
                    response = Sendrequest(msg, myTimeSpan, methodName);
                    // While the camera reports an action already active, the request is repeated
                    // once a second. i++ < 15 allows at most 15 repeats, so up to 16 requests and
                    // about 15 seconds of sleep, plus each reply's wait, before that status is
                    // given up on.
                    while ((i++ < 15) && (response.IsiData[0] == (byte)Status.CAMERA_ACTION_ALREADY_ACTIVE))
                    {
                        Thread.Sleep(1000);
                        response = Sendrequest(msg, myTimeSpan, methodName);
                    }


                    // Any status other than success after the retries, including a camera still
                    // busy, ends the call with 0 and no files. This return sits inside the try, so
                    // it is not turned into an exception.
                    if (response.IsiData[0] != (byte)Status.CAMERA_TEST_RESULT_SUCCESS)
                    {
                        this.trace.TraceError("Could not get picture from phone");
                        retVal = 0;
                        return retVal;
                    }

                    // Format data from an earlier fetch is cleared so a reply without a format sub
                    // block writes no stale metadata, and arr starts empty so a missing frames sub
                    // block adds nothing to the .data file.
                    this.pictureFormatData = null;
                    arr = new byte[0];

                    // The state starts as transmitting, but a reply without a file data sub block
                    // leaves imagePointer at -1 and is rejected below before any wait.
                    TsSbFileDataState fileState = TsSbFileDataState.TS_SB_FILE_DATA_STATE_TRANSMITTING;
                    // How much data was in the buffer, used to test we didn't miss any data
                    Int32 currentDataPointer = -1;
                    // -1 means no file data has been seen yet; the first chunk must carry image
                    // offset 0.
                    Int32 imagePointer = -1;
                    // Byte 1 of the reply holds the sub block count, and the first sub block
                    // starts at byte 2, right after the status and count bytes.
                    Int32 nr = response.IsiData[1];

                    foreach (int startOfSubBlock in GetNextSb(response, nr, 2))
                    {
                        SubblockIds sbId = (SubblockIds)response.IsiData[startOfSubBlock];
                        switch (sbId)
                        {
                            case SubblockIds.TS_SB_FILE_DATA:
                                this.trace.TraceVerbose("TS_SB_FILE_DATA sb found in 1st reply");
                                // File data sub block layout from its start: id at 0, the two-byte
                                // size at 2 and 3 that GetNextSb uses, state at 4, data length at
                                // 6 and 7, image offset at 8 to 11, then the data from 12.
                                // currentDataPointer becomes the number of bytes held so far,
                                // which is also the offset the next chunk must start at.
                                fileState = (TsSbFileDataState)response.IsiData[startOfSubBlock + 4];
                                dataLen = HelperFunctions.MsLsToWord(response.IsiData[startOfSubBlock + 6], response.IsiData[startOfSubBlock + 7]);
                                imagePointer = HelperFunctions.fourBytesToInt32(response.IsiData[startOfSubBlock + 8], response.IsiData[startOfSubBlock + 9], response.IsiData[startOfSubBlock + 10], response.IsiData[startOfSubBlock + 11]);
                                currentDataPointer = dataLen;
                                byte[] fileData = new byte[dataLen];
                                // The chunk's size comes from the data length field, not from the
                                // sub block size; exactly dataLen bytes are copied from offset 12.
                                System.Buffer.BlockCopy(response.IsiData, startOfSubBlock + 12, fileData, 0, dataLen);
                                allData.Add(fileData);
                                break;
                            case SubblockIds.TS_SB_CAMERA_TEST_PICTURE_FRAMES:
                                this.trace.TraceVerbose("TS_SB_CAMERA_TEST_PICTURE_FRAMES sb found in 1st reply");
                                // Frame and format sub blocks are copied whole, header bytes
                                // included, using their one-byte length at offset 1; these copies
                                // become the .data file.
                                nextSbSize = response.IsiData[startOfSubBlock + 1];
                                arr = new byte[nextSbSize];
                                Array.Copy(response.IsiData, startOfSubBlock, arr, 0, nextSbSize);
                                break;
                            case SubblockIds.TS_SB_CAMERA_TEST_PICTURE_FORMAT:
                                this.trace.TraceVerbose("TS_SB_CAMERA_TEST_PICTURE_FORMAT sb found in 1st reply");
                                nextSbSize = response.IsiData[startOfSubBlock + 1];
                                this.pictureFormatData = new byte[nextSbSize];
                                Array.Copy(response.IsiData, startOfSubBlock, this.pictureFormatData, 0, nextSbSize);
                                break;
                            default:
                                // Unknown sub blocks are only logged; GetNextSb still steps over
                                // them by their length byte.
                                this.trace.TraceError("Unknown subblock {0} received", sbId);
                                break;
                        }
                    }
                    // The first chunk must start at image offset 0; a reply with no file data sub
                    // block leaves -1 here and is rejected as well.
                    if (imagePointer != 0)
                    {
                        this.trace.TraceError("image subblock not received");
                        throw new Exception("image subblock not received");
                    }

                    stage = "picture fetch";

                    // The timing is only printed to the console and does not affect the result.
                    DateTime fetchStartTime = DateTime.Now;
                    //Loop until messages are found
                    while (fileState == TsSbFileDataState.TS_SB_FILE_DATA_STATE_TRANSMITTING)
                    {
                        // Later chunks are not requested. Each one is awaited on the channel with
                        // the same response timeout, and a failed wait ends in the catch as a
                        // picture fetch error.
                        response = this.iChiMessaging.Wait(myTimeSpan);

                        // Each later message must report success in byte 0 and carry the read file
                        // data status sub block at byte 2. Its fields sit at the first reply's
                        // file data offsets shifted by 2: state at 6, length at 8 and 9, offset at
                        // 10 to 13, data from 14.
                        if (((int)response.IsiData[0] != (int)Status.CAMERA_TEST_RESULT_SUCCESS) ||
                            ((int)response.IsiData[2] != (int)TsReadFileResourceMessageSubBlockIds.TS_SB_READ_FILE_DATA_STATUS))
                        {
                            this.trace.TraceError("Error during picture fetch: {0} ({1})", (int)response.IsiData[0], (int)response.IsiData[2]);
                            throw new Exception("status: " +response.IsiData[0]);
                        }

                        // The new state is read before the chunk is stored, but the chunk is still
                        // kept; a state other than transmitting only stops the loop after this
                        // last chunk is appended.
                        fileState = (TsSbFileDataState)response.IsiData[6];
                        dataLen = HelperFunctions.MsLsToWord(response.IsiData[8], response.IsiData[9]);
                        imagePointer = HelperFunctions.fourBytesToInt32(response.IsiData[10], response.IsiData[11], response.IsiData[12], response.IsiData[13]);
                        // Chunks must arrive back to back. Example: a first chunk of 1000 bytes
                        // sets the pointer to 1000. The next message must say offset 1000, and
                        // with 1000 more bytes the pointer moves to 2000. A gap or a repeated
                        // chunk throws.
                        if (imagePointer != currentDataPointer)
                        {
                            this.trace.TraceError("Part of the picture missing, rcvd:" + currentDataPointer + " next:" + imagePointer);
                            throw new Exception("Part of the picture missing, rcvd: " + currentDataPointer + " next:" + imagePointer);
                        }
                        currentDataPointer += dataLen;

                        byte[] arr2 = new byte[dataLen];
                        Buffer.BlockCopy(response.IsiData, 14, arr2, 0, dataLen);
                        allData.Add(arr2);
                    }


                    DateTime fetchEndTime = DateTime.Now;
                    Console.WriteLine("ChiPictureFetchTimeSpend: " + (fetchEndTime - fetchStartTime));
                    stage = "saving image";
                    // save images
                    string imageFileName = Path.Combine(filePath, fileName + ".raw");
                    this.trace.TraceVerbose("Writing image file to " + imageFileName);
                    // File.Create replaces an existing file of the same name. Chunks are written
                    // in arrival order, which the offset check has made contiguous.
                    using (FileStream writer = File.Create(imageFileName))
                    {
                        foreach (byte[] currentData in allData)
                        {
                            writer.Write(currentData, 0, currentData.Length);
                        }
                    }

                    // save meta data
                    if (this.pictureFormatData != null)
                    {
                        // The .data file holds the format sub block followed by the frames sub
                        // block, each with its header bytes. Without a frames sub block it holds
                        // just the format bytes, and without a format sub block it is not written
                        // at all.
                        byte[] metaData = new byte[this.pictureFormatData.Length + arr.Length];
                        this.pictureFormatData.CopyTo(metaData, 0);
                        arr.CopyTo(metaData, this.pictureFormatData.Length);
                        string camMetaFileName = Path.Combine(filePath, fileName + ".data");
                        File.WriteAllBytes(camMetaFileName, metaData);
                    }
                   
                     
                    // The result is the size of the .raw file on disk, read back after writing,
                    // which equals the sum of all chunk lengths.
                    FileInfo ff = new FileInfo(imageFileName);
                    retVal = ff.Length;
                    this.trace.TraceVerbose("Images written, length: ", ff);
                }
                catch (Exception ex)
                {
                    // Every failure inside the try is rethrown as ChiDeviceException, whose text
                    // names the method and the stage. This includes authentication and
                    // not-supported errors from Sendrequest, wait failures and file errors. The
                    // original exception is not attached.
                    string str = string.Format("{0}, Error during {1}, {2}",methodName, stage,
                     ex.Message);
                    this.trace.TraceError(str);


                    throw new ChiDeviceException(str);
                }
            }
            else
            {
                this.trace.TraceError("Wrong file path given as parameter " + filePath);
                throw new ChiDeviceException("Wrong file path given as parameter " + filePath);
            }
            // Reached only after the files have been written; the non-success status path has
            // already returned 0 from inside the try.
            return retVal;
        }

      /// <summary>
        /// Run camera test case
        /// </summary>
        /// <param name="cameraId">Id of the camera instance.</param>
        /// <param name="cameraConfig">camera test case</param>
        /// <returns>status code</returns>
        /// <exception cref ="ChiDeviceException">Thrown if the QT device does not support this method.</exception>
        /// <exception cref ="ObjectDisposedException">Thrown if the ChiCamera object is already released.</exception>
        /// <exception cref ="InvalidOperationException">Thrown if the Chicamera object is not initialized.</exception>
        public Int32 RunTest(Int32 cameraId, Int32 cameraConfig)
        {
            // Sends a camera run request with a camera sub block and, when cameraConfig is
            // non-zero, a test configuration sub block, then returns the reply's status byte. It
            // does not read any test results; ReadTestResult fetches those with a separate
            // request.
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (false == this.IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }


            // Create message
            IsiMessage msg = new IsiMessage();
            msg.Resource = SosTestResource.ResourceId;
            msg.MessageId = (byte)ChiSosTestMailboxMessageIds.ChiMsgIdSosTestRequest;
            msg += (byte)ChiSosTestMailboxMessageIds.ChiSosTestReqIdCameraRun;

            // l counts sub blocks: 1 for the camera sub block, plus 1 when a configuration is
            // given. A cameraConfig of 0 means no configuration sub block at all.
            Int32 l = 1;
            if (cameraConfig != 0)
            {
                this.trace.TraceVerbose("TS_SB_CAMERA_TEST_CONFIG SubBlock will be added.");
                l++;
            }

            // The count byte comes before the sub blocks and must agree with what is appended
            // below.
            msg += (byte)l;

            // Add sub block for TS_SB_CAMERA
            msg += (byte)(SubblockIds.TS_SB_CAMERA);
            msg += (byte)4;     // length
            msg += (byte)cameraId;    // TS_ECameraId
            msg += (byte)0;   // spare


            if (cameraConfig != 0)
            {
                this.trace.TraceVerbose("TS_SB_CAMERA_TEST_CONFIG SubBlock added.");
                msg += (byte)(SubblockIds.TS_SB_CAMERA_TEST_CONFIG);
                // The configuration sub block is 8 bytes: id, length 8, test code 1, test type 1,
                // the configuration as two bytes from MsOfWord and LsOfWord, then two spare bytes.
                msg += (byte)8;     // length 
                msg += (byte)1;     // TS_ECameraTestCode set to CAM_TEST_CODE_START_STANDALONEv
                msg += (byte)1;     // TS_ECameraTestType set to CAM_TEST_TYPE_ANALYZED
                // cameraConfig is narrowed to short, so in the default unchecked context only its
                // low 16 bits are sent. For example 70000 goes out as 4464, and 65536 goes out as
                // 0 even though the sub block was added because the int was non-zero.
                msg += HelperFunctions.MsOfWord((short)cameraConfig);
                msg += HelperFunctions.LsOfWord((short)cameraConfig);
                msg += (byte)0;   // spare
                msg += (byte)0;   // spare
            }

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(msg, true));

            IsiMessage response;

            try
            {
                // As in SnapPicture, any channel exception becomes TimeoutException carrying the
                // original message.
                response = this.iChiMessaging.SendAndReceive(msg, myTimeSpan);
            }
            catch (Exception ex)
            {
                string str = string.Format(
                 "Timeout happened in method {0} and Exception from messaging was: {1} ",
                 MethodInfo.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(str);

                throw new TimeoutException(str);
            }
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // A common reply instead of the service reply means authentication is needed or the
            // device lacks this service.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!",
                        MethodInfo.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" +
                    MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                this.trace.TraceError("This service {0} is not supported by the device!",
                    MethodInfo.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service:" +
                MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }


            Int32 i = 0;
            // Byte 0 is returned as an int from 0 to 255 and is not compared with any status code
            // here.
            Int32 status = response.IsiData[i];

            this.trace.TraceVerbose("Response status: " + (Int32)status);
            Console.WriteLine("Response status: " + (Int32)status);

            return (int)status;
        }

        /// <summary>
        /// Reads test result
        /// </summary>
        /// <param name="cameraId"></param>
        /// <returns>Test results</returns>
        /// <exception cref ="ChiDeviceException">Thrown if the QT device does not support this method.</exception>
        /// <exception cref ="ObjectDisposedException">Thrown if the ChiCamera object is already released.</exception>
        /// <exception cref ="InvalidOperationException">Thrown if the Chicamera object is not initialized.</exception>
        public CameraResult ReadTestResult(Int32 cameraId)
        {
            // Requests the result of the last camera test and decodes it into a CameraResult. The
            // nested result sub blocks are read only when the status is success and at least one
            // main sub block is present. Otherwise the result carries only TestResultStatus.
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (false == this.IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }


            // Create message
            IsiMessage msg = new IsiMessage();
            msg.Resource = SosTestResource.ResourceId;
            msg.MessageId = (byte)ChiSosTestMailboxMessageIds.ChiMsgIdSosTestRequest;
            msg += (byte)ChiSosTestMailboxMessageIds.ChiSosTestReqIdCameraGetResult;
            // The result request carries no sub blocks.
            msg += (byte)0;  // No sub blocks

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(msg, true));

            IsiMessage response;

            try
            {
                response = this.iChiMessaging.SendAndReceive(msg, myTimeSpan);
            }
            catch (Exception ex)
            {
                string str = string.Format(
                 "Timeout happened in method {0} and Exception from messaging was: {1} ",
                 MethodInfo.GetCurrentMethod().Name.Clone(), ex.Message);
                trace.TraceError(str);

                throw new TimeoutException(str);
            }
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!",
                        MethodInfo.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" +
                    MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                this.trace.TraceError("This service {0} is not supported by the device!",
                    MethodInfo.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service:" +
                MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }


            Int32 i = 0;
            CameraResult analyzedResult = new CameraResult();

            // Reply layout: status at byte 0, main sub block count at 1, main result sub block id
            // at 2, camera id at 4 and nested sub block count at 5. Nested sub blocks start at
            // byte 6.
            analyzedResult.TestResultStatus = response.IsiData[i];
            i++;
            Int32 nr = response.IsiData[i]; // Number of the main sub blocks in the response msg
            this.trace.TraceVerbose("Number of the main sub blocks in response msg: " + nr);

            // With a non-success status or no sub blocks, the camera id and every measurement keep
            // the values of a new CameraResult.
            if ((nr > 0) && (analyzedResult.TestResultStatus == (Int32)Status.CAMERA_TEST_RESULT_SUCCESS))
            {
                i++;
                // The main sub block must be the camera test result one; any other id throws
                // InvalidDataException.
                if (response.IsiData[i] != (Int32)SubblockIds.TS_SB_CAMERA_TEST_RESULT)
                {
                    this.trace.TraceError("Test result SB was not TS_CAMERA_TEST_RESULT! It was: " + response.IsiData[i]);
                    throw new InvalidDataException("Test result SB was not TS_CAMERA_TEST_RESULT");
                }
                // These two steps move from the id at byte 2 to the camera id at byte 4, so byte 3
                // is skipped.
                i++;            // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                i++;            // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                analyzedResult.CameraId = response.IsiData[i];
                i++;            // camId passed from first caller "SB_CAMERA_TEST_RESULT"

                // Each pass of the loop below consumes one nested sub block and decrements nr2, so
                // the count must match what follows. The sub blocks' own length bytes are never
                // read; each layout is fixed by the case that parses it.
                Int32 nr2 = response.IsiData[i]; // Number of the sub blocks in the response msg
                
                this.trace.TraceVerbose("Number of the sub blocks in response msg: " + nr2);
                while (nr2 > 0)
                {
                    this.trace.TraceVerbose("Sub block number: " + nr2 + " under reading.");
                    // Each case leaves i on the last byte of the sub block it just read, so this
                    // step lands on the next sub block's id.
                    i++;
                    // The id byte is mapped to CameraResultSbId; an id outside the six cases
                    // reaches the default branch and throws.
                    CameraResultSbId ItemId = (CameraResultSbId)response.IsiData[i];
                    this.trace.TraceVerbose("Sub block ID: " + ItemId + " under reading.");
                    switch (ItemId)
                    {
                        case CameraResultSbId.CamTestResBayer:
                            this.trace.TraceVerbose("Sub block ID: CameraResultSbId.CamTestResBayer.");
                            // Fixed 4-byte header: after these four steps i points at id + 4. Each
                            // value is read at i to i + 3 with fourBytesToInt32, and i += 3 leaves
                            // i on its last byte, so the next i++ starts the next value. Nineteen
                            // values make 80 bytes. With the id at byte 6, TotalPixels is read
                            // from 10 to 13, DigitalGain from 82 to 85, and the next id is at 86.
                            i++;           // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           
                            i++;
                            analyzedResult.TotalPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.TotalPixels: " + analyzedResult.TotalPixels);

                            i++;
                            analyzedResult.Vignetting = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.Vignetting: " + analyzedResult.Vignetting);

                            i++;
                            analyzedResult.ExposureTime = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.ExposureTime: " + analyzedResult.ExposureTime);
                            
                            i++;
                            analyzedResult.AnalogGain = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.AnalogGain: " + analyzedResult.AnalogGain);
                           
                            i++;
                            analyzedResult.AverageBrightnessLow = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.AverageBrightnessLow: " + analyzedResult.AverageBrightnessLow);

                            i++;
                            analyzedResult.AverageBrightnessHigh = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.AverageBrightnessHigh: " + analyzedResult.AverageBrightnessHigh);

                            i++;
                            analyzedResult.MinorCoupletCentre = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MinorCoupletCentre: " + analyzedResult.MinorCoupletCentre);

                            i++;
                            analyzedResult.MinorCoupletBorder = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MinorCoupletBorder: " + analyzedResult.MinorCoupletBorder);

                            i++;
                            analyzedResult.MajorCoupletCentre = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MajorCoupletCentre: " + analyzedResult.MajorCoupletCentre);
                            
                            i++;
                            analyzedResult.MajorCoupletBorder = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MajorCoupletBorder: " + analyzedResult.MajorCoupletBorder);
                            
                            i++;
                            analyzedResult.GreenRedDeadPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.GreenRedDeadPixels: " + analyzedResult.GreenRedDeadPixels); 
                           
                            i++;
                            analyzedResult.GreenBlueDeadPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.GreenBlueDeadPixels: " + analyzedResult.GreenBlueDeadPixels);
                           
                            i++;
                            analyzedResult.RedDeadPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.RedDeadPixels: " + analyzedResult.RedDeadPixels);
                          
                            i++;
                            analyzedResult.BlueDeadPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.BlueDeadPixels: " + analyzedResult.BlueDeadPixels);
                           
                            i++;
                            analyzedResult.GreenRedWeakPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.GreenRedWeakPixels: " + analyzedResult.GreenRedWeakPixels);
                           
                            i++;
                            analyzedResult.GreenBlueWeakPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.GreenBlueWeakPixels: " + analyzedResult.GreenBlueWeakPixels);
                           
                            i++;
                            analyzedResult.RedWeakPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.RedWeakPixels: " + analyzedResult.RedWeakPixels);
                           
                            i++;
                            analyzedResult.BlueWeakPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.BlueWeakPixels: " + analyzedResult.BlueWeakPixels);
                           
                            i++;
                            analyzedResult.DigitalGain = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.DigitalGain: " + analyzedResult.DigitalGain);
                           
                            // nr2 drops by one per nested sub block, whatever that sub block's
                            // size.
                            nr2--;
                            break;

                        case CameraResultSbId.CamTestResBayerNdShutter:
                            this.trace.TraceVerbose("Sub block ID: CameraResultSbId.CamTestResBayerNdShutter");
                            // Same 4-byte header and stepping; four 32-bit values make this sub
                            // block 20 bytes.
                            i++;           // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;
                            i++;
                            analyzedResult.NdFilterBrightnessLow = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.NdFilterBrightnessLow: " + analyzedResult.NdFilterBrightnessLow);
                            
                            i++;
                            analyzedResult.NdFilterBrightnessHigh = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.NdFilterBrightnessHigh: " + analyzedResult.NdFilterBrightnessHigh); 
                           
                            i++;
                            analyzedResult.ShutterBrightnessLow = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.ShutterBrightnessLow: " + analyzedResult.ShutterBrightnessLow); 
                           
                            i++;
                            analyzedResult.ShutterBrightnessHigh = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.ShutterBrightnessHigh: " + analyzedResult.ShutterBrightnessHigh);
                           
                            nr2--;
                            break;

                        case CameraResultSbId.CamTestResBayerAfBrighness:
                            this.trace.TraceVerbose("Sub block ID: CameraResultSbId.CamTestResBayerAfBrighness");
                            // Same 4-byte header and stepping; six 32-bit values make this sub
                            // block 28 bytes.
                            i++;           // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;
                            i++;
                            analyzedResult.InfinityVignetting = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.InfinityVignetting: " + analyzedResult.InfinityVignetting);

                            i++;
                            analyzedResult.InfinityBrightnessLow = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.InfinityBrightnessLow: " + analyzedResult.InfinityBrightnessLow);

                            i++;
                            analyzedResult.InfinityBrightnessHigh = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.InfinityBrightnessHigh: " + analyzedResult.InfinityBrightnessHigh);
                            
                            i++;
                            analyzedResult.MacroVignetting = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MacroVignetting: " + analyzedResult.MacroVignetting);
                            
                            i++;
                            analyzedResult.MacroBrightnessLow = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MacroBrightnessLow: " + analyzedResult.MacroBrightnessLow);
                            
                            i++;
                            analyzedResult.MacroBrightnessHigh = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.MacroBrightnessHigh: " + analyzedResult.MacroBrightnessHigh);
                          
                            nr2--;
                            break;

                        case CameraResultSbId.CamTestResBayerIris:
                            this.trace.TraceVerbose("Sub block ID: CameraResultSbId.CamTestResBayerIris"); 
                            // The iris sub block varies in length. Its byte at id + 2 holds the
                            // item count, and the values start at id + 4, one 32-bit value per
                            // item, so it spans 4 + 4 × count bytes; for example a count of 3
                            // gives 16 bytes.
                            i++;           // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            Int32 itemCount = response.IsiData[i];
                            this.trace.TraceVerbose("CamTestResBayerIris ItemCount: " + itemCount);      
                            i++;        // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"

                            Int32 rArrayIterator = 0;
                            // With a count of 0 no array is allocated, and IrisAperture keeps
                            // whatever a new CameraResult holds.
                            if (itemCount > 0)
                            {
                                analyzedResult.IrisAperture = new Int32[itemCount];
                            }
                            while (itemCount > 0)
                            {
                                i++;
                                this.trace.TraceVerbose("Item: " + rArrayIterator);   
                                // rArrayIterator fills the array from index 0 while itemCount
                                // counts down to 0, so exactly count values are read.
                                analyzedResult.IrisAperture[rArrayIterator] = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                                i += 3;
                                this.trace.TraceVerbose("analyzedResult.IrisAperture: " + analyzedResult.IrisAperture[rArrayIterator]);
                               
                                rArrayIterator++;
                                itemCount--;
                            }
                            nr2--;
                            break;

                        case CameraResultSbId.CamTestResBayerBlemish:
                            this.trace.TraceVerbose("Sub block ID: CameraResultSbId.CamTestResBayerBlemish");
                            // Same 4-byte header; then four two-byte values are read with
                            // MsLsToWord. Each is followed by a single i++ that leaves i on the
                            // value's second byte, making this sub block 12 bytes.
                            i++;           // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;
                            i++;
                            analyzedResult.BlemishCountLow = HelperFunctions.MsLsToWord(response.IsiData[i], response.IsiData[i + 1]);
                            i++; //Only 2 byte 
                            this.trace.TraceVerbose("analyzedResult.BlemishCountLow: " + analyzedResult.BlemishCountLow);
                          
                            i++;
                            analyzedResult.BlemishCountHigh = HelperFunctions.MsLsToWord(response.IsiData[i], response.IsiData[i + 1]);
                            i++; //Only 2 byte 
                            this.trace.TraceVerbose("analyzedResult.BlemishCountHigh: " + analyzedResult.BlemishCountHigh);
                           
                            i++;
                            analyzedResult.TresholdLow = HelperFunctions.MsLsToWord(response.IsiData[i], response.IsiData[i + 1]);
                            i++; //Only 2 byte 
                            this.trace.TraceVerbose("analyzedResult.TresholdLow: " + analyzedResult.TresholdLow);
                           
                            i++;
                            analyzedResult.TresholdHigh = HelperFunctions.MsLsToWord(response.IsiData[i], response.IsiData[i + 1]);
                            i++; //Only 2 byte 
                            this.trace.TraceVerbose("analyzedResult.TresholdHigh: " + analyzedResult.TresholdHigh);
                            
                            nr2--;
                            break;

                        case CameraResultSbId.CamTestResBayerHotPixel:
                            this.trace.TraceVerbose("Sub block ID: CameraResultSbId.CamTestResBayerHotPixel.");
                            // Same 4-byte header and stepping; ten 32-bit values make this sub
                            // block 44 bytes.
                            i++;           // Location back to 2 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;           // Location back to 3 for all "SB_CAMERA_TEST_RESULT_XXXX"
                            i++;
                            i++;
                            analyzedResult.HotPixelExposureTime = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelExposureTime: " + analyzedResult.HotPixelExposureTime);
                            
                            i++;
                            analyzedResult.HotPixelAnalogGain = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.AnalogGain: " + analyzedResult.HotPixelAnalogGain);

                            i++;
                            analyzedResult.HotPixelDeadPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelDeadPixels: " + analyzedResult.HotPixelDeadPixels);

                            i++;
                            analyzedResult.HotPixelWeakPixels = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelWeakPixels: " + analyzedResult.HotPixelWeakPixels);

                            i++;
                            analyzedResult.HotPixelAveraBrightnessLow = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelAveraBrightnessLow: " + analyzedResult.HotPixelAveraBrightnessLow);

                            i++;
                            analyzedResult.HotPixelAverageBrightnessHigh = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelAverageBrightnessHigh: " + analyzedResult.HotPixelAverageBrightnessHigh);
                           
                            i++;
                            analyzedResult.HotPixelMinorCoupletCentre = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelMinorCoupletCentre: " + analyzedResult.HotPixelMinorCoupletCentre);
                            
                            i++;
                            analyzedResult.HotPixelMinorCoupletBorder = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelMinorCoupletBorder: " + analyzedResult.HotPixelMinorCoupletBorder);
                           
                            i++;
                            analyzedResult.HotPixelMajorCoupletCentre = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelMajorCoupletCentre: " + analyzedResult.HotPixelMajorCoupletCentre);
                           
                            i++;
                            analyzedResult.HotPixelMajorCoupletBorder = HelperFunctions.fourBytesToInt32(response.IsiData[i], response.IsiData[i + 1], response.IsiData[i + 2], response.IsiData[i + 3]);
                            i += 3;
                            this.trace.TraceVerbose("analyzedResult.HotPixelMajorCoupletBorder: " + analyzedResult.HotPixelMajorCoupletBorder);

                            nr2--;
                            break;

                        default:
                            // Because sub block lengths are not read, an unknown id cannot be
                            // skipped, so the whole decode is abandoned.
                            trace.TraceError("Something wrong in Camera result Sub Blocks... code should never come here.");
                            throw new InvalidDataException("Something wrong in Camera result Sub Blocks... code should never come here.");
                    }
                }
            }

            // Returned even when the decoding loop never ran.
            return analyzedResult;
        }

        /// <summary>
        /// Runs flashlight flash.
        /// </summary>
        /// <returns>Flashlight test result statuc.</returns>
        /// <exception cref ="ChiDeviceException">Thrown if the QT device does not support this method.</exception>
        /// <exception cref ="ObjectDisposedException">Thrown if the ChiCamera object is already released.</exception>
        /// <exception cref ="InvalidOperationException">Thrown if the Chicamera object is not initialized.</exception>
        public Int32 FlashlightFlash()
        {
            // Sends a flashlight flash request with no sub blocks and returns the reply's status
            // byte. Unlike SnapPicture and RunTest, a messaging failure here becomes a
            // TimeoutException whose text names only the original exception's type.
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (false == this.IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }


            // Create message
            IsiMessage msg = new IsiMessage();
            msg.Resource = SosTestResource.ResourceId;
            msg.MessageId = (byte)ChiSosTestMailboxMessageIds.ChiMsgIdSosTestRequest;
            msg += (byte)ChiSosTestMailboxMessageIds.ChiSosTestReqIdFlashlightFlash;
            msg += (byte)0;  // No sub blocks

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(msg, true));

            IsiMessage response;

            try
            {
                response = this.iChiMessaging.SendAndReceive(msg, myTimeSpan);
            }
            catch (Exception ex)
            {
                this.trace.TraceError("Timeout happened in method {0}",
                    MethodInfo.GetCurrentMethod().Name);
                throw new TimeoutException("Exception from messaging was:" + ex.GetType());
            }
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            // Common replies are mapped the same way as in the other service methods:
            // authentication required or service not supported.
            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!",
                        MethodInfo.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" +
                    MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                this.trace.TraceError("This service {0} is not supported by the device!",
                    MethodInfo.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service:" +
                MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }


            Int32 i = 0;
            // Only byte 0 of the reply is used.
            Int32 status = response.IsiData[i];

            this.trace.TraceVerbose("Response status: " + (Int32)status);
            Console.WriteLine("Response status: " + (Int32)status);

            return (int)status;
        }

        /// <summary>
        /// Shuts camera down
        /// </summary>
        /// <returns>Shutdown result status.</returns>
        /// <exception cref ="ChiDeviceException">Thrown if the QT device does not support this method.</exception>
        /// <exception cref ="ObjectDisposedException">Thrown if the ChiCamera object is already released.</exception>
        /// <exception cref ="InvalidOperationException">Thrown if the Chicamera object is not initialized.</exception>
        public Int32 CameraShutdown()
        {
            // Sends a camera shutdown request with no sub blocks and returns the reply's status
            // byte. Neither flag is changed, so the object stays initialized and usable
            // afterwards.
            this.trace.TraceInformation("{0} called.", MethodInfo.GetCurrentMethod().Name);

            if (false == this.IsInitialized())
            {
                this.trace.TraceError("{0} ...not Initialized.", MethodInfo.GetCurrentMethod().Name);
                throw new InvalidOperationException("Not initialized.");
            }
            if (this.IsReleased())
            {
                this.trace.TraceError("{0} ...released already.", MethodInfo.GetCurrentMethod().Name);
                throw new ObjectDisposedException(ToString());
            }


            // Create message
            IsiMessage msg = new IsiMessage();
            msg.Resource = SosTestResource.ResourceId;
            msg.MessageId = (byte)ChiSosTestMailboxMessageIds.ChiMsgIdSosTestRequest;
            msg += (byte)ChiSosTestMailboxMessageIds.ChiSosTestReqIdCameraShutdown;
            msg += (byte)0;  // No sub blocks

            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(msg, true));

            IsiMessage response;

            try
            {
                response = this.iChiMessaging.SendAndReceive(msg, myTimeSpan);
            }
            catch (Exception ex)
            {
                this.trace.TraceError("Timeout happened in method {0}",
                    MethodInfo.GetCurrentMethod().Name);
                // As in FlashlightFlash, only the original exception's type is kept in the
                // message.
                throw new TimeoutException("Exception from messaging was:" + ex.GetType());
            }
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));

            if (HelperFunctions.IsThisCommonMsg(response))
            {
                if (HelperFunctions.IsThisCommonAuthMsg(response))
                {
                    this.trace.TraceError("This Service: {0} requires authentication before usage!",
                        MethodInfo.GetCurrentMethod().Name);
                    throw new ChiDeviceAuthenticationException("Service:" +
                    MethodInfo.GetCurrentMethod().Name + " requires authentication before usage!");
                }
                this.trace.TraceError("This service {0} is not supported by the device!",
                    MethodInfo.GetCurrentMethod().Name);
                throw new ChiDeviceException("Service:" +
                MethodInfo.GetCurrentMethod().Name + " is not supported by the device!");
            }


            Int32 i = 0;
            // Only byte 0 of the reply is used, returned as an int from 0 to 255.
            Int32 status = response.IsiData[i];

            this.trace.TraceVerbose("Response status: " + (Int32)status);
            Console.WriteLine("Response status: " + (Int32)status);

            return (int)status;
        }

        /// Sub block ids of the camera test result.
        private enum CameraResultSbId : int
        {
            /// <summary>
            /// These values are compared with the one-byte nested sub block id in ReadTestResult,
            /// so each must fit in a byte, as 214 does.
            /// </summary>
            CamTestResBayer = 19,
            CamTestResBayerNdShutter = 36,
            CamTestResBayerAfBrighness = 37,
            CamTestResBayerIris = 38,
            CamTestResBayerBlemish = 40,
            CamTestResBayerHotPixel = 214,
        }
    }
}
