/*
 * Starts devices that appear through a FuseClient and hands back their open connections, all
 * through one shared, reference-counted instance. CreateInstance returns that instance and adds
 * one to its count. Initialize must run next, because it creates the FuseClient that every later
 * call uses. Release takes one reference away and tears down the client, the trace source and the
 * singleton slot only when the count reaches zero. The WaitDeviceReady overloads register with the
 * client and check what the port already has. If the port has nothing, they wait for a connection,
 * push any bootloader connection onward with BootLoaderCommands, and then open ISI, JSON-family
 * and DIAG connections into a DeviceConnections result. The power-off, PSN-reading, lookup and
 * release methods run the same state checks and then call the same client.
 */
namespace Nokia.Chi.Product.DeviceStartup
{
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.JsonMessaging;
using Nokia.Chi.Connectivity.JsonMessaging.Messages;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi.Connectivity.Messaging.Messages;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Chi.Connectivity.FuseAdaptation;
using Nokia.Marvin.Utilities;
using System.Threading;

/// <summary>
/// Device Startup manager to startup LAD devices which are connected to FUSE
/// </summary>
public class ChiDeviceStartup : IChiDeviceStartup, IInitializable, IReleasable
{
     // Singleton variables
#region variables
    /// <summary>
    /// Single ChiDeviceStartup instance
    /// </summary>
    private static ChiDeviceStartup ChiDeviceStartupInstances;
  /// <summary>
   /// Sync handle for singleton
   /// </summary>
    private static readonly object ChiDeviceStartupInstancesFlagLock;
    /// <summary>
    /// True if instance has released
    /// </summary>
    private bool released;

    /// <summary>
    /// True if instance has initialized
    /// </summary>
    private bool initialized;

    /// <summary>
    /// Created in the constructor and set to null by Release(true), so any member that traces after
    /// full release dereferences null unless it has checked state first.
    /// </summary>
    private MarvinTraceSource trace;

    /// <summary>
    /// Null until Initialize runs and null again after full release; each public member checks
    /// IsInitialized before using it.
    /// </summary>
    private FuseClient fuseClient;

    /// <summary>
    /// Runs once, before the first use of the class, so the singleton exists with ReferenceCount 0
    /// before anyone calls CreateInstance. The null check always passes here because the static
    /// field still holds its default value.
    /// </summary>
    static ChiDeviceStartup()
    {
        // The lock object must exist before CreateInstance or ReleaseInstance hand it to
        // Monitor.TryEnter, which rejects a null object.
        ChiDeviceStartupInstancesFlagLock = new object();
        if (ChiDeviceStartupInstances == null)
        {
            // This instance starts with ReferenceCount 0, so the first CreateInstance raises it to
            // 1 instead of building a second instance.
            ChiDeviceStartupInstances = new ChiDeviceStartup();
        }
    }
#endregion variables

     /// <summary>
    ///  multi-function timeout to wait for connection establishment.
    /// </summary>
    private TimeSpan myTimeout = new TimeSpan(0,0,5);

    /// <summary>
    /// TimeSpan object which value is calculated from myTimeout.
   /// </summary>
    private TimeSpan myTimeSpan = new TimeSpan(0,0,5);

        // Public functions

#region public_static_functions

