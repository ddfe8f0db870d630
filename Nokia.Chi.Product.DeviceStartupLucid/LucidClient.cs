using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.Chi.Product.DeviceStartupLucid;
using Nokia.Lucid;
using Nokia.Lucid.DeviceDetection;
using Nokia.Lucid.DeviceInformation;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Nokia.Chi.Product.DeviceStartupLucid
{


  /// <summary>
  /// Watches device presence changes and signals a waiting caller through a semaphore whose count
  /// never exceeds one.
  /// </summary>
  internal class LucidClient
  {
    // indication regarding device presence changes
    private Semaphore eventWaitSemaphore;
    private int indicationCount;
    ConnectionIdEnum connectionTypeWait = ConnectionIdEnum.ILLEGAL;
    int connectionPortIdWait = -2;
    private DeviceWatcher deviceWatcher;
    private string portStringWait = string.Empty;


    public LucidClient()
    {
      Console.WriteLine("Lucid client created");
      deviceWatcher = new DeviceWatcher();
      // Starts at zero with a maximum of one. Any number of change events before a wait collapse
      // into one pending signal, and the next eventWait consumes it.
      eventWaitSemaphore = new Semaphore(0, 1);
    }

    /// <summary>
    /// Adds listeners to get Device status changes.
    /// </summary>
    public void RegisterToProductPresences()
    {

      if (deviceWatcher != null)
      {
        deviceWatcher.DeviceChanged += OnDeviceChanged;
      }
    }

    /// <summary>
    /// Call this before LucidClientRelease. That method sets deviceWatcher to null, and this line
    /// would then throw NullReferenceException.
    /// </summary>
    public void UnRegisterFromProductPresences()
    {
      deviceWatcher.DeviceChanged -= OnDeviceChanged;
      Console.WriteLine("Device state change unregistered.");
    }

    /// <summary>
    /// Every change event releases the semaphore, whatever its path, action or type. The port
    /// string, type and port id stored by eventWait are not consulted here.
    /// </summary>
    private void OnDeviceChanged(object s, DeviceChangedEventArgs e)
    {
      Console.WriteLine("Device changed: {0}, \n\tAction={1}, \n\tType={2}", e.Path, e.Action, e.DeviceType);
      try
      {
        // Releasing an already signalled semaphore throws SemaphoreFullException. Swallowing it
        // keeps the count at one and keeps repeated events from throwing out of the handler.
        eventWaitSemaphore.Release();
      }
      catch (SemaphoreFullException)
      {
      }
    }


    /// <summary>
    /// Returns port strings, statuses, connection types and descriptions of the present port devices.
    /// </summary>
    public ConnectionInfo[] GetExistingConnections()
    {
      try
      {
        List<ConnectionInfo> tempItems = new List<ConnectionInfo>();
        DeviceInfoSet deviceInfoSet = new DeviceInfoSet();
        // Only Port devices are collected; every other device type is skipped.
        foreach (DeviceInfo device in deviceInfoSet.EnumeratePresentDevices())
        {
          if (device.DeviceType == DeviceType.Port)
          {
            ConnectionInfo connInfo = new ConnectionInfo();
            Console.WriteLine("Path={0}", device.Path);
            connInfo.PortString = device.Path;

            Console.WriteLine("\tPresent={0}", device.ReadStatus());
            connInfo.ConnectionStatus = device.ReadStatus();


            // ISI: mi_05, JSON: mi_04, NCSD: mi_02, DIAG: mi_06
            string matchingID = device.ReadMatchingDeviceId().ToLower(); // To avoid case error..

            // These are independent checks, so an id containing several of the substrings ends
            // with the last match: DIAG over NCSD over JSON over ISI. If none match,
            // ConnectionType keeps the value ConnectionInfo is constructed with.
            if (matchingID.Contains("mi_05"))
            {
              Console.WriteLine("ISI connection found");
              connInfo.ConnectionType = ConnectionIdEnum.ISI;
            }
            if (matchingID.Contains("mi_04"))
            {
              Console.WriteLine("JSON connection found");
              connInfo.ConnectionType = ConnectionIdEnum.JSON;
            }
            if (matchingID.Contains("mi_02"))
            {
              Console.WriteLine("NCSD connection found");
              connInfo.ConnectionType = ConnectionIdEnum.NCSD;
            }
            if (matchingID.Contains("mi_06"))
            {
              Console.WriteLine("DIAG connection found");
              connInfo.ConnectionType = ConnectionIdEnum.DIAG;
            }

            connInfo.DeviceDescription = device.ReadBusReportedDeviceDescription();

            tempItems.Add(connInfo);
          }

        }

        // The result holds fresh ConnectionInfo objects copied field by field, not the objects in
        // tempItems.
        ConnectionInfo[] resultConnections = new ConnectionInfo[tempItems.Count];

        for (int i = 0; i < tempItems.Count; i++)
        {
          resultConnections[i] = new ConnectionInfo();

          resultConnections[i].PortString = tempItems[i].PortString;
          resultConnections[i].ConnectionStatus = tempItems[i].ConnectionStatus;
          resultConnections[i].ConnectionType = tempItems[i].ConnectionType;
          resultConnections[i].DeviceDescription = tempItems[i].DeviceDescription;
        }

        return resultConnections;
      }
      catch (Exception e)
      {
        // Any failure surfaces as ArgumentException. Only the inner message is kept, appended with
        // no separator.
        throw new ArgumentException("Connection reading failed" + e.Message);
      }
    }

    /// <summary>
    /// Wrapper method for GetExistingConnections if PortString is given.
    /// </summary>
    /// <param name="portString">Portstring on which to wait for the connection</param>
    /// <returns>Available port connection from the device.</returns>
    public ConnectionInfo[] GetExistingConnections(string portString)
    {

      throw new Exception(" ConnectionInfo[] GetExistingConnections NOT YET IMPLEMENTED ");
    }

    /// <summary>
    /// Wrapper method for GetExistingConnections if port string and ConnectionID are given.
    /// </summary>
    /// <param name="portString">Port string of the connection</param>
    /// <param name="connectionType">Type of the connection to wait for</param>
    /// <returns>Available port connection from the device</returns>
    public ConnectionInfo GetExistingConnection(string portString, ConnectionIdEnum connectionType)
    {
      throw new Exception("GetExistingConnections(ConnectionInfo) NOT YET IMPLEMENTED ");
    }

    /// <summary>
    /// Wait that test server connection is down.
    /// </summary>
    /// <param name="JsonConnection">JSON interface connection that is monitored</param>
    /// <param name="timeSpan">How long to wait</param>
    /// <returns>information if the connection was down</returns>
    public bool WaitConnectionDown(IChiConnection JsonConnection, System.TimeSpan timeSpan)
    {
      throw new Exception(" bool WaitConnectionDown NOT YET IMPLEMENTED ");
    }

    /// <summary>
    /// Description : Creates and initializes one Chi Lucid port
    /// </summary>
    /// <param name="portString">port portString</param>
    /// <returns>Initialized Chi Lucid port</returns>
    public IChiConnection CreateLucidConnection(string portString)
    {
      // Initialize runs before returning, so the caller gets a connection that is already
      // initialized.
      IChiLucidConnection chiLucidInterface = ChiLucidConnection.CreateInstance(portString);
      chiLucidInterface.Initialize();
      return (IChiConnection)chiLucidInterface;
    }

    /// <summary>
    /// Description:
    /// Stores the port string and connection type to wait for and waits for a device indication
    /// until the given timeout expires.
    /// </summary>
    /// <param name="portString">Port string to monitor</param>
    /// <param name="connectionType">Connection type to monitor</param>
    /// <param name="timeOut">Time to wait for the indication</param>
    /// <param name="optimizeBoot"></param>
    public bool eventWait(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut, bool optimizeBoot)
    {
      // Returns true if a device change signal is taken within timeOut, false on timeout.
      // optimizeBoot selects a stored port id of -1, otherwise 65535.
      indicationCount += 1;
      portStringWait = portString;
      if (optimizeBoot)
      {
        connectionPortIdWait = -1;

      }
      else
      {
        connectionPortIdWait = 65535;
      }
      connectionTypeWait = connectionType;
      Console.WriteLine("eventWait: indicationCount:{0}", indicationCount);
      // The semaphore is not reset first, so a signal left by an earlier event satisfies this wait
      // at once.
      bool result = eventWaitSemaphore.WaitOne(timeOut);
      return result;
    }

    /// <summary>
    /// Release the connections from lucid layer.
    /// </summary>
    /// <param name="chiLucidConnection" >Connection that should be released.</param>
    public void ReleaseLucidConnection(IChiLucidConnection chiLucidConnection)
    {
      if (chiLucidConnection != null)
      {
        chiLucidConnection.Release();
      }
    }

    /// <summary>
    /// Call this method when clearing the connections..
    /// </summary>
    public void LucidClientRelease()
    {
      // After disposal, both eventWait and OnDeviceChanged throw ObjectDisposedException. The
      // handler's catch does not cover that, so unregister before calling this.
      eventWaitSemaphore.Dispose();
      deviceWatcher = null;
    }

  }
}
