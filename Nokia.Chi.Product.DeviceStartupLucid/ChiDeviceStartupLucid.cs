using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi.Product.DeviceStartupLucid;
using Nokia.Lucid.DeviceDetection;
using Nokia.Lucid.DeviceInformation;
using Nokia.Marvin.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Nokia.Chi.Product.DeviceStartupLucid
{
  /// <summary>
  /// Class responsible for control the device startup.
  /// </summary>

  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Class behaviour is SW Utility.")]
  public class ChiDeviceStartupLucid : IChiDeviceStartupLucid
  {
    //fields
    private System.TimeSpan myTimeout = new TimeSpan(0, 0, 5); // default value used by CHI Client (not per given by interface contract)
    /// <summary>
    /// This is the backing value of ResponseTimeout. The ConfigureTimeout setter also writes it.
    /// </summary>
    private System.TimeSpan myTimeSpan = new TimeSpan(0, 0, 5); // default value used by CHI Client (not per given by interface contract)
    #region singletonDeclarations

    /// <summary>
    /// Counts CreateInstance calls not yet matched by Release. It only changes while the lock is
    /// held and never drops below zero.
    /// </summary>
    private int ReferenceCount { get; set; }
    /// <summary>
    /// The shared instance. It is cleared when the last reference is released, so the next
    /// CreateInstance builds a new one.
    /// </summary>
    private static ChiDeviceStartupLucid ChiDeviceStartupInstances;

    private bool released = false;
    private bool initialized = false;

    private static readonly object ChiDeviceStartupInstancesFlagLock;

    #endregion singletonDeclarations

    private MarvinTraceSource trace;

    /// <summary>
    /// class constructor, creates the lock and the singleton instance
    /// </summary>
    static ChiDeviceStartupLucid()
    {
      // The lock is created here because it is static readonly; CreateInstance and ReleaseInstance
      // both wait on it.
      ChiDeviceStartupInstancesFlagLock = new object();
      if (ChiDeviceStartupInstances == null)
      {
        // The instance is created eagerly with a count of 0, so the first CreateInstance call
        // brings the count to 1.
        ChiDeviceStartupInstances = new ChiDeviceStartupLucid();
      }
    }

    /// <summary>
    /// Protected, so instances come only from CreateInstance or from subclasses.
    /// </summary>
    protected ChiDeviceStartupLucid()
    {
      MethodBase mi = MethodBase.GetCurrentMethod();
      trace = new MarvinTraceSource(mi.DeclaringType.Namespace);
      trace.TraceVerbose(string.Format("{0} being initialized.", mi.Name));
      trace.TraceVerbose(string.Format("Version of {0}.dll is {1}.", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString()));
      // The logged count is ReferenceCount + 1. For a fresh instance that is 1, the count after
      // the first CreateInstance.
      trace.TraceVerbose("{0} called, instance count:{1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ReferenceCount + 1);
    }

    public static IChiDeviceStartupLucid CreateInstance()
    {
      // Waits at most 5000 ms for the lock, then throws SimultaneousResourceHandlingException
      // instead of blocking.
      if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
      {
        throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
      }
      try
      {
        if (ChiDeviceStartupInstances == null)
        {
          ChiDeviceStartupInstances = new ChiDeviceStartupLucid();
        }
        ChiDeviceStartupInstances.ReferenceCount++;

        return ChiDeviceStartupInstances;
      }
      finally
      {
        // The lock is released even if construction throws.
        Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
      }
    }

    private LucidClient LucidClient;

    public void Initialize()
    {
      // A released object cannot be initialized again. For an initialized object the call is a
      // no-op.
      if (IsReleased() == true)
      {
        throw new System.ObjectDisposedException(ToString());
      }

      if (IsInitialized() == true)
      {
        return;
      }


      // The client exists only after Initialize, which is why every public operation checks
      // IsInitialized first.
      this.LucidClient = new LucidClient();
      this.initialized = true;
    }


    internal virtual bool IsReleased()
    {
      return released;
    }

    internal virtual bool IsInitialized()
    {
      return initialized;
    }

    /// <summary>
    /// Each call drops one reference. Resources are freed only when the count reaches 0 and
    /// releasing is true.
    /// </summary>
    protected virtual void Release(bool releasing)
    {
      if (IsReleased() == true)
      {
        return;
      }
      // The count is decremented before the check below, so the last holder's call is the one that
      // reaches zero.
      ReleaseInstance();

      if (trace != null)
      {
        trace.TraceVerbose("{0} called, instance count:{1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ReferenceCount);
      }

      if (ReferenceCount <= 0)
      {

        if (releasing == true)
        {
          //Close tracing
          trace.Close();
          trace = null;

          this.LucidClient.LucidClientRelease();
          this.LucidClient = null;


          released = true;
          initialized = false;
          // Cleared so that a later CreateInstance returns a new instance; this one stays
          // released.
          ChiDeviceStartupInstances = null;
        }
      }

    }

    private static void ReleaseInstance()
    {
      if (!Monitor.TryEnter(ChiDeviceStartupInstancesFlagLock, 5000))
      {
        throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
      }
      // The count is floored at zero, so surplus Release calls cannot make it negative.
      if (ChiDeviceStartupInstances.ReferenceCount > 0)
      {
        ChiDeviceStartupInstances.ReferenceCount -= 1;
      }
      Monitor.Exit(ChiDeviceStartupInstancesFlagLock);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Review ok.")]
    public void Release()
    {
      if (IsReleased() == true)
      {
        return;
      }

      // Release before Initialize throws. A repeated Release after the final one returns silently.
      if (IsInitialized() == false)
      {
        throw new System.InvalidOperationException("Not initialized.");
      }


      trace.TraceVerbose("{0} called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
      Release(true);
      GC.SuppressFinalize(this);

      return;
    }

    /// <summary>
    /// Device initialization timeout, which exists internally in ChiDeviceStartup object
    /// </summary>
    public System.TimeSpan ConfigureTimeout
    {
      get
      {
        trace.TraceVerbose("{0} get called.", MethodInfo.GetCurrentMethod().Name);
        trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
        return myTimeout;
      }
      set
      {
        trace.TraceVerbose("{0} set called.", MethodInfo.GetCurrentMethod().Name);
        trace.TraceWarning("This method will be removed in future. Use ResponseTimeout instead, which is TimeSpan!!");
        // The value must be strictly positive. TimeSpan.Zero is also rejected with
        // InvalidDataException.
        if (value > new TimeSpan(0, 0, 0))
        {
          myTimeout = value;
          // Setting ConfigureTimeout also overwrites ResponseTimeout. Setting ResponseTimeout
          // leaves ConfigureTimeout unchanged.
          myTimeSpan = value; // Use the same value. 

          trace.TraceVerbose("Device Startup Timeout: " + myTimeout);
          Console.WriteLine("Device Startup timeout: " + myTimeout);
        }
        else
        {
          trace.TraceError("Device Startup: Configure timeout does not allow negative ConfigureTimeout: " + value);
          throw new InvalidDataException("Device Startup: Configure timeout does not allow negative ConfigureTimeout.");
        }
      }
    }

    /// <summary>
    /// Device initialization timeout, which exists internally in ChiDeviceStartup object
    /// </summary>
    public System.TimeSpan ResponseTimeout
    {
      get
      {
        trace.TraceVerbose("{0} get called.", System.Reflection.MethodBase.GetCurrentMethod().Name);
        Console.WriteLine("DeviceStartup timeout read: " + myTimeSpan);
        return myTimeSpan;
      }
      set
      {
        trace.TraceVerbose("{0} set called.", MethodInfo.GetCurrentMethod().Name);
        // Strictly positive only: zero and negative values throw InvalidDataException.
        if (value > new TimeSpan(0, 0, 0))
        {
          myTimeSpan = value;
          Console.WriteLine("DeviceStartup timeout: " + myTimeSpan);
        }
        else
        {
          trace.TraceError("DeviceStartup: Configure timeout does not allow negative ResponseTimeout: " + value);
          throw new InvalidDataException("DeviceStartup: Configure timeout does not allow negative ResponseTimeout.");
        }
      }
    }


    /// <summary>
    /// Waits device to be ready for writing or reading. Any port string and any connection type are accepted.
    /// </summary>
    /// <param name="deviceConnectionInfo">DeviceStartup information</param>
    /// <param name="timeOut">Time to wail the ready connection.</param>
    /// <returns>Returns device DeviceConnections</returns>
    public DeviceConnections WaitDeviceReady(DeviceConnectionInfo deviceConnectionInfo, System.TimeSpan timeOut)
    {
      // The empty port string routes the call to the branch that opens connections from every
      // interface found.
      string portString = string.Empty;
      ConnectionIdEnum connectionType = ConnectionIdEnum.UNKNOWN;
      return WaitDeviceReady(portString, connectionType, timeOut, true, true);

    }
    public DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut)
    {
      // Both waiting for the ready indication and the boot manager measures default to on.
      return WaitDeviceReady(portString, connectionType, timeOut, true, true);
    }



    public DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut, bool waitReadyIndication, bool optimzeBootMgr)
    {

      // Release sets initialized to false, so a released object fails this check with
      // InvalidOperationException before the disposed check is reached.
      if (IsInitialized() == false)
      {
        throw new System.InvalidOperationException("Not initialized.");
      }

      if (IsReleased() == true)
      {
        throw new System.ObjectDisposedException(ToString());
      }

      var MethodBase = System.Reflection.MethodBase.GetCurrentMethod();
      trace.TraceInformation("{0} called.", MethodBase.Name);
      bool getTimeOutFlag = false;
      bool connectionFound = false;
      DateTime startTime = DateTime.Now;
      DateTime midTime = DateTime.Now;
      double deviceStartupTimeSpan;
      string traceText;
      DeviceConnections connections = new DeviceConnections();

      // Get all connections from device that have been found.
      trace.TraceVerbose("GetExistingConnections");
      // A snapshot taken at call time. The wait below runs only if this snapshot is empty.
      ConnectionInfo[] connectionInfos = LucidClient.GetExistingConnections();
      Console.WriteLine("connectionInfos count:" + connectionInfos.Length);

      // The basic idea of DeviceStartup is provide the connections based on TypeDesignator/PSN that system have found.
      // If you try to get next available, if wanted  device can't be found, another used may be found.
      if (portString != String.Empty)
      {
        // PortString is given to WIAT method, which means the TYPE and/or CONNECTION was given as parameters. 
        // This means, we should use spesific device. Systems can have many devices connected, but with
        // TypeDesignator or PortString, we can point out, what device connections we wan't to use.

        // Check connection that was given in the PortString.  
        foreach (ConnectionInfo connectionInfo in connectionInfos)
        {
          // Set by any existing connection, whatever its type or port. Waiting happens only when
          // no connection exists at all.
          getTimeOutFlag = true;
          traceText = string.Format("WaitDeviceReady: portstring:{0}, Device has connections", portString);
          HelperFunctions.AppendTraceText(traceText);

          // UNKNOWN matches every connection type.
          if (connectionType == ConnectionIdEnum.UNKNOWN || connectionInfo.ConnectionType == connectionType)
          {
            connectionFound = true;
            traceText = string.Format("WaitDeviceReady: Expected connection found" + connectionType);
            HelperFunctions.AppendTraceText(traceText);
            break;
          }
        }

        if (!getTimeOutFlag)
        {
          // Presence events are registered only for the duration of eventWait, so changes during
          // the wait are seen.
          LucidClient.RegisterToProductPresences();

          traceText = string.Format("WaitDeviceReady: portstring:{0}, Device has no connections, waiting...", portString);
          HelperFunctions.AppendTraceText(traceText);

          connectionFound = LucidClient.eventWait(portString, connectionType, timeOut, optimzeBootMgr);
          LucidClient.UnRegisterFromProductPresences();


          // Restarted so that the phase1 time is measured from the end of the wait.
          startTime = DateTime.Now;
          connectionInfos = null;
          //Get Bootmode information if data is received
          if (connectionFound == true)
          {
            traceText = string.Format("WaitDeviceReady: portstring:{0}, Device has connections", portString);
            HelperFunctions.AppendTraceText(traceText);

            connectionInfos = LucidClient.GetExistingConnections(portString);
          }

          if (connectionInfos != null)
          {
            foreach (ConnectionInfo bootInfo in connectionInfos)
            {
              connectionFound = false;

              if (connectionType == ConnectionIdEnum.UNKNOWN || bootInfo.ConnectionType == connectionType)
              {
                connectionFound = true;
                deviceStartupTimeSpan = HelperFunctions.GetTimeSpan(startTime);
                traceText = string.Format("WaitDeviceReady: DeviceStartup phase1 (connection found) time:{0}ms", deviceStartupTimeSpan);
                HelperFunctions.AppendTraceText(traceText);
              }
            }
          }
          // The result is recomputed from a fresh query for this port. The loop above only feeds
          // the trace.
          connectionFound = false;
          connectionInfos = LucidClient.GetExistingConnections(portString);
          foreach (ConnectionInfo bootInfo in connectionInfos)
          {
            if (connectionType == ConnectionIdEnum.UNKNOWN || bootInfo.ConnectionType == connectionType)
            {
              connectionFound = true;
            }
          }

        }
        // Connections are opened only when a matching connection exists. Otherwise an empty
        // DeviceConnections is returned.
        if (connectionFound && connectionInfos.Length > 0)
        {
          traceText = string.Format("WaitDeviceReady: Device connections found, count:{0}.", connectionInfos.Length);
          trace.TraceVerbose(traceText);
          HelperFunctions.AppendTraceText(traceText);

          connections.portString = portString;
          CreateConnections(connections, connectionInfos);
        }


        // The ISI step runs only when both an ISI and a JSON connection were opened; otherwise it
        // is skipped.
        if (connectionType == ConnectionIdEnum.ISI)
        {
          // FOR ISI devices, we must wait, that Test Server is ready to operate - writing/testing is otherwise
          // not possible
          traceText = string.Format("WaitDeviceReady: ISI connection: Wait TestServer indications");
          trace.TraceVerbose(traceText);

          HelperFunctions.AppendTraceText(traceText);

          if (connections.ChiIsiConnection != null && connections.ChiJsonConnection != null)
          {
            IChiIsiMessaging chiIsiMessageReceiver = ChiIsiMessaging.CreateInstance(connections.ChiIsiConnection);
            chiIsiMessageReceiver.Initialize();

            try
            {
              // midTime was taken at method entry, so this measures from entry, not from the end
              // of the wait.
              deviceStartupTimeSpan = HelperFunctions.GetTimeSpan(midTime);
              traceText = string.Format("DeviceStartup phase4 start (MTC ready indication, MMOS ready) time: {0}ms  spent waiting indication", deviceStartupTimeSpan);
              trace.TraceVerbose(traceText);
              HelperFunctions.AppendTraceText(traceText);

              deviceStartupTimeSpan = HelperFunctions.GetTimeSpan(startTime);
              traceText = string.Format("DeviceStartup phase4, full boot time: (from flash mode to test server ready) time: {0}ms", deviceStartupTimeSpan);
              trace.TraceVerbose(traceText);
              HelperFunctions.AppendTraceText(traceText);
            }

            catch (Exception e)
            {
              traceText = string.Format("Indication wait Timeout Occured, no problems :-)");
              trace.TraceVerbose(traceText);
              HelperFunctions.AppendTraceText(traceText);
            }

            // The receiver is released after the timing trace, whether or not the try block caught
            // an exception.
            chiIsiMessageReceiver.Release();
          }
        }

      }
      else
      {
        //portString == String.Empty, no pot given, thus give all ports


        CreateConnections(connections, connectionInfos);
      }



      // Members for connection types that were not found stay null.
      return connections;
    }

    /// <summary>
    /// Opens the ISI, JSON (or NCSD or flash) and DIAG connections of the given interfaces, the first of each type.
    /// </summary>
    /// <param name="connections">The connections to fill.</param>
    /// <param name="connectionInfos">The interfaces found.</param>
    private void CreateConnections(DeviceConnections connections, ConnectionInfo[] connectionInfos)
    {
      // The first interface of each type wins. Later interfaces of the same type are ignored.
      foreach (ConnectionInfo info in connectionInfos)
      {
        // ISI connection is used for initialization
        if (connections.ChiIsiConnection == null && info.ConnectionType == ConnectionIdEnum.ISI)
        {
          connections.ChiIsiConnection = LucidClient.CreateLucidConnection(info.PortString);
        }

        // JSON OR NCSD connection - NOT both!
        else if (connections.ChiJsonConnection == null && (info.ConnectionType == ConnectionIdEnum.JSON || info.ConnectionType == ConnectionIdEnum.NCSD || info.ConnectionType == ConnectionIdEnum.FLASH))
        {
          connections.JsonConnectionType = info.ConnectionType;
          connections.ChiJsonConnection = LucidClient.CreateLucidConnection(info.PortString);
        }

        // DIAG Connection (NT device)
        else if (connections.ChiDiagConnection == null && info.ConnectionType == ConnectionIdEnum.DIAG)
        {
          connections.ChiDiagConnection = LucidClient.CreateLucidConnection(info.PortString);
        }
      }
    }

    /// <summary>
    /// Method to power off the device
    /// </summary>
    /// <param name="JsonConnection">Connection where the close device message is sent</param>
    /// <param name="timeOut">Timeout to wait for a response</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "NOT implemented, NOT static yet.")]
    public void PowerOffDevice(IChiConnection JsonConnection, System.TimeSpan timeOut)
    {
      throw new Exception("NOT IMPELEMENTED YET");
    }

    /// <summary>
    /// Release the lucid connection that has been created.
    /// </summary>
    /// <param name="connections">DeviceConnections structure where is the connection info.</param>
    public void ReleaseLucidConnection(ref DeviceConnections connections)
    {
      if (!IsInitialized())
      {
        throw new System.InvalidOperationException("Not initialized.");
      }
      if (IsReleased())
      {
        throw new System.ObjectDisposedException(ToString());
      }

      // A null argument makes this a no-op.
      if (connections != null)
      {
        LucidClient.ReleaseLucidConnection((IChiLucidConnection)connections.ChiIsiConnection);
        LucidClient.ReleaseLucidConnection((IChiLucidConnection)connections.ChiJsonConnection);
        LucidClient.ReleaseLucidConnection((IChiLucidConnection)connections.ChiDiagConnection);
      }

      return;

    }

    /// <summary>
    /// Method to read the PSN
    /// </summary>
    /// <param name="connections"></param>
    /// <param name="connectionType"></param>
    /// <returns></returns>
    public string ReadPSN(DeviceConnections connections, ConnectionIdEnum connectionType)
    {

      throw new Exception("NOT IMPELEMENTED YET");
    }

    /// <summary>
    /// Method to get an existing connection from the device, based on the portString and connectionType parameters
    /// </summary>
    /// <param name="portString">Port string containing the portname of the wanted connection.</param>
    /// <param name="connectionType">Type of the connection (ConnectionIdEnum) where the connection is made.</param>
    /// <returns>ConnectionInfo type including the connection.</returns>
    public ConnectionInfo GetExistingConnection(string portString, ConnectionIdEnum connectionType)
    {
      if (IsInitialized() == false)
      {
        throw new System.InvalidOperationException("Not initialized.");
      }
      if (IsReleased())
      {
        throw new System.ObjectDisposedException(ToString());
      }

      return LucidClient.GetExistingConnection(portString, connectionType);
    }

    public List<DeviceConnectionInfo> GetDeviceConnections()
    {
      if (IsInitialized() == false)
      {
        throw new System.InvalidOperationException("Not initialized.");
      }
      if (IsReleased())
      {
        throw new System.ObjectDisposedException(ToString());
      }


      // Get all comports
      // create device info containers 
      // Get all portstrings from the device

      List<DeviceConnectionInfo> devices = new List<DeviceConnectionInfo>();

      ConnectionInfo[] connectionInfos = LucidClient.GetExistingConnections();
      foreach (ConnectionInfo info in connectionInfos)
      {


        // Connections are grouped into devices by a key cut from the port string.
        if (devices.Count == 0)
        {
          DeviceConnectionInfo deviceinfo = new DeviceConnectionInfo();
          // The key is the port string without its last two characters; a 6-character port string
          // keeps its first 4. Port strings shorter than two characters make Substring throw
          // ArgumentOutOfRangeException.
          deviceinfo.PortString = info.PortString.Substring(0, info.PortString.Length - 2);
          deviceinfo.ConnectionList.Add(info);
          devices.Add(deviceinfo);
        }

        else
        {
          // A connection joins the first device whose key contains its own port string trimmed by
          // two characters.
          DeviceConnectionInfo deviceConnectionList = devices.Find(rInfo => rInfo.PortString.Contains(info.PortString.Substring(0, info.PortString.Length - 2)));
          if (deviceConnectionList != null)
          {
            deviceConnectionList.ConnectionList.Add(info);
          }
          else
          {
            DeviceConnectionInfo deviceinfo = new DeviceConnectionInfo();
            deviceinfo.PortString = info.PortString.Substring(0, info.PortString.Length - 1);
            deviceinfo.ConnectionList.Add(info);
            devices.Add(deviceinfo);
          }
        }
      }
      return devices;
    }


  }
}