     /// <summary>
    /// Constructor of singleton ChiDeviceStartup class
    /// </summary>
    protected ChiDeviceStartup()
    {
        // The method is captured once so its declaring type can name the trace source and its name
        // can appear in the first trace lines.
        MethodBase methodBase = System.Reflection.MethodBase.GetCurrentMethod();

        // The trace source is named after the namespace of the declaring type, so every instance
        // writes under the same source name.
        trace = new MarvinTraceSource(methodBase.DeclaringType.Namespace);

        trace.TraceVerbose("{0} being initialized.", methodBase.Name);
        // Logs the executing assembly's name and version once per construction, which normally
        // happens once per singleton lifetime.
        trace.TraceVerbose("Version of {0}.dll is {1}.", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

       // The count is not incremented until CreateInstance runs after construction, so
       // ReferenceCount + 1 shows the value it is about to have; for example, 0 + 1 = 1 for the
       // first caller.
       trace.TraceVerbose("{0} called, instance count:{1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
    }
#endregion public_static_functions

    /// <summary>
    /// Activity counter for proper releasing
    /// </summary>
    private int ReferenceCount { get; set; }
        // Public functions


#region public_functions

    /// <summary>
    /// Singleton factory method.
    /// </summary>
    /// <returns> The singleton instance of this class.</returns>
    /// <exception cref="SimultaneousResourceHandlingException">
    /// The method is being called simultaneously.
    /// </exception>
    public static IChiDeviceStartup CreateInstance()
    {
        // Waits at most 5000 ms for the lock. If another thread holds it longer, the method throws
        // instead of blocking forever.
        if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
        {
            // This exception also escapes when the lock is only slow to free, not just when two
            // callers truly overlap.
            throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
        }
        try
        {
            // The slot is null only after a full Release(true), so a caller arriving after
            // complete teardown gets a fresh, uninitialized instance and must call Initialize
            // again.
            if (ChiDeviceStartupInstances == null)
            {
                ChiDeviceStartupInstances = new ChiDeviceStartup();
            }

            // Each successful call adds one reference that must be paired with one Release. For
            // example, two callers give a count of 2, and only the second Release tears down.
            ChiDeviceStartupInstances.ReferenceCount++;
            return ChiDeviceStartupInstances;
        }
        finally
        {
            // The lock is freed in finally, so a constructor exception does not leave later
            // callers waiting out their 5 s timeout.
            Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
        }
    }
#endregion public_functions
        // Public methods

#region public_methods

    /// <summary>
    /// Initializes the object. Must be called before using other members of the interface.
    /// </summary>
    /// <exception cref="ObjectDisposedException">
    /// The object was either not initialized, or it was freed up.
    /// </exception>
    public void Initialize()
    {
        // Throw an exception if the caller tries to use the object after it has released its internal data.
        if (IsReleased())
        {
            // A released instance cannot be revived; the static slot is cleared on release, so
            // callers must go back through CreateInstance.
            throw new ObjectDisposedException(this.ToString());
        }

        // If the object is already initialized, no need to do anything.
        if (IsInitialized())
        {
            // A repeated Initialize keeps the existing FuseClient instead of creating a second
            // one.
            return;
        }

       //FuseClient instance creation
       fuseClient = new FuseClient();
        // The flag is set only after the client was created, so a failing FuseClient constructor
        // leaves the object uninitialized and Initialize can be tried again.
        initialized = true;
    }

    /// <summary>
    /// Returns true if this object has been released.
    /// </summary>
    /// <returns>true if this object has been released, otherwise false. </returns>
    internal virtual bool IsReleased()
    {
        return released;
    }

    /// <summary>
    /// Returns true if this object has been initialized.
    /// </summary>
    /// <returns>True if object has been initialized, otherwise false. </returns>
    internal virtual bool IsInitialized()
    {
        return initialized;
    }

    /// <summary>
    /// Releases the object back to its initial state.
    /// This function should be overridden by all derived classes who allocate
    /// their own resources.
    /// </summary>
    /// <param name="releasing">True if the object is explicitly being released before being finalized. Otherwise false.</param>
    protected virtual void Release(bool releasing)
    {
        // Makes a second teardown a no-op, so the count is not decremented again after the
        // instance is gone.
        if (IsReleased())
        {
            // Object gets disposed twice? No need to do anything.
            return;
        }
        // Every call consumes one reference before the count is checked, even when releasing is
        // false.
        ReleaseInstance();

        if (trace != null)
        {
            // Logs the count after the decrement, i.e. the number of holders that remain.
            trace.TraceVerbose("{0} called, instance count:{1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ReferenceCount);
        }
        // With count 2, the first call drops it to 1 and returns here, keeping the client alive
        // for the other holder. The second call drops it to 0 and continues.
        if(ReferenceCount > 0)
        {
            // There are still active reference to instance
            return;
        }
        // Everybody released this instance, so it can be actually released
        if (releasing)
        {
            // Teardown happens only when releasing is true; with false the reference is consumed
            // but the trace, the client and the flags stay as they are.
            trace.Close();
            trace = null;
            // The client gets its own release call before the field is dropped, so any
            // registrations it holds can be undone.
            fuseClient.FuseClientRelease();
            fuseClient = null;

            // Setting released and clearing initialized makes later public calls fail their state
            // checks.
            released = true;
            initialized = false;
            // Clearing the static slot lets the next CreateInstance build a new instance, while
            // this object stays permanently released.
            ChiDeviceStartupInstances = null;
        }
    }

    /// <summary>
    /// Decrements active reference counter for proper releasing
    /// </summary>
    private static void ReleaseInstance()
    {
        // Uses the same 5 s try-lock as CreateInstance, so counting up and counting down never
        // interleave.
        if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
        {
            throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
        }

        // Keeps the count from going below zero when Release is called more often than
        // CreateInstance.
        if (ChiDeviceStartupInstances.ReferenceCount > 0)
        {
            ChiDeviceStartupInstances.ReferenceCount -= 1;
        }
        // The lock is always freed once the decrement is done.
        Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
    }

    /// <summary>
    /// Releases the object back to its initial state.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    /// Not initialized.
    /// </exception>
    public void Release()
    {
        if (IsReleased())
        {
            // Object gets disposed twice? No need to do anything.
            return;
        }

        // Releasing an object that was never initialized throws; releasing one that is already
        // released is silent.
        if (!IsInitialized())
        {
            throw new InvalidOperationException("Not initialized.");
        }

        trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
        // Calls the virtual overload with true, so derived classes that override Release(bool) get
        // their own teardown chance.
        Release(true);
        // Tells the runtime not to run a finalizer for this object, because its teardown has
        // already been done explicitly.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Gets or sets the timeout for waiting connections
    /// </summary>
    /// <exception cref="InvalidDataException">
    /// Device Startup previous ConfigureTimeout timeout does not compare with negative ConfigureTimeout.
    /// </exception>
    public TimeSpan ConfigureTimeout
    {
        get
        {
            trace.TraceVerbose("{0} get called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Every read and every write of this property emits the same warning.
            trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
            return myTimeout;
        }
        set
        {
            trace.TraceVerbose("{0} set called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
            // The comparison is strictly greater than zero, so TimeSpan.Zero is rejected as well
            // as negative values.
            if (value > new TimeSpan(0, 0, 0) /*sec*/)
            {
                myTimeout = value;
                // Writing this property updates both fields, so ResponseTimeout then reads the
                // same value. Writing ResponseTimeout updates only myTimeSpan; for example, after
                // ConfigureTimeout = 10 s and ResponseTimeout = 3 s, this getter still returns 10
                // s.
                myTimeSpan = value;
                trace.TraceVerbose("Device Startup Timeout: " + myTimeout);
                System.Console.WriteLine("Device Startup timeout: " + myTimeout);
            }
            else
            {
                trace.TraceError("Device Startup: Configure timeout does not allow negative ConfigureTimeout: " + value);
                // Rejected values leave both stored timeouts unchanged.
                throw new InvalidDataException("Device Startup: Configure timeout does not allow negative ConfigureTimeout.");
            }
        }
    }

       /// <summary>
    /// Gets or sets the timeout for waiting connections
    /// </summary>
    /// <exception cref="InvalidDataException">
    /// Device Startup ResponseTimeout ConfigureTimeout timeout does not compare with negative ResponseTimeout.
    /// </exception>
    public TimeSpan ResponseTimeout
    {
        get
        {
            trace.TraceVerbose("{0} get called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            // Every read also writes to the console, so each PSN read over JSON, which uses
            // myTimeSpan, is announced there.
            System.Console.WriteLine("DeviceStartup timeout read: " + myTimeSpan);
            return myTimeSpan;
        }
        set
        {
            trace.TraceVerbose("{0} set called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
            // As with ConfigureTimeout, the value must be strictly positive, so zero throws.
            if (value > new TimeSpan(0, 0, 0) /*sec*/)
            {
                // Only myTimeSpan changes. It is the timeout ReadPSN passes to the JSON ReadPsn
                // message.
                myTimeSpan = value;
                System.Console.WriteLine("DeviceStartup timeout: " + myTimeSpan);

            }
            else
            {
                trace.TraceError("DeviceStartup: Configure timeout does not allow negative ResponseTimeout: " + value);
                throw new InvalidDataException("DeviceStartup: Configure timeout does not allow negative ResponseTimeout.");
            }
        }
    }
#endregion public_methods

        // Public functions

#region public_new_methods

    /// <summary>
    /// Waits device to connect FUSE.
    /// </summary>
    /// <param name="deviceConnectionInfo">Device connection info</param>
    /// <param name="timeOut">Timeout time</param>
    /// <returns>DeviceConnections that include Fuse connections</returns>
    public DeviceConnections WaitDeviceReady(DeviceConnectionInfo deviceConnectionInfo, System.TimeSpan timeOut)
    {
        string portString = string.Empty;
        ConnectionIdEnum connectionIdEnum = ConnectionIdEnum.UNKNOWN;

        // Forwards an empty port string and ConnectionIdEnum.UNKNOWN, so any connection type
        // counts as a match. It asks for both the ready-indication wait and the optimized
        // boot-manager path.
        return WaitDeviceReady(portString, connectionIdEnum, timeOut, true, true);
    }
/// <summary>
    /// Waits device to connect FUSE.
    /// </summary>
    /// <param name="portString">Port Id</param>
    /// <param name="connectionType">Connection type</param>
    /// <returns>DeviceConnections that include Fuse connections</returns>
    public DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut)
    {
        // Forwards with both flags true, which means that requesting BOOTLOADER on a freshly
        // appearing bootloader connection returns null (see the flash-mode branch).
        return WaitDeviceReady(portString, connectionType, timeOut, true, true);
    }

    /// <summary>
    /// Waits device to connect FUSE.
    /// </summary>
    /// <param name="portString">Port Id</param>
    /// <param name="connectionType">Connection type</param>
    /// <returns>DeviceConnections that include Fuse connections</returns>
    public DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut, bool waitReadyIndication, bool optimzeBootMgr)
    {
        // Initialization is checked before release. Full release clears initialized, so a released
        // instance throws InvalidOperationException here, not ObjectDisposedException.
        if (!IsInitialized())
        {
            throw new InvalidOperationException("Not initialized.");
        }

        if (IsReleased())
        {
            throw new ObjectDisposedException(this.ToString());
        }
        trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

        bool connectionFound = false;
        // Set by any connection on the port, whatever its type. It decides whether the
        // wait-and-boot branch runs at all.
        bool isPrevConnectionFound = false;
        bool waitMtcReady = false;

        // Both timestamps start at method entry. startTime is reset once a connection appears, and
        // phase3Time only if a phase-3 wait runs.
        DateTime startTime = DateTime.Now;
        DateTime phase3Time = DateTime.Now;

        // The client is registered before it is asked for connections or presence events.
        fuseClient.FuseClientRegister();

        double value;
        string traceMsg;
        DeviceConnections deviceConnections = new DeviceConnections();

        trace.TraceVerbose("GetExistingConnections");
        // Takes the first snapshot of the port's connections. On the already-connected path this
        // same array feeds the connection-opening loop below.
        ConnectionInfo[] connectionInfos = fuseClient.GetExistingConnections(portString);
        System.Console.WriteLine("connectionInfos count:" + connectionInfos.Length);

        foreach (ConnectionInfo connectionInfo in connectionInfos)
        {
            isPrevConnectionFound = true;
            traceMsg = string.Format("WaitDeviceReady: portstring:{0}, Device has connections", portString);
            // trace to stdout
            HelperFunctions.AppendTraceText(traceMsg);
            // UNKNOWN matches any entry. The loop stops at the first match, but
            // isPrevConnectionFound is already set by then.
            if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
            {
                connectionFound = true; // device already exists
                traceMsg = string.Format("WaitDeviceReady: Expected connection found" + connectionType);
                // trace to stdout
                HelperFunctions.AppendTraceText(traceMsg);
                break;
            }
        }
        // The whole wait-and-boot branch runs only when the port had no connections at all. If
        // connections existed but none matched the requested type, the method skips ahead with
        // connectionFound false and returns an empty DeviceConnections.
        if (!isPrevConnectionFound) // No existing connection found on fuse
        {
            if (waitReadyIndication)
            {
                // This flag is set only here, so the ISI ready-indication wait happens only for a
                // device that appeared during this call and only when the caller asked for it.
                waitMtcReady = true;
            }
            // Registration to presences brackets the wait, so the client receives appearance
            // events only while eventWait runs.
            fuseClient.RegisterToProductPresences();
            traceMsg = string.Format("WaitDeviceReady: portstring:{0}, Device has no connections, waiting...", portString);
            // trace to stdout
            HelperFunctions.AppendTraceText(traceMsg);

            // waits certain time connection to come up, returns true if this happens and not the wait timeout is occured
            connectionFound = fuseClient.eventWait(portString, connectionType, timeOut, optimzeBootMgr);
            // Unregisters straight after the first wait; the bootloader branch registers again for
            // its own wait.
            fuseClient.UnRegisterFromProductPresences();

            // Restarts the clock, so the phase timings measure from when the connection appeared,
            // not from method entry.
            startTime = DateTime.Now;
            // Cleared so that a timed-out wait skips the bootloader loop entirely.
            connectionInfos = null; // clear
            if (connectionFound)  // connection came up within timeout
            {
                traceMsg = string.Format("WaitDeviceReady: portstring:{0}, Device has connections", portString);
                // trace to stdout
                HelperFunctions.AppendTraceText(traceMsg);
                connectionInfos = fuseClient.GetExistingConnections(portString);
            }
            if (connectionInfos != null) // connection exists
            {

                foreach (ConnectionInfo connectionInfo in connectionInfos)
                {
                    // The flag is reset for every entry, so after the loop it reflects only the
                    // last entry or the bootloader handling. The re-scan after the branch
                    // recomputes it anyway.
                    connectionFound = false; // reset for boot via mgr case
                    if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
                    {
                        connectionFound = true;

                        value = startTime.GetTimeSpan(); // ms
                        traceMsg = string.Format("WaitDeviceReady: DeviceStartup phase1 (connection found) time:{0}ms", value);
                        // trace to stdout
                        HelperFunctions.AppendTraceText(traceMsg);
                    }

                    // A bootloader connection is driven forward whatever type was requested,
                    // because the device has to leave it before other connections come up.
                    if (connectionInfo.ConnectionType == ConnectionIdEnum.BOOTLOADER)
                    {
                        FuseLib.DtlConnection dtlConnectionLoaderMgr;
                        IChiConnection connection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionLoaderMgr);
                        traceMsg = string.Format("WaitDeviceReady: FLASH/Boot mgr connection found");
                        trace.TraceVerbose(traceMsg);
                        // trace to stdout
                        HelperFunctions.AppendTraceText(traceMsg);

                        // The JSON messaging wrapper exists only to send bootloader commands and
                        // is released once they are done.
                        IJsonMessaging jsonConnection = JsonMessaging.CreateInstance(connection);
                        jsonConnection.Initialize();
                        BootLoaderCommands bootLoaderCommands = new BootLoaderCommands(jsonConnection);
                        // If NCSD was requested, a single ContinueBoot with a 100 ms timeout sends
                        // the device on its way.
                        if (connectionType == ConnectionIdEnum.NCSD)
                        {
                            traceMsg = string.Format("WaitDeviceReady: Go to NCSD connection..boost startup");
 trace.TraceVerbose(traceMsg);
                            // trace to stdout
                            HelperFunctions.AppendTraceText(traceMsg);
                            bootLoaderCommands.ContinueBoot(new TimeSpan(0, 0, 0, 0, 100));
                        }
                        else if (connectionType != ConnectionIdEnum.BOOTLOADER) // Boot via boot manager
                        {
                            // Any other non-bootloader type either gets MmosStartCommand (100 ms)
                            // or no command at all. In both cases connectionFound stays as the
                            // type match set it, so the phase-3 wait usually follows.
                            if (optimzeBootMgr)
                            {
                                bootLoaderCommands.MmosStartCommand(new TimeSpan(0, 0, 0, 0, 100));
                                traceMsg = string.Format("WaitDeviceReady: Connect to Boot mgr to continue boot immediately");
                                trace.TraceVerbose(traceMsg);
                            }
                            else
                            {
                                traceMsg = string.Format("WaitDeviceReady: Boot via boot manager, but boot not optimized");
                                trace.TraceVerbose(traceMsg);
                            }
                            // trace to stdout
                            HelperFunctions.AppendTraceText(traceMsg);
                        }
                        else //go to flash mode
                        {
                            // BOOTLOADER was requested. With optimzeBootMgr true the method sends
                            // MmosStartCommand and returns null, so callers of that combination
                            // must handle a null result.
                            if (optimzeBootMgr)
                            {
                                bootLoaderCommands.MmosStartCommand(new TimeSpan(0, 0, 0, 0, 100));
                                traceMsg = string.Format("WaitDeviceReady: Connect to Boot mgr to continue boot immediately");
                                trace.TraceVerbose(traceMsg);

                                // trace to stdout
                                HelperFunctions.AppendTraceText(traceMsg);

                                // Returns before the release step, the presence re-registration
                                // and the connection-opening loop.
                                return null;
                            }

                            // Marks the connection as found so the phase-3 wait is skipped,
                            // because the device is expected to stay in flash mode.
                            connectionFound = true; // it was found, but now when power on for PSN fetch, then goes out from flashmode
                            traceMsg = string.Format("Product in flash mode: User wants to go there, Chi reads PSN, device remain in Flash mode.");
                            trace.TraceVerbose(traceMsg);
                            // trace to stdout
                            HelperFunctions.AppendTraceText(traceMsg);

                            // The order matters: timeouts disabled (200 ms), a reboot into the
                            // phone-info application (2 s), the PSN read (200 ms), then
                            // ContinueBoot (100 ms).
                            bootLoaderCommands.DisableTimeouts(new TimeSpan(0, 0, 0, 0, 200)); // Increases timeouts from ACID side
                            bootLoaderCommands.RebootToPhoneInfoAppReq(new TimeSpan(0, 0, 0, 2));
                            string serial_number = bootLoaderCommands.ReadPsn(new TimeSpan(0, 0, 0, 0, 200));
                            bootLoaderCommands.ContinueBoot(new TimeSpan(0, 0, 0, 0, 100));
                            traceMsg = string.Format("Product in flash mode: PSN:" + serial_number);
                            trace.TraceVerbose(traceMsg);
                            // trace to stdout
                            HelperFunctions.AppendTraceText(traceMsg);
                        }
                        // Phase 2 is measured from the reset startTime, so it covers the
                        // bootloader commands only.
                        value = startTime.GetTimeSpan();
                        traceMsg = string.Format("DeviceStartup phase2 (go out from flash mode) time:{0}ms", value);
                        // trace to stdout
                        HelperFunctions.AppendTraceText(traceMsg);
                        jsonConnection.Release();

                        // Registration is renewed whether or not a wait follows, and is removed
                        // again after the optional wait.
                        fuseClient.RegisterToProductPresences();

                        if (!connectionFound)
                        {
                            traceMsg = string.Format("WaitDeviceReady: Wait Device to get connections active");
                            // trace to stdout
                            HelperFunctions.AppendTraceText(traceMsg);
                            phase3Time = DateTime.Now;
                            // The second wait passes false for the optimize flag and uses the
                            // caller's full timeout again, so the worst case is about twice
                            // timeOut plus the command timeouts.
                            connectionFound = fuseClient.eventWait(portString, connectionType, timeOut, false);

                            value = phase3Time.GetTimeSpan(); // ms
                            traceMsg = string.Format("WaitDeviceReady: DeviceStartup phase3: connection is now up) time:{0}ms", value);
                            // trace to stdout
                            HelperFunctions.AppendTraceText(traceMsg);
                            // Resetting here makes phase 4 measure only the time spent waiting for
                            // the ISI indication.
                            phase3Time = DateTime.Now;
                        }
                        fuseClient.UnRegisterFromProductPresences();
                    }
                }
            }
            // A fresh snapshot decides the outcome of the whole branch. connectionFound is
            // recomputed from what exists now, and connectionInfos is replaced for the opening
            // loop.
            connectionFound = false;
            connectionInfos = fuseClient.GetExistingConnections(portString);
            foreach (ConnectionInfo connectionInfo in connectionInfos)
            {
                if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
                {
                    connectionFound = true;
                }
            }
        }
        // The Length check also covers a port that reported a match but whose array is empty.
        if (connectionFound && connectionInfos.Length > 0)
        {
            traceMsg = string.Format("WaitDeviceReady: Device connections found, count:{0}.", connectionInfos.Length);
            trace.TraceVerbose(traceMsg);
            // trace to stdout
            HelperFunctions.AppendTraceText(traceMsg);
            deviceConnections.portString = portString;
            // Every connection on the port is opened, not only the requested type, but at most one
            // per slot: the first ISI, the first of JSON/NCSD/BOOTLOADER, and the first DIAG. For
            // example, entries [BOOTLOADER, ISI, JSON] fill the JSON slot with BOOTLOADER and
            // ignore the later JSON.
            foreach (ConnectionInfo connectionInfo in connectionInfos)
            {
                if (deviceConnections.ChiIsiConnection == null && connectionInfo.ConnectionType == ConnectionIdEnum.ISI)
                {
                    FuseLib.DtlConnection dtlConnectionIsi;
                    deviceConnections.ChiIsiConnection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionIsi);
                    deviceConnections.dtlConnectionIsi = dtlConnectionIsi;
                }
                else if (deviceConnections.ChiJsonConnection == null && (connectionInfo.ConnectionType == ConnectionIdEnum.JSON || connectionInfo.ConnectionType == ConnectionIdEnum.NCSD || connectionInfo.ConnectionType == ConnectionIdEnum.BOOTLOADER))
                {
                    // The recorded type later steers ReadPSN between bootloader commands and the
                    // JSON ReadPsn message.
                    deviceConnections.JsonConnectionType = connectionInfo.ConnectionType;
                    FuseLib.DtlConnection dtlConnectionJson;
                    deviceConnections.ChiJsonConnection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionJson);
                    deviceConnections.dtlConnectionJson = dtlConnectionJson;
                }
                else if (deviceConnections.ChiDiagConnection == null && connectionInfo.ConnectionType == ConnectionIdEnum.DIAG)
                {
                    FuseLib.DtlConnection dtlConnectionDiag;
                    deviceConnections.ChiDiagConnection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionDiag);
                    deviceConnections.dtlConnectionDiag = dtlConnectionDiag;
                }
            }
        }
        // The indication wait needs four things: ISI was requested, the device appeared during
        // this call, the caller asked for the wait, and both ISI and JSON connections were opened.
        if (connectionType == ConnectionIdEnum.ISI)
        {
            if (waitMtcReady)
            {
                traceMsg = string.Format("WaitDeviceReady: ISI connection: Wait TestServer indications");
                trace.TraceVerbose(traceMsg);
                // trace to stdout
                HelperFunctions.AppendTraceText(traceMsg);

                if (deviceConnections.ChiIsiConnection != null && deviceConnections.ChiJsonConnection != null)
                {
                    IChiIsiMessaging isiMessaging = ChiIsiMessaging.CreateInstance(deviceConnections.ChiIsiConnection);
                    isiMessaging.Initialize();
                    try
                    {
                        IsiMessage isiMessage;
                        // Waits up to 20 s for one indication. Any exception, including a timeout,
                        // is caught and only logged, so the connections are returned either way.
                        isiMessage = isiMessaging.WaitInd(new TimeSpan(0, 0, 20));

                        System.Console.WriteLine("MessageID:" + isiMessage.MessageId);
                        System.Console.WriteLine("IsiDataLength:" + isiMessage.IsiDataLength);

                        // If no phase-3 wait ran, phase3Time still holds method entry, so this
                        // figure then spans the whole call.
                        value = phase3Time.GetTimeSpan(); // ms
                        traceMsg = string.Format("DeviceStartup phase4 start (MTC ready indication, MMOS ready) time: {0}ms  spent waiting indication", value);
                        trace.TraceVerbose(traceMsg);
                        // trace to stdout
                        HelperFunctions.AppendTraceText(traceMsg);

                        value = startTime.GetTimeSpan(); //ms

                        traceMsg = string.Format("DeviceStartup phase4, full boot time: (from flash mode to test server ready) time: {0}ms", value);
                        trace.TraceVerbose(traceMsg);
                        // trace to stdout
                        HelperFunctions.AppendTraceText(traceMsg);
                    }
                    catch (Exception)
                    {
                        traceMsg = string.Format("Indication wait Timeout Occured, no problems :-)");
                        trace.TraceVerbose(traceMsg);
                        // trace to stdout
                        HelperFunctions.AppendTraceText(traceMsg);
                    }
                    // Releases only the messaging wrapper; the underlying ISI connection stays in
                    // the result for the caller.
                    isiMessaging.Release();
                }
            }
        }
        // Slots can be null when a connection type was absent. The caller owns the opened
        // connections and can free them through ReleaseFuseConnection.
        return deviceConnections;
    }

    /// <summary>
    /// Waits device to connect FUSE.
    /// </summary>
    /// <param name="portId">Port Id</param>
    /// <param name="connectionType">Connection type</param>
    /// <returns>DeviceConnections that include Fuse connections</returns>
    public DeviceConnections WaitDeviceReady(int portId, ConnectionIdEnum connectionType, System.TimeSpan timeOut)
    {
        if (!IsInitialized())
        {
            throw new InvalidOperationException("Not initialized.");
        }

        if (IsReleased())
        {
            throw new ObjectDisposedException(this.ToString());
        }
        // Same flow as the port-string overload, except that entries are filtered by PortID. A
        // portId of 65535 matches every port, and the connection type is also passed to
        // GetExistingConnections.
        trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
        bool connectionFound = false;
        bool isPrevConnectionFound = false;
        bool waitMtcReady = false;

        DateTime startTime = DateTime.Now;
        DateTime phase3Time = DateTime.Now;

        fuseClient.FuseClientRegister();

        double value;
        DeviceConnections deviceConnections = new DeviceConnections();

        ConnectionInfo[] connectionInfos = fuseClient.GetExistingConnections(portId, connectionType);
        System.Console.WriteLine("connectionInfos count:" + connectionInfos.Length);

        foreach (ConnectionInfo connectionInfo in connectionInfos)
        {
            // Unlike the port-string overload, only entries on the requested port (or any port for
            // 65535) count as previous connections.
            if (connectionInfo.PortID == portId || portId == 65535)
            {
                isPrevConnectionFound = true;
            }

            if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
            {
                if (connectionInfo.PortID == portId || portId == 65535)
                {
                    connectionFound = true; // device already exists
                    break;
                }
            }
        }
        if (!isPrevConnectionFound) // No existing connection found on fuse
        {
            // Set unconditionally: this overload has no waitReadyIndication flag, so a freshly
            // appearing ISI device always gets the indication wait.
            waitMtcReady = true;
            fuseClient.RegisterToProductPresences();
            // The three-argument wait has no optimize flag.
            connectionFound = fuseClient.eventWait(portId, connectionType, timeOut); // waits certain time connection to come up, returns true if this happens and not the wait timeout is occured
            fuseClient.UnRegisterFromProductPresences();

            startTime = DateTime.Now;
            connectionInfos = null; // clear

            if (connectionFound)  // connection came up within timeout
            {
                connectionInfos = fuseClient.GetExistingConnections(portId, connectionType);
            }

            if (connectionInfos != null) // connection exists
            {
                foreach (ConnectionInfo connectionInfo in connectionInfos)
                {
                    connectionFound = false; // reset for boot via mgr case
                    if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
                    {
                        // Both the type and the port must match before phase 1 is logged.
                        if (connectionInfo.PortID == portId || portId == 65535)
                        {
                            connectionFound = true;

                            value = startTime.GetTimeSpan(); // ms
                            System.Console.WriteLine("DeviceStartup phase1 (connection found) time:{0}ms", value);
                        }
                    }

                    // Bootloader entries are handled here even if they sit on another port,
                    // because only the type is checked.
                    if (connectionInfo.ConnectionType == ConnectionIdEnum.BOOTLOADER)
                    {
                        FuseLib.DtlConnection dtlConnectionLoaderMgr;
                        IChiConnection connection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionLoaderMgr);
                        trace.TraceVerbose("Chi Json connection created for reset command.");
                        System.Console.WriteLine("Chi Json connection created for continue boot command.");

                        IJsonMessaging jsonConnection = JsonMessaging.CreateInstance(connection);
                        jsonConnection.Initialize();
                        BootLoaderCommands bootLoaderCommands = new BootLoaderCommands(jsonConnection);
                        if (connectionType == ConnectionIdEnum.NCSD)
                        {
                            trace.TraceVerbose("Go to NCSD connection..boost startup");
                            bootLoaderCommands.ContinueBoot(new TimeSpan(0, 0, 0, 0, 100));
                        }
                        else if (connectionType != ConnectionIdEnum.BOOTLOADER) // Boot via boot manager
                        {
                            // With no optimize flag, every requested type other than NCSD and
                            // BOOTLOADER gets MmosStartCommand.
                            bootLoaderCommands.MmosStartCommand(new TimeSpan(0, 0, 0, 0, 100));
                            trace.TraceVerbose("Product in flash mode: Chi fastens the boot!");
                            System.Console.WriteLine("Product in flash mode: Chi fastens the boot!");
                        }
                        else //go to flash mode
                        {
                            // Requesting BOOTLOADER here never returns null; the PSN sequence
                            // always runs and the device continues its boot.
                            connectionFound = true; // it was found, but now when power on for PSN fetch, then goes out from flashmode
                            trace.TraceVerbose("Product in flash mode: User wants to go there, Chi reads PSN, device remain in Flash mode.");
                            System.Console.WriteLine("Product in flash mode: User wants to go there, Chi reads PSN, device remain in Flash mode.");
                            bootLoaderCommands.DisableTimeouts(new TimeSpan(0, 0, 0, 0, 200)); // Increases timeouts from ACID side
                            bootLoaderCommands.RebootToPhoneInfoAppReq(new TimeSpan(0, 0, 0, 2));
                            string serial_number = bootLoaderCommands.ReadPsn(new TimeSpan(0, 0, 0, 0, 200));
                            bootLoaderCommands.ContinueBoot(new TimeSpan(0, 0, 0, 0, 100));
                            trace.TraceVerbose("Product in flash mode: PSN:" + serial_number);
                            System.Console.WriteLine("Product in flash mode: PSN:" + serial_number);
                        }
                        value = startTime.GetTimeSpan();
                        System.Console.WriteLine("DeviceStartup phase2 (go out from flash mode) time:{0}ms", value);
                        jsonConnection.Release();

                        fuseClient.RegisterToProductPresences();
                        if (!connectionFound)
                        {
                            System.Console.WriteLine("Wait Device to get connections:");
                            phase3Time = DateTime.Now;
              // Waits again with the caller's full timeout for the requested connection to appear.
              connectionFound = fuseClient.eventWait(portId, connectionType, timeOut);

                            value = phase3Time.GetTimeSpan(); // ms
                            System.Console.WriteLine("DeviceStartup phase3 start (next connection up after flash mode) time:{0}ms", value);
                            phase3Time = DateTime.Now;
                        }
                        fuseClient.UnRegisterFromProductPresences();
                    }
                }
            }
            connectionFound = false;
            // As in the other overload, a fresh snapshot decides the result and feeds the opening
            // loop.
            connectionInfos = fuseClient.GetExistingConnections(portId, connectionType);
            foreach (ConnectionInfo connectionInfo in connectionInfos)
            {
                if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
                {
                    if (connectionInfo.PortID == portId || portId == 65535)
                    {
                        connectionFound = true;
                    }
                }
            }
        }
        if (connectionFound && connectionInfos.Length > 0)
        {
            trace.TraceVerbose("{0} Device connections found, count:{1}.", System.Reflection.MethodBase.GetCurrentMethod().Name, connectionInfos.Length);
            foreach (ConnectionInfo connectionInfo in connectionInfos)
            {

                // If the first condition of a branch holds but the port does not match, the
                // else-if chain stops there, so that entry opens nothing and its slot stays null.
                if (deviceConnections.ChiIsiConnection == null && connectionInfo.ConnectionType == ConnectionIdEnum.ISI)
                {
                    if (connectionInfo.PortID == portId || portId == 65535)
                    {
                        FuseLib.DtlConnection dtlConnectionIsi;
                        deviceConnections.ChiIsiConnection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionIsi);
                        deviceConnections.dtlConnectionIsi = dtlConnectionIsi;
                        trace.TraceVerbose("Chi ISI connection created. Port ID:" + portId);
                    }
                }
                else if (deviceConnections.ChiJsonConnection == null && (connectionInfo.ConnectionType == ConnectionIdEnum.JSON || connectionInfo.ConnectionType == ConnectionIdEnum.NCSD || connectionInfo.ConnectionType == ConnectionIdEnum.BOOTLOADER))
                {
                    if (connectionInfo.PortID == portId || portId == 65535)
                    {
                        deviceConnections.JsonConnectionType = connectionInfo.ConnectionType;
                        FuseLib.DtlConnection dtlConnectionJson;
                        deviceConnections.ChiJsonConnection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionJson);
                        deviceConnections.dtlConnectionJson = dtlConnectionJson;
                        trace.TraceVerbose("Chi Json connection created. Port ID:" + portId);
                    }
                }
                else if (deviceConnections.ChiDiagConnection == null && connectionInfo.ConnectionType == ConnectionIdEnum.DIAG)
                {
                    if (connectionInfo.PortID == portId || portId == 65535)
                    {
                        FuseLib.DtlConnection dtlConnectionDiag;
                        deviceConnections.ChiDiagConnection = fuseClient.CreateFuseConnection(connectionInfo.Identifier, out dtlConnectionDiag);
                        deviceConnections.dtlConnectionDiag = dtlConnectionDiag;
                        trace.TraceVerbose("Chi Diag connection created. Port ID:" + portId);
                    }
                }
            }
        }

