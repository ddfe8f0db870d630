using Nokia.Chi.Connectivity;
using System;
using System.Collections.Generic;

namespace Nokia.Chi.Product.DeviceStartupLucid
{
  /// <summary>
  /// Values are fixed and not contiguous: 1 and 3 are unused, and UNKNOWN and ILLEGAL sit near the
  /// top of the 16-bit range. Casting an arbitrary integer to this enum can give a value with no
  /// named member.
  /// </summary>
  public enum ConnectionIdEnum
  {
    FLASH = 0,
    /// <summary>
    /// NCSD and JSON share the ChiJsonConnection slot of DeviceConnections, and JsonConnectionType
    /// tells them apart.
    /// </summary>
    NCSD = 2,
    JSON = 4,
    ISI = 5,
    DIAG = 6,
    /// <summary>
    /// The default for every connection type field here. As a WaitDeviceReady argument, it means
    /// any connection type on the device is accepted.
    /// </summary>
    UNKNOWN = 65535,
    /// <summary>
    /// Declared after UNKNOWN but numerically smaller, so sorting by value puts it first.
    /// </summary>
    ILLEGAL = 65520
  }

  /// <summary>
  /// Interface for class responsible for basic functionality of device startup..
  /// </summary>
  public interface IChiDeviceStartupLucid : IInitializable, IReleasable
  {
    /// <summary>
    /// Timeout value for waiting the device.
    /// </summary>
    System.TimeSpan ConfigureTimeout { get; set; }
    /// <summary>
    /// Separate from ConfigureTimeout. The WaitDeviceReady overloads also take their own timeout
    /// argument on each call.
    /// </summary>
    System.TimeSpan ResponseTimeout { get; set; }


    /// <summary>
    /// Method that waits for the device to power on, and returns the connections that were found.
    /// Any port string and any connection type are accepted.
    /// </summary>
    /// <param name="deviceConnectionInfo">Device connection information</param>
    /// <param name="timeOut">Timeout used for waiting</param>
    /// <returns>Device connections that were found.</returns>
    DeviceConnections WaitDeviceReady(DeviceConnectionInfo deviceConnectionInfo, System.TimeSpan timeOut);

    /// <summary>
    /// Method that waits for the device to boot to normal mode (CONFIGURED).
    /// Use this method when type designator of the device is unknown.
    /// </summary>
    /// <param name="portString">Port string used to identify expected device, if empty, any connection on valid type is accepted</param>
    /// <param name="connectionType">Connection type of the expected device</param>
    /// <param name="timeOut">Timeout to wait</param>
    /// <returns>Device connections that were found.</returns>
    DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut);

    /// <summary>
    /// Method that waits for the device to boot to normal mode (CONFIGURED).
    /// Use this method when type designator of the device is unknown.
    /// </summary>
    /// <param name="portString">Port string used to identify expected device, if empty, any connection on valid type is accepted</param>
    /// <param name="connectionType">Connection type used to identify expected device, if UNKNOWN any connection type on device is accepted</param>
    /// <param name="timeOut">Timeout to wait</param>
    /// <param name="waitReadyIndication">true=waits wait-device-ready indications, false=wait only that required connections are present</param>
    /// <param name="optimzeBootMgr">true=optimize boot to connect new devices ASAP without waiting for valid target </param>
    /// <returns>Device connections that were found.</returns>
    DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, System.TimeSpan timeOut, bool waitReadyIndication, bool optimzeBootMgr);

    /// <summary>
    /// Method to get an existing connection from the device, based on the portString and connectionType parameters
    /// </summary>
    /// <param name="portString">Port string containing the portname of the wanted connection.</param>
    /// <param name="connectionType">Type of the connection (ConnectionIdEnum) where the connection is made.</param>
    /// <returns>ConnectionInfo type including the connection.</returns>
    ConnectionInfo GetExistingConnection(string portString, ConnectionIdEnum connectionType);

    /// <summary>
    /// Method to get a list of existing devices on the system with all connections that were found.
    /// </summary>
    /// <returns>List is returned that includes the device information</returns>
    List<DeviceConnectionInfo> GetDeviceConnections();

    /// <summary>
    /// Method to release the connections from the memory - lower layers connects etc.
    /// </summary>
    /// <param name="connections">DeviceConnections structure where the connections are included in.</param>
    void ReleaseLucidConnection(ref DeviceConnections connections);

    /// <summary>
    /// Method to power off the device.
    /// </summary>
    /// <param name="JsonConnection">The connection where the power off message is targeted.</param>
    /// <param name="timeOut">The timeout for Power off response wait.</param>
    void PowerOffDevice(IChiConnection JsonConnection, System.TimeSpan timeOut);


    /// <summary>
    /// This method reads the psn from the connected device.
    /// </summary>
    /// <param name="connections">Device port connections where the psn is requested.</param>
    /// <param name="connectionType">Type of the connection (ConnectionIdEnum) that should be used to read psn.</param>
    /// <returns>Returns the device psn in string format.</returns>
    string ReadPSN(DeviceConnections connections, ConnectionIdEnum connectionType);

  }
}
