/*
 * Gives callers one shared, reference-counted object per connection id that sends test requests
 * over an ISI messaging service and turns the replies into status codes or result objects.
 * CreateInstance looks up or builds the instance in a static dictionary under a lock and raises
 * its count. Initialize then creates the messaging service once, and each Release lowers the
 * count, with only the last one closing the trace source and releasing messaging. Every public
 * request method follows the same path: check the initialized and released flags, build a message
 * from a fixed resource, message id and byte payload, pick a timeout, call SendAndReceive, turn
 * common replies into authentication or unsupported-service exceptions, then read the status byte
 * and, for measurement calls, one subblock at fixed offsets. A zero or negative per-call timeout
 * falls back to the shared default, which ConfigureTimeout or ResponseTimeout can change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Cws;

namespace Nokia.Chi.Product.Cws
{
  public class ChiCws : IChiCws, IInitializable, IReleasable
  {
    /// <summary>
    /// Held in ticks of 100 ns, so 50,000,000 ticks reads back as 5000 through the ConfigureTimeout
    /// getter; only ConfigureTimeout's setter writes it.
    /// </summary>
    long myTimeout = 50000000; // 5s
    /// <summary>
    /// Default used by getTimeOutValue whenever a call passes a zero or negative timeout; both
    /// timeout properties write it, so this is the value that actually bounds SendAndReceive.
    /// </summary>
    TimeSpan myTimeSpan = new TimeSpan(0, 0, 5); // 5s
    // C# specific implementation for singleton pattern...
    public IChiConnection ChiConnection { get { return ChiConn; } }
    /// <summary>
    /// Maps each connection id to the single shared instance for that connection. CreateInstance
    /// adds an entry and ReleaseInstance removes it once its reference count drops to zero or
    /// below, so a later CreateInstance for the same id builds a fresh object.
    /// </summary>
    private static readonly Dictionary<string, ChiCws> ChiCwsInstances = new Dictionary<string, ChiCws>();
    /// <summary>
    /// Guards both the dictionary and each instance's ReferenceCount in CreateInstance and
    /// ReleaseInstance; both take it with a 5000 ms TryEnter rather than an unbounded wait.
    /// </summary>
    private static readonly object ChiCwsInstancesFlagLock = new object();
    /// <summary>
    /// The connection this instance was built for; Initialize passes it to
    /// ChiIsiMessaging.CreateInstance when it creates the messaging service.
    /// </summary>
    private readonly IChiConnection ChiConn;
    /// <summary>
    /// Set once by InitializeMessaging and cleared only by the final release; every request goes
    /// through its SendAndReceive.
    /// </summary>
    IChiIsiMessaging iChiMessaging = null;
    /// <summary>
    /// Becomes true only when the last reference is released; after that Initialize throws
    /// ObjectDisposedException and Release returns at once.
    /// </summary>
    bool released = false;
    /// <summary>
    /// Shared by every holder of this instance, so a second Initialize from another holder returns
    /// early; the final release sets it back to false.
    /// </summary>
    bool initialized = false;
    /// <summary>
    /// Captured from the connection at construction so ReleaseInstance can find the dictionary
    /// entry; the final release overwrites it with an empty string.
    /// </summary>
    string connectionId = null;
    /// <summary>
    /// Created in the constructor with the declaring type's namespace as its source name; the final
    /// release closes it and sets it to null.
    /// </summary>
    MarvinTraceSource trace = null;
    /// <summary>
    /// Protected, so code outside the class hierarchy gets instances through CreateInstance, which
    /// also does the reference counting. The log line adds one to ReferenceCount because the count
    /// is still 0 here and CreateInstance raises it to 1 right after construction.
    /// </summary>
    protected ChiCws(IChiConnection ChiConnection)
    {
      // A null connection is rejected before GetConnectionId is called on it.
      if (ChiConnection == null) throw new ArgumentNullException("ChiConnection");
      this.connectionId = ChiConnection.GetConnectionId();
      ChiConn = ChiConnection;
      MethodBase thisMethod = MethodBase.GetCurrentMethod();
      this.trace = new MarvinTraceSource(thisMethod.DeclaringType.Namespace);
      trace.TraceVerbose("{0} being initialized.", thisMethod.Name);
      trace.TraceVerbose("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());
      trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
    }
    /// <summary>
    /// Number of CreateInstance calls for this connection id not yet matched by a release;
    /// Release(bool) tears the instance down only once it reaches zero.
    /// </summary>
    private int ReferenceCount { get; set; }
    /// <exception cref="System.ArgumentNullException">Thrown when any parameter is a null reference.</exception>
    public static IChiCws CreateInstance(IChiConnection ChiConnection)
    {
      // Looks up the shared instance by connection id, building it on first use, and adds one
      // reference per call. For example, two calls with connections reporting the same id return
      // the same object with ReferenceCount 2, and two Release calls are needed before it is torn
      // down.
      if (ChiConnection == null) throw new ArgumentNullException("ChiConnection");
      // If another thread holds the lock for more than 5000 ms, the call fails with
      // SimultaneousResourceHandlingException instead of waiting further; nothing is created or
      // counted in that case.
      if (!Monitor.TryEnter(ChiCwsInstancesFlagLock, 5000))
      {
        //Note: TraceSource not used since the singleton reference count may not be initialized!
        throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
      }
      try
      {
        // GetConnectionId is called again for each lookup, so the key relies on the connection
        // returning the same id every time.
        if (!ChiCwsInstances.ContainsKey(ChiConnection.GetConnectionId()))
        {
          // Only the first caller for an id constructs the object; later callers reuse it.
          ChiCwsInstances[ChiConnection.GetConnectionId()] = new ChiCws(ChiConnection);
        }
        // The count is raised while the lock is held, so two threads creating for the same id
        // cannot lose an increment.
        ChiCwsInstances[ChiConnection.GetConnectionId()].ReferenceCount += 1;
        return ChiCwsInstances[ChiConnection.GetConnectionId()];
      }
      finally
      {
        // Released in finally so an exception from the constructor or GetConnectionId does not
        // leave the lock held.
        Monitor.Exit(ChiCwsInstancesFlagLock);
      }
    }
    /// <summary>
    /// Initializes Messaging service object.
    /// </summary>
    internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
    {
      // Once messaging exists, later calls keep it and ignore the argument.
      if (iChiMessaging == null)
      {
        // A non-null argument is stored as is, without calling its Initialize here.
        if (chiMessaging != null)
          iChiMessaging = chiMessaging;
        else
        {
          // With no argument, which is the path Initialize uses, a messaging service is created on
          // this instance's connection and initialized before any request can run.
          iChiMessaging = ChiIsiMessaging.CreateInstance(ChiConn);
          iChiMessaging.Initialize();
          if (iChiMessaging == null) {
            Console.WriteLine("ChiCws exception!"); 
            throw new WrongConnectionTypeException();
          }
        }
      }
    }
    /// <summary>
    /// Must be called once before any request method; calling it again is a no-op, while calling it
    /// after the final release throws ObjectDisposedException.
    /// </summary>
    public void Initialize()
    {
      if (released) throw new ObjectDisposedException(ToString());
      if (initialized) return;
      // Messaging is created before the flag is set, so if creation throws the object stays
      // uninitialized and Initialize can be called again.
      InitializeMessaging(null);
      initialized = true;
    }
    /// <summary>
    /// Read by Release and by every request method; being internal and virtual, the check can be
    /// overridden within the assembly.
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
    /// Drops this holder's reference first and tears the instance down only when no references
    /// remain; with releasing false it still drops the reference but keeps the trace source and
    /// messaging in place.
    /// </summary>
    protected virtual void Release(bool releasing)
    {
      if (IsReleased()) return;
      // Lowers the shared count under the lock and removes the dictionary entry at zero; this
      // happens on every call, including ones that return early below.
      ReleaseInstance(this.connectionId);
      if (trace != null)
      {
        trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, ReferenceCount);
      }
      // Returns while other holders still reference the instance, leaving messaging, the trace
      // source and the initialized flag in place for them.
      if (ReferenceCount > 0) return;
      // Teardown order: the trace source is closed, the flags are set so IsReleased returns true
      // and IsInitialized false, then the messaging service is released and dropped.
      if (releasing)
      {
        trace.Close();
        trace = null;
        released = true;
        initialized = false;
        connectionId = string.Empty;
        iChiMessaging.Release();
        iChiMessaging = null;
      }
    }
    /// <summary>
    /// Static so it works from the connection id alone; an id with no entry is ignored, and the
    /// entry is removed once the count reaches zero or below.
    /// </summary>
    static void ReleaseInstance(string connectionId)
    {
      // Same bounded wait as CreateInstance: after 5000 ms it throws rather than blocking.
      if (!Monitor.TryEnter(ChiCwsInstancesFlagLock, 5000))
      {
        //Note: TraceSource not used since the singleton reference count may not be initialized!
        throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
      }
      try
      {
        if (ChiCwsInstances.ContainsKey(connectionId))
        {
          var instance = ChiCwsInstances[connectionId];
          // Example: with ReferenceCount 2 the first release leaves 1 and keeps the entry; the
          // second leaves 0 and removes it.
          instance.ReferenceCount -= 1;
          if (instance.ReferenceCount <= 0)
            ChiCwsInstances.Remove(connectionId);
        }
      }
      finally
      {
        // finally frees the lock even if the lookup or removal throws.
        Monitor.Exit(ChiCwsInstancesFlagLock);
      }
    }
    /// <summary>
    /// Release for one holder: an already released instance returns quietly, and an instance that
    /// was never initialized throws InvalidOperationException before any reference is dropped.
    /// </summary>
    public void Release()
    {
      if (IsReleased()) return;
      if (!IsInitialized()) throw new InvalidOperationException("Not initialized.");

      trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);
      // Passes true so that, when this is the last reference, the trace source and messaging
      // service are released as well.
      Release(true);
      System.GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Chooses the timeout for one request. TimeSpan.Compare against a zero span gives 0 or less
    /// for zero and negative values, which select the shared myTimeSpan; anything positive is used
    /// as given. For example, the default argument new TimeSpan() is zero and yields 5 s unless a
    /// timeout property changed it, while 2 s yields 2 s.
    /// </summary>
    private TimeSpan getTimeOutValue(TimeSpan timeout)
    {
      int c = TimeSpan.Compare(timeout, new TimeSpan());
      if (c <= 0)
      {
        trace.TraceVerbose("Common timeout in use: " + this.myTimeSpan);
        return this.myTimeSpan;
      }
      else
      {
        trace.TraceVerbose("This case timeout set to: " + timeout);
        return timeout;
      }
    }
    /// <summary>
    /// Millisecond view of the shared timeout; each get and set also logs a warning pointing to
    /// ResponseTimeout.
    /// </summary>
    public long ConfigureTimeout
	{
	  // Returns myTimeout divided by 10,000 ticks per millisecond, so the initial 50,000,000 ticks
	  // reads as 5000. ResponseTimeout's setter does not update myTimeout, so after that setter is
	  // used this getter still reports the value last set here.
	  get { trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name); trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!"); return myTimeout / TimeSpan.TicksPerMillisecond; }
	  set { trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name); trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
      // Only values above zero are accepted; zero and negative values both throw
      // InvalidDataException.
      if (value>0)
      {
		// Converts milliseconds to ticks and rebuilds myTimeSpan from them, keeping both fields in
		// step; for example, 2000 becomes 20,000,000 ticks and a 2 s span.
		myTimeout = value * TimeSpan.TicksPerMillisecond;
        myTimeSpan = new TimeSpan(myTimeout);
        trace.TraceVerbose("Device Control Timeout: " + this.myTimeSpan);
        Console.WriteLine("Cws timeout: " + this.myTimeSpan);
      }
      else
      {
        trace.TraceError("Cws: Configure timeout does not allow negative value : " + value);
          throw new InvalidDataException("Cws: Configure timeout does not allow negative ConfigureTimeout.");
      }
	  }
	}
    /// <summary>
    /// TimeSpan view of the shared default timeout; reading it and setting it both print the value
    /// to the console.
    /// </summary>
    public TimeSpan ResponseTimeout
    {
      get { trace.TraceVerbose("{0} get called.", MethodBase.GetCurrentMethod().Name); Console.WriteLine("Cws timeout read: " + this.myTimeSpan); return this.myTimeSpan; }
      set
      {
        trace.TraceVerbose("{0} set called.", MethodBase.GetCurrentMethod().Name);
        TimeSpan null_timespan = new TimeSpan(0, 0, 0);
        // Only spans above zero are stored, and only in myTimeSpan; zero and negative spans both
        // throw InvalidDataException.
        if (value > null_timespan)
        {
          this.myTimeSpan = value;
          Console.WriteLine("Cws timeout: " + this.myTimeSpan);
        }
        else
        {
          trace.TraceError("Cws: ResponseTimeout does not allow negative ResponseTimeout: " + value);
          throw new InvalidDataException("Cws: ResponseTimeout does not allow negative ResponseTimeout.");
        }
      }
    }
    /// <summary>GPO_ON_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public int GpsOn(TimeSpan timeout = new TimeSpan())
    {
      // Each request method starts with the same two checks, initialized first and released
      // second, so nothing is sent on an instance that Initialize has not prepared.
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      // Requests are addressed to the resource id from SosTestResource; this message id is shared
      // with GpsMeasureCno and GpsOff, which differ from this request only in the data bytes.
      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x6C;

      // The first data byte 0x01 tells this request apart from the others under message id 0x6C.
      // The second byte is 0x00 and no subblock follows, which mirrors the reply layout, where
      // byte 1 is read as a subblock count.
      isimessage += 0x01;
      isimessage += 0x00;

      // The outgoing message is logged through the helper before it is sent.
      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      // A zero or negative timeout, including the default argument, falls back to the shared
      // default.
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        // Blocks until the reply arrives or the chosen timeout passes.
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        // Any exception from messaging, not only a timeout, is reported as TimeoutException; only
        // its Message text is carried over, not the exception object.
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
      }
      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(response, false));


      // Common replies are checked before IsiData is read: an authentication reply gives
      // ChiDeviceAuthenticationException, and any other common reply gives ChiDeviceException.
      if (HelperFunctions.IsThisCommonMsg(response))
      {
        if (HelperFunctions.IsThisCommonAuthMsg(response)) {
          trace.TraceError("This Service: {0} requires authentication before usage!", MethodBase.GetCurrentMethod().Name);
          throw new ChiDeviceAuthenticationException("Service: " + MethodBase.GetCurrentMethod().Name + " requires authentication before usage!");
        }
        trace.TraceError("This service {0} is not supported by the device!", MethodBase.GetCurrentMethod().Name);
        throw new ChiDeviceException("Service: " + MethodBase.GetCurrentMethod().Name + " is not supported by the device!");
      }

      int index = 0;
      // The returned value is the raw first data byte of the reply; it is not checked, so a
      // nonzero status reaches the caller as a return value rather than an exception.
      int resp_status = response.IsiData[index];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>GPO_MEAS_CNO_REQ</summary>
    /// <param name="frequency"><c>uint</c> specifying the measured frequency.</param>
    /// <param name="sampleCount"><c>uint</c> specifying the sample count.</param>
    /// <param name="integrationCount"><c>uint</c> specifying the integration count.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public GpsCnoResult GpsMeasureCno(uint frequency, uint sampleCount, uint integrationCount, TimeSpan timeout = new TimeSpan())
    {
      // Sends one subblock of measurement parameters and parses one subblock back into a
      // GpsCnoResult.
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      // Same message id as GpsOn and GpsOff; the first data byte 0x02 tells this request apart,
      // and the second byte 0x01 matches the single subblock appended below.
      isimessage.MessageId = 0x6C;

      isimessage += 0x02;
      isimessage += 0x01;

      // Subblock header: the id word 2566, then the length word 12, each appended as MsOfWord then
      // LsOfWord. The length equals the subblock's full size as built here: 2 id + 2 length + 4
      // frequency + 1 sample count + 1 integration count + 2 zero bytes = 12.
      isimessage += HelperFunctions.MsOfWord(2566);
      isimessage += HelperFunctions.LsOfWord(2566);
      isimessage += HelperFunctions.MsOfWord(12);
      isimessage += HelperFunctions.LsOfWord(12);
      // The frequency is appended as four bytes, from HiByteOfDWord down to LoByteOfDWord, so all
      // 32 bits are sent.
      isimessage += HelperFunctions.HiByteOfDWord(frequency);
      isimessage += HelperFunctions.HMidByteOfDWord(frequency);
      isimessage += HelperFunctions.LMidByteOfDWord(frequency);
      isimessage += HelperFunctions.LoByteOfDWord(frequency);
      // These casts keep only the low 8 bits in the default unchecked context, so a sample count
      // of 300 is sent as 44; counts need to stay below 256 to arrive unchanged.
      isimessage += (byte)sampleCount;
      isimessage += (byte)integrationCount;
      // Two zero bytes fill the subblock out to the 12 bytes declared in its length word.
      isimessage += 0x00;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      // Reply layout read below, as offsets into IsiData: 0 status, 1 subblock count, 2–3 subblock
      // id, 4–5 subblock length (skipped), 6–9 measured frequency, 10–11 measured signal level.
      GpsCnoResult cno_result = new GpsCnoResult();
      int index = 0;
      int resp_status = response.IsiData[index];
      cno_result.TestServerStatus = resp_status;
      // index is now 1, pointing at the subblock count.
      index++;

      int subblockcount = response.IsiData[index];
      trace.TraceVerbose("Response amount of SubBlocks: " + subblockcount);
      // With no subblock, a status of 0 is treated as an error, while any nonzero status returns a
      // result holding only TestServerStatus.
      if (subblockcount > 0)
      {
        index++;
        // index is 2 here; the id must be 2567, and any other id throws ChiDeviceException instead
        // of being parsed.
        int subblockid = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
        if (subblockid != 2567)
        {
          trace.TraceError("Unknown subblock {0}!", subblockid);
          throw new ChiDeviceException("Unknown subblock: " + subblockid);
        }
        // Moves index from 2 past the id and length words to 6, where the frequency starts.
        index++; index++; // subblock id
        index++; index++; // subblock length

        cno_result.MeasuredFrequency = HelperFunctions.fourBytesToUInt32(response.IsiData[index], response.IsiData[index + 1], response.IsiData[index + 2], response.IsiData[index + 3]);
        // Three increments leave index at 9, the last frequency byte, and the single increment
        // below moves it to 10 for the signal level word.
        index++; index++; index++;
        trace.TraceVerbose("Response MeasuredFrequency: " + cno_result.MeasuredFrequency);

        index++; 
        // Reads offsets 10 and 11; the length word in the reply is never used, so these offsets
        // are fixed whatever it says.
        cno_result.MeasuredSignalLevel = HelperFunctions.MsLsToWord(response.IsiData[index], response.IsiData[index + 1]);
        trace.TraceVerbose("Response MeasuredSignalLevel: " + cno_result.MeasuredSignalLevel);
      }
      else if (cno_result.TestServerStatus == 0x00) {
            trace.TraceError("Subblock missing from GPS CNO reply");
            throw new ChiDeviceException("Subblock missing from GPS CNO reply");
      }
            
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return cno_result;
    }
    /// <summary>GPO_OFF_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    /// <exception cref="System.InvalidOperationException">Thrown when performing invalid operation.</exception>
    public int GpsOff(TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x6C;

      // The pair 0x00, 0x00 tells this request apart from GpsOn (0x01) and GpsMeasureCno (0x02)
      // under the same message id; the zero second byte matches the absence of a subblock.
      isimessage += 0x00;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        // The caller's timeout, or the shared default when it is not positive, bounds this wait.
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        // The method name is taken from reflection at this point, so the message names GpsOff
        // whichever messaging error occurred.
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Only byte 0 is read; any further bytes in the reply are ignored.
      int resp_status = response.IsiData[index];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>FM_READ_RSSI_REQ</summary>
    /// <param name="frequency"><c>uint</c> specifying the FM frequency.</param>
    /// <param name="rfSource"><c>uint</c> specifying the RF source.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public FmRssiResult FmReadRssi(uint frequency, uint rfSource, TimeSpan timeout = new TimeSpan()) 
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      // Message id 0x26 with first byte 0x00 and second byte 0x01, the latter matching the one
      // subblock appended below.
      isimessage.MessageId = 0x26;

      isimessage += 0x00;
      isimessage += 0x01;

      // Subblock id 2587 and length 12: 2 id + 2 length + 4 frequency + 1 RF source + 3 zero bytes
      // = 12.
      isimessage += HelperFunctions.MsOfWord(2587);
      isimessage += HelperFunctions.LsOfWord(2587);
      isimessage += HelperFunctions.MsOfWord(12);
      isimessage += HelperFunctions.LsOfWord(12);
      isimessage += HelperFunctions.HiByteOfDWord(frequency);
      isimessage += HelperFunctions.HMidByteOfDWord(frequency);
      isimessage += HelperFunctions.LMidByteOfDWord(frequency);
      isimessage += HelperFunctions.LoByteOfDWord(frequency);
      // Only the low 8 bits of rfSource are sent; for example, 257 becomes 1.
      isimessage += (byte)rfSource;
      // Three zero bytes complete the 12 bytes declared in the length word.
      isimessage += 0x00;
      isimessage += 0x00;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      FmRssiResult fmRssi = new FmRssiResult();
      int index = 0;
      // Post-increment reads advance index as each field is consumed: status at 0, subblock count
      // at 1.
      fmRssi.TestServerStatus = response.IsiData[index++];

      int subblockcount = response.IsiData[index++];
      trace.TraceVerbose("Response amount of SubBlocks: " + subblockcount);
      if (subblockcount > 0)
      {
        // C# evaluates arguments left to right, so the two post-increments read offsets 2 and 3 in
        // that order; the id must be 2588 or ChiDeviceException is thrown.
        int subblockid = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);
        if (subblockid != 2588)
        {
          trace.TraceError("Unknown subblock {0}!", subblockid);
          throw new ChiDeviceException("Unknown subblock: " + subblockid);
        }
        // Offsets 4 and 5 hold the subblock length, which is skipped without being checked.
        index++; index++; // subblock length

        // The signal level is the word at offsets 6 and 7, leaving index at 8.
        fmRssi.MeasuredSignalLevel = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);
        trace.TraceVerbose("Response MeasuredSignalLevel: " + fmRssi.MeasuredSignalLevel);
      }
      else if (fmRssi.TestServerStatus == 0x00)
      {
            // A status of 0 without a subblock is an error; a nonzero status without one returns
            // only TestServerStatus.
            trace.TraceError("Subblock missing from FM RSSI reply");
            throw new ChiDeviceException("Subblock missing from FM RSSI reply");
      }

      trace.TraceVerbose("Response status: " + fmRssi.TestServerStatus);
      Console.WriteLine("Response status: " + fmRssi.TestServerStatus);

      return fmRssi;
    }
    /// <summary>BT_START_TX_REQ</summary>
    /// <param name="channel"><c>uint</c> specifying RF channel number.</param>
    /// <param name="power"><c>uint</c> specifying RF power level.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public int StartBtTx(uint channel, uint power, TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      // Message id 0x24 is shared with StopBtTx; the first byte 0x00 marks this request and the
      // second byte 0x01 matches the subblock below.
      isimessage.MessageId = 0x24;

      isimessage += 0x00;
      isimessage += 0x01;

      // Subblock id 2589 and length 8: 2 id + 2 length + 2 channel + 2 power.
      isimessage += HelperFunctions.MsOfWord(2589);
      isimessage += HelperFunctions.LsOfWord(2589);
      isimessage += HelperFunctions.MsOfWord(8);
      isimessage += HelperFunctions.LsOfWord(8);
      // The ushort casts keep only the low 16 bits in the default unchecked context; for example,
      // channel 70000 is sent as 4464.
      isimessage += HelperFunctions.MsOfWord((ushort)channel);
      isimessage += HelperFunctions.LsOfWord((ushort)channel);
      isimessage += HelperFunctions.MsOfWord((ushort)power);
      isimessage += HelperFunctions.LsOfWord((ushort)power);

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Only the status byte is read; the post-increment moves index to 1, but it is not used
      // again.
      int resp_status = response.IsiData[index++];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>BT_STOP_TX_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    /// <exception cref="System.InvalidOperationException">Thrown when performing invalid operation.</exception>
    public int StopBtTx(TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x24;

      // First byte 0x01 with no subblock distinguishes this from StartBtTx under message id 0x24.
      isimessage += 0x01;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // The status byte is returned as is, with no subblock expected or read.
      int resp_status = response.IsiData[index++];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>TV_START_REQ</summary>
    /// <param name="freq"><c>uint</c> specifying transmitter frequency.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public int StartTv(uint freq, TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      // Message id 0x06 is shared with StopTv and TvMeasureSignal; this request uses first byte
      // 0x01 and carries one subblock.
      isimessage.MessageId = 0x06;

      isimessage += 0x01;
      isimessage += 0x01;

      // Subblock id 2590 and length 8: 2 id + 2 length + 4 frequency bytes.
      isimessage += HelperFunctions.MsOfWord(2590);
      isimessage += HelperFunctions.LsOfWord(2590);
      isimessage += HelperFunctions.MsOfWord(8);
      isimessage += HelperFunctions.LsOfWord(8);
      // freq is written as four bytes, HiByteOfDWord first, so all 32 bits are sent, unlike the
      // 16-bit channel values elsewhere.
      isimessage += HelperFunctions.HiByteOfDWord(freq);
      isimessage += HelperFunctions.HMidByteOfDWord(freq);
      isimessage += HelperFunctions.LMidByteOfDWord(freq);
      isimessage += HelperFunctions.LoByteOfDWord(freq);

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Only the status byte of the reply is returned.
      int resp_status = response.IsiData[index++];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>TV_STOP_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    /// <exception cref="System.InvalidOperationException">Thrown when performing invalid operation.</exception>
    public int StopTv(TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x06;

      // First byte 0x00 and no subblock distinguish this from StartTv (0x01) and TvMeasureSignal
      // (0x02 or 0x03).
      isimessage += 0x00;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Returns the first reply byte without looking for a subblock.
      int resp_status = response.IsiData[index++];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>TV_MEAS_SIGNAL_REQ</summary>
    /// <param name="maxWait"><c>int</c> selecting the waiting measurement mode when greater than zero.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public TvSignalResult TvMeasureSignal(int maxWait, TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x06;

      // A positive maxWait sends first byte 0x03, and anything else, including 0 and negatives,
      // sends 0x02; only whether maxWait is above zero is sent, not the value itself.
      if (maxWait > 0)
      {
        isimessage += 0x03;
      }
      else
      {
        isimessage += 0x02;
      }
      // The second byte is 0 and no subblock follows.
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      // maxWait has no effect on how long this call waits; only timeout or the shared default
      // does.
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      // Reply layout: 0 status, 1 subblock count, 2–3 id (must be 2591), 4–5 length (skipped),
      // then five signed 32-bit values at 6–9 Snr, 10–13 Rssi, 14–17 Power, 18–21 Offset and 22–25
      // Ber.
      TvSignalResult tvsignal = new TvSignalResult();
      int index = 0;
      tvsignal.TestServerStatus = response.IsiData[index++];

      int subblockcount = response.IsiData[index++];
      trace.TraceVerbose("Response amount of SubBlocks: " + subblockcount);
      if (subblockcount > 0)
      {
        int subblockid = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);
        if (subblockid != 2591)
        {
          trace.TraceError("Unknown subblock {0}!", subblockid);
          throw new ChiDeviceException("Unknown subblock: " + subblockid);
        }
        index++; index++; // subblock length

        // Each call consumes four bytes in argument order and advances index by 4; after Ber it
        // stands at 26.
        tvsignal.Snr = HelperFunctions.fourBytesToInt32(response.IsiData[index++], response.IsiData[index++], response.IsiData[index++], response.IsiData[index++]);
        tvsignal.Rssi = HelperFunctions.fourBytesToInt32(response.IsiData[index++], response.IsiData[index++], response.IsiData[index++], response.IsiData[index++]);
        tvsignal.Power = HelperFunctions.fourBytesToInt32(response.IsiData[index++], response.IsiData[index++], response.IsiData[index++], response.IsiData[index++]);
        tvsignal.Offset = HelperFunctions.fourBytesToInt32(response.IsiData[index++], response.IsiData[index++], response.IsiData[index++], response.IsiData[index++]);
        tvsignal.Ber = HelperFunctions.fourBytesToInt32(response.IsiData[index++], response.IsiData[index++], response.IsiData[index++], response.IsiData[index++]);
        trace.TraceVerbose("Signal stats: SNR {0}, RSSI {1}, Pwr {2}, Offset {3}, BER {4}", tvsignal.Snr, tvsignal.Rssi, tvsignal.Power, tvsignal.Offset, tvsignal.Ber);
      }
      else if (tvsignal.TestServerStatus == 0x00)
      {
            // Only a zero status without a subblock throws; a nonzero status returns a result
            // holding just TestServerStatus.
            trace.TraceError("Subblock missing from TV measurement reply");
            throw new ChiDeviceException("Subblock missing from TV measuremen reply");
      }

      trace.TraceVerbose("Response status: " + tvsignal.TestServerStatus);
      Console.WriteLine("Response status: " + tvsignal.TestServerStatus);

      return tvsignal;
    }
    /// <summary>WLAN_CONN_RX_REQ</summary>
    /// <param name="band"><c>uint</c> specifying WLAN band.</param>
    /// <param name="channel"><c>uint</c> specifying RF channel.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public int StartWlanRx(uint band, uint channel, TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      // Message id 0x22 is shared by six methods here, told apart by the first byte: 0x00
      // StartWlanRx, 0x01 WlanReadRssi, 0x02 StopWlanRx, 0x03 StartWlanTx, 0x04 StopWlanTx, 0x05
      // StartWlanTxLoop.
      isimessage.MessageId = 0x22;

      isimessage += 0x00;
      isimessage += 0x01;

      // Subblock id 2568 and length 8: 2 id + 2 length + 2 band + 2 channel.
      isimessage += HelperFunctions.MsOfWord(2568);
      isimessage += HelperFunctions.LsOfWord(2568);
      isimessage += HelperFunctions.MsOfWord(8);
      isimessage += HelperFunctions.LsOfWord(8);
      // band and channel are cut to their low 16 bits by the casts.
      isimessage += HelperFunctions.MsOfWord((ushort)band);
      isimessage += HelperFunctions.LsOfWord((ushort)band);
      isimessage += HelperFunctions.MsOfWord((ushort)channel);
      isimessage += HelperFunctions.LsOfWord((ushort)channel);

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Reads the status without advancing index; the result is the same single byte as in the
      // methods that use index++.
      int resp_status = response.IsiData[index];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>WLAN_CONN_RSSI_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public WlanResult WlanReadRssi(TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x22;

      // First byte 0x01 with no subblock; the measurement comes back in the reply's subblock.
      isimessage += 0x01;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      // Reply layout: 0 status, 1 subblock count, 2–3 id (must be 2569), 4–5 length (skipped), 6–7
      // signal level; the status goes into ServerStatus.
      WlanResult wlanResult = new WlanResult();
      int index = 0;
      wlanResult.ServerStatus = response.IsiData[index++];

      int subblockcount = response.IsiData[index++];
      trace.TraceVerbose("Response amount of SubBlocks: " + subblockcount);
      if (subblockcount > 0)
      {
        int subblockid = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);
        if (subblockid != 2569)
        {
          trace.TraceError("Unknown subblock {0}!", subblockid);
          throw new ChiDeviceException("Unknown subblock: " + subblockid);
        }
        index++; index++; // subblock length

        wlanResult.SignalLevel = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);
        trace.TraceVerbose("Signal RSSI {0}", wlanResult.SignalLevel);
      }
      else if (wlanResult.ServerStatus == 0x00)
      {
            // A status of 0 with no subblock throws; a nonzero status returns only ServerStatus,
            // leaving SignalLevel unset.
            trace.TraceError("Subblock missing from WLAN RSSI measurement reply");
            throw new ChiDeviceException("Subblock missing from WLAN RSSI measurement reply");
      }
      
      trace.TraceVerbose("Response status: " + wlanResult.ServerStatus);
      Console.WriteLine("Response status: " + wlanResult.ServerStatus);

      return wlanResult;
    }
    /// <summary>WLAN_CONN_RX_STOP_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public int StopWlanRx(TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x22;

      // First byte 0x02 with no subblock.
      isimessage += 0x02;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Only byte 0 of the reply is read and returned.
      int resp_status = response.IsiData[index];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>WLAN_CONN_TX_REQ</summary>
    /// <param name="band"><c>uint</c> specifying WLAN band.</param>
    /// <param name="channel"><c>uint</c> specifying WLAN channel.</param>
    /// <param name="power"><c>uint</c> specifying output power.</param>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    /// <exception cref="System.InvalidOperationException">Thrown when performing invalid operation.</exception>
    public int StartWlanTx(uint band, uint channel, uint power, TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x22;

      // First byte 0x03 with one subblock; StartWlanTxLoop sends the same subblock under first
      // byte 0x05.
      isimessage += 0x03;
      isimessage += 0x01;

      // Subblock id 2576 and length 12: 2 id + 2 length + 2 band + 2 channel + 2 power + 2 zero
      // bytes.
      isimessage += HelperFunctions.MsOfWord(2576);
      isimessage += HelperFunctions.LsOfWord(2576);
      isimessage += HelperFunctions.MsOfWord(12);
      isimessage += HelperFunctions.LsOfWord(12);
      // Each of band, channel and power is cut to its low 16 bits by the casts.
      isimessage += HelperFunctions.MsOfWord((ushort)band);
      isimessage += HelperFunctions.LsOfWord((ushort)band);
      isimessage += HelperFunctions.MsOfWord((ushort)channel);
      isimessage += HelperFunctions.LsOfWord((ushort)channel);
      isimessage += HelperFunctions.MsOfWord((ushort)power);
      isimessage += HelperFunctions.LsOfWord((ushort)power);

      // The two zero bytes complete the 12 bytes declared in the length word.
      isimessage += 0x00;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Only the status is returned; this reply is not searched for a subblock.
      int resp_status = response.IsiData[index];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>WLAN_CONN_TX_STOP_REQ</summary>
    /// <param name="timeout">The amount of time to wait for response.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    /// <exception cref="System.InvalidOperationException">Thrown when performing invalid operation.</exception>
    public int StopWlanTx(TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x22;

      // First byte 0x04 with no subblock.
      isimessage += 0x04;
      isimessage += 0x00;

      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      int index = 0;
      // Returns the first reply byte as the status.
      int resp_status = response.IsiData[index];
      trace.TraceVerbose("Response status: " + resp_status);
      Console.WriteLine("Response status: " + resp_status);

      return resp_status;
    }
    /// <summary>RCMD_WLAN_TX_LOOP_REQ</summary>
    /// <param name="band"><c>uint</c> specifying WLAN band.</param>
    /// <param name="channel"><c>uint</c> specifying WLAN channel.</param>
    /// <param name="power"><c>uint</c> specifying WLAN power.</param>
    /// <param name="timeout">The amount of time to wait for command to start.</param>
    /// <exception cref="System.TimeoutException">Thrown when a timeout has occurred.</exception>
    public WlanResult StartWlanTxLoop(uint band, uint channel, uint power, TimeSpan timeout = new TimeSpan())
    {
      if (!IsInitialized()) { trace.TraceError("{0} ...not Initialized.", MethodBase.GetCurrentMethod().Name); throw new InvalidOperationException("Not initialized."); }
      if (IsReleased()) { trace.TraceError("{0} ...released already.", MethodBase.GetCurrentMethod().Name); throw new ObjectDisposedException(ToString()); }
      trace.TraceInformation("{0} called.", MethodBase.GetCurrentMethod().Name);

      IsiMessage isimessage = new IsiMessage();
      isimessage.Resource = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;
      isimessage.MessageId = 0x22;

      // First byte 0x05 with the same subblock as StartWlanTx, so the two requests differ only in
      // this byte; unlike StartWlanTx, the reply here is parsed into a WlanResult.
      isimessage += 0x05;
      isimessage += 0x01;

      // Subblock id 2576 and length 12, byte for byte the same layout as in StartWlanTx.
      isimessage += HelperFunctions.MsOfWord(2576);
      isimessage += HelperFunctions.LsOfWord(2576);
      isimessage += HelperFunctions.MsOfWord(12);
      isimessage += HelperFunctions.LsOfWord(12);
      isimessage += HelperFunctions.MsOfWord((ushort)band);
      isimessage += HelperFunctions.LsOfWord((ushort)band);
      isimessage += HelperFunctions.MsOfWord((ushort)channel);
      isimessage += HelperFunctions.LsOfWord((ushort)channel);
      isimessage += HelperFunctions.MsOfWord((ushort)power);
      isimessage += HelperFunctions.LsOfWord((ushort)power);

      // Zero bytes fill the subblock out to its declared 12 bytes.
      isimessage += 0x00;
      isimessage += 0x00;


      trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(isimessage, true));
      TimeSpan timeOut_val = getTimeOutValue(timeout);
      Nokia.Connectivity.Messaging.Messages.IsiMessage response;
      try
      {
        response = iChiMessaging.SendAndReceive(isimessage, timeOut_val);
      }
      catch (Exception e)
      {
        string error = string.Format("Timeout happened in method {0} and Exception from messaging was: {1} ", MethodBase.GetCurrentMethod().Name.Clone(), e.Message);
        trace.TraceError(error);
        throw new TimeoutException(error);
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

      // Parsed like WlanReadRssi except for the expected subblock id: 0 status, 1 subblock count,
      // 2–3 id, 4–5 length (skipped), 6–7 signal level.
      WlanResult wlanResult = new WlanResult();
      int index = 0;
      wlanResult.ServerStatus = response.IsiData[index++];

      int subblockcount = response.IsiData[index++];
      trace.TraceVerbose("Response amount of SubBlocks: " + subblockcount);
      if (subblockcount > 0)
      {
        int subblockid = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);

        // Any other id, including 2569, which WlanReadRssi accepts, throws ChiDeviceException.
        if (subblockid != 2586)
        {
          trace.TraceError("Unknown subblock {0}!", subblockid);
          throw new ChiDeviceException("Unknown subblock: " + subblockid);
        }
        index++; index++; // subblock length

        wlanResult.SignalLevel = HelperFunctions.MsLsToWord(response.IsiData[index++], response.IsiData[index++]);
        trace.TraceVerbose("Signal RSSI {0}", wlanResult.SignalLevel);
      }
      else if (wlanResult.ServerStatus == 0x00)
      {
            // Only a zero status without a subblock throws; a nonzero status returns a result with
            // just ServerStatus set.
            trace.TraceError("Subblock missing from WLAN RSSI measurement reply");
            throw new ChiDeviceException("Subblock missing from WLAN RSSI measurement reply");
      }
      
      trace.TraceVerbose("Response status: " + wlanResult.ServerStatus);
      Console.WriteLine("Response status: " + wlanResult.ServerStatus);

      // SignalLevel is filled only when the reply carried the 2586 subblock.
      return wlanResult;
    }
  }
}