        // Same ISI indication handling as the port-string overload, but it reports only to the
        // console.
        if (connectionType == ConnectionIdEnum.ISI)
        {
            if (waitMtcReady)
            {
                if (deviceConnections.ChiIsiConnection != null && deviceConnections.ChiJsonConnection != null)
                {
                    IChiIsiMessaging isiMessaging = ChiIsiMessaging.CreateInstance(deviceConnections.ChiIsiConnection);
                    isiMessaging.Initialize();
                    try
                    {
                        IsiMessage isiMessage;
                        // Any exception during the 20 s wait is caught, so the returned
                        // connections do not depend on the indication arriving.
                        isiMessage = isiMessaging.WaitInd(new TimeSpan(0, 0, 20));

                        System.Console.WriteLine("MessageID:" + isiMessage.MessageId);
                        System.Console.WriteLine("IsiDataLength:" + isiMessage.IsiDataLength);

                        value = phase3Time.GetTimeSpan(); // ms
                        System.Console.WriteLine("DeviceStartup phase4 start (MTC ready indication, MMOS ready) time:{0}ms  spent waiting indication", value);

                        value = startTime.GetTimeSpan(); // ms

                        System.Console.WriteLine("DeviceStartup phase4, full boot time: (from flash mode to test server ready) time:{0}ms", value);
                    }
                    catch (Exception)
                    {
                        System.Console.WriteLine("Timeout Occured, no problems :-)");
                    }
                    isiMessaging.Release();
                }
            }
        }
        // May return a DeviceConnections with all slots null when nothing matched on the port.
        return deviceConnections;
    }

    /// <summary>
    /// Power off device with Json connection
    /// </summary>
    /// <param name="JsonConnection">JSON messaging connection.</param>
    /// <param name="timeOut">Timeout time.</param>
    public void PowerOffDevice(IChiConnection JsonConnection, System.TimeSpan timeOut)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);

       System.Console.WriteLine("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
        // Same as the overload that takes a mode, with DeviceMode.PowerOff fixed.
        fuseClient.WaitConnectionDown(JsonConnection, DeviceModeChange.DeviceMode.PowerOff, timeOut);
    }

    /// <summary>
    /// Changes device mode with Json connection
    /// </summary>
    /// <param name="JsonConnection">JSON messaging connection.</param>
    /// <param name="deviceMode">Device mode</param>
    /// <param name="timeOut">Timeout time.</param>
    public void PowerOffDevice(IChiConnection JsonConnection, DeviceModeChange.DeviceMode deviceMode, System.TimeSpan timeOut)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        trace.TraceInformation("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
        System.Console.WriteLine("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
        // The mode and timeout are passed straight to the client, which performs the mode change
        // and the wait.
        fuseClient.WaitConnectionDown(JsonConnection, deviceMode, timeOut);
    }

    /// <summary>
    /// Releases fuse connections
    /// </summary>
    /// <param name="connections">Device connections</param>
    public void ReleaseFuseConnection(ref DeviceConnections connections)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        // A null argument is ignored. Because the parameter is passed by ref, the client can
        // replace the caller's variable.
        if (connections != null)
        {
            fuseClient.ReleaseFuseConnection(ref connections);
        }
    }

    /// <summary>
    /// Releases fuse connection
    /// </summary>
    /// <param name="dtlConnection">Fuse connection</param>
    /// <param name="chiConnection">Chi connection</param>
    public void ReleaseFuseConnection(FuseLib.DtlConnection dtlConnection, IChiConnection chiConnection)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        // Passes both handles that CreateFuseConnection produced for a single connection to the
        // client.
        fuseClient.ReleaseFuseConnection(dtlConnection, chiConnection);
    }

    /// <summary>
    /// Reads device PSN number
    /// </summary>
    /// <param name="connections">Service/device connections</param>
    /// <param name="connectionType">Connection type</param>
    /// <returns></returns>
    public string ReadPSN(DeviceConnections connections, ConnectionIdEnum connectionType)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        // Stays empty when connections is null, when no usable slot exists, or when the JSON type
        // is none of the handled values.
        string serial_number = string.Empty;
        if (connections != null)
        {
            // The JSON path wins whenever a JSON slot exists and ISI was not requested. Otherwise
            // the ISI slot is used if present.
            if (connections.ChiJsonConnection != null && connectionType != ConnectionIdEnum.ISI)
            {
                IJsonMessaging jsonConnection = JsonMessaging.CreateInstance(connections.ChiJsonConnection);
                jsonConnection.Initialize();
                // A bootloader connection cannot answer the PSN request directly. It is rebooted
                // into the phone-info application (2 s), read (100 ms), and then sent on with
                // ContinueBoot, so the device leaves the bootloader.
                if (connections.JsonConnectionType == ConnectionIdEnum.BOOTLOADER)
                {
                    BootLoaderCommands bootLoaderCommands = new BootLoaderCommands(jsonConnection);
                    bootLoaderCommands.RebootToPhoneInfoAppReq(new TimeSpan(0, 0, 0, 2));
                    serial_number = bootLoaderCommands.ReadPsn(new TimeSpan(0, 0, 0, 0, 100));
                    trace.TraceVerbose("Product in flash mode: PSN:" + serial_number);
                    System.Console.WriteLine("Product in flash mode: PSN:" + serial_number);
                    bootLoaderCommands.ContinueBoot(new TimeSpan(0, 0, 0, 0, 100));
                    bootLoaderCommands = null;
                }
                else if (connections.JsonConnectionType == ConnectionIdEnum.JSON || connections.JsonConnectionType == ConnectionIdEnum.NCSD)
                {
                    Nokia.Chi.Connectivity.JsonMessaging.Messages.ReadPsn ReadPsnCommands = new Nokia.Chi.Connectivity.JsonMessaging.Messages.ReadPsn(jsonConnection);
                    // JSON and NCSD connections use the JSON ReadPsn message with the
                    // ResponseTimeout value.
                    serial_number = ReadPsnCommands.GetPsn(this.myTimeSpan);
                    System.Console.WriteLine("Read PSN over Json: PSN:" + serial_number);
                }

                // Only the wrapper is released; the connection itself stays with the caller.
                jsonConnection.Release();
            }
            else if (connections.ChiIsiConnection != null)
            {
                IChiIsiMessaging isiConnection = ChiIsiMessaging.CreateInstance(connections.ChiIsiConnection);
                isiConnection.Initialize();
                Nokia.Chi.Connectivity.Messaging.Messages.ReadPsn ReadPsnCommands = new Nokia.Chi.Connectivity.Messaging.Messages.ReadPsn(isiConnection);
                try
                {
                    // The first attempt allows 1 s. A TimeoutException triggers exactly one more 1
                    // s attempt, and a second timeout propagates to the caller.
                    serial_number = ReadPsnCommands.GetPsn(new TimeSpan(0, 0, 1));
                }
                catch (TimeoutException)
                {
                    serial_number = ReadPsnCommands.GetPsn(new TimeSpan(0, 0, 1));
                }
                System.Console.WriteLine("Read PSN over ISI: PSN:" + serial_number);
                isiConnection.Release();
            }
        }
        return serial_number;
     }

    /// <summary>
    /// Gets first existing connection from current definition
    /// </summary>
    /// <param name="portID">Port ID</param>
    /// <param name="connectionType">Connection type of TYPE_DESIGNATOR</param>
    /// <returns>First TYPE_DESIGNATOR connection from connection list of portID</returns>
    public ConnectionInfo GetExistingConnection(int portID, ConnectionIdEnum connectionType)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        // Passes straight through to the client after the state checks.
        return fuseClient.GetExistingConnection(portID, connectionType);
    }

    /// <summary>
    /// Gets first existing connection from current definition
    /// </summary>
    /// <param name="portString">Port string</param>
    /// <param name="connectionType">Connection type of TYPE_DESIGNATOR</param>
    /// <returns>First TYPE_DESIGNATOR connection from connection list of portString</returns>
    public ConnectionInfo GetExistingConnection(string portString, ConnectionIdEnum connectionType)
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        // Same as the integer overload, but keyed by port string.
        return fuseClient.GetExistingConnection(portString, connectionType);
    }

    /// <summary>
    /// Gets all existing connections. Multiple devices support.
    /// </summary>
    /// <returns>List of DeviceConnectionInfo</returns>
    public List<DeviceConnectionInfo> GetDeviceConnections()
    {
       if (!IsInitialized())
       {
           throw new InvalidOperationException("Not initialized.");
       }

       if (IsReleased())
       {
           throw new ObjectDisposedException(this.ToString());
       }
        List<DeviceConnectionInfo> rList = new List<DeviceConnectionInfo>();
        // Takes every connection on every port, so connections from several devices can be
        // grouped.
        ConnectionInfo[] infos = fuseClient.GetExistingConnections();

        foreach (ConnectionInfo connectionInfo in infos)
        {
            // The first connection always starts a group keyed by its PortString without the last
            // two characters. For example, a PortString of length 8 gives a 6-character key. A
            // PortString shorter than two characters makes Substring throw.
            if (rList.Count == 0)
            {
                DeviceConnectionInfo tmpInfo = new DeviceConnectionInfo();
                tmpInfo.PortString = connectionInfo.PortString.Substring(0, connectionInfo.PortString.Length - 2);
                tmpInfo.TypeDesignator = connectionInfo.TypeDesignator;
                tmpInfo.ConnectionList.Add(connectionInfo);
                rList.Add(tmpInfo);
            }
            else
            {
                // Find returns the first group whose key contains this connection's trimmed
                // prefix, so connections from the same device land in one group in arrival order.
                DeviceConnectionInfo tmpInfo = rList.Find(delegate(DeviceConnectionInfo rInfo)
                {
                   var portId = connectionInfo.PortString.Substring(0, connectionInfo.PortString.Length - 2);
                   return rInfo.PortString.Contains(portId);
                });

                if (tmpInfo != null)
                {
                    tmpInfo.ConnectionList.Add(connectionInfo);
                }
                else
                {
                    // If no group matched, this connection starts a new group with its own
                    // TypeDesignator.
                    DeviceConnectionInfo tmpInfo2 = new DeviceConnectionInfo();
                    tmpInfo2.PortString = connectionInfo.PortString.Substring(0, connectionInfo.PortString.Length - 1);
                    tmpInfo2.TypeDesignator = connectionInfo.TypeDesignator;
                    tmpInfo2.ConnectionList.Add(connectionInfo);
                    rList.Add(tmpInfo2);
                }
            }
        }
        // Empty when the client reports no connections.
        return rList;
    }



#endregion public_new_methods
}
}
