using System;

namespace Nokia.Chi.Product.DeviceStartup
{
    using System.Collections.Generic;
    using Nokia.Chi.Connectivity;
    using DeviceMode = Nokia.Chi.Connectivity.JsonMessaging.Messages.DeviceModeChange.DeviceMode;
    using FuseLib;

    /// <summary>
    /// ConnectionIdEnum
    /// </summary>
    public enum ConnectionIdEnum
    {
        /// <summary>
        /// Flash connection
        /// </summary>
        FLASH = 0,

        /// <summary>
        /// Boot manager (bootloader) connection: the flash-mode connection
        /// </summary>
        BOOTLOADER = FLASH,

        /// <summary>
        /// NCSD connection
        /// </summary>
        NCSD = 2,

        /// <summary>
        /// JSON connection
        /// </summary>
        JSON = 4,

        /// <summary>
        /// ISI connection
        /// </summary>
        ISI = 5,

        /// <summary>
        /// Diagnostic protocol connection
        /// </summary>
        DIAG = 6,

        /// <summary>
        /// Unknow connection
        /// </summary>
        UNKNOWN = 0xFFFF,

        /// <summary>
        /// Illegal connection id
        /// </summary>
        ILLEGAL = 0xFFF0
    }
    
    /// <summary>
    /// Interface to manage UseLibAPI connections
    /// </summary>
    public interface IChiDeviceStartup : IInitializable, IReleasable
    {
        /// <summary>
        /// Get or set configure timeout
        /// </summary>
        TimeSpan ConfigureTimeout { get; set; }

        /// <summary>
        /// Get or set resolve timeout
        /// </summary>
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Configure device connections and wait for the device is ready with the specified timeout.
        /// </summary>
        DeviceConnections WaitDeviceReady(int portId, ConnectionIdEnum connectionType, TimeSpan timeOut);

        /// <summary>
        /// Configure device connections and wait for the device is ready with the specified timeout.
        /// </summary>
        DeviceConnections WaitDeviceReady(DeviceConnectionInfo deviceConnectionInfo, TimeSpan timeOut);

        /// <summary>
        /// WaitDeviceReady
        /// </summary>
        /// <param name="portString">portString</param>
        /// <param name="connectionType">connectionType</param>
        /// <param name="timeOut">timeOut</param>
        /// <returns>DeviceConnections</returns>
        DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, TimeSpan timeOut);

        /// <summary>
        /// Configure device connections and wait for the device is ready with the specified timeout.
        /// </summary>
        /// <param name="portString">The port name of the device to be connected.</param>
        /// <param name="connectionType">The connection type to create.</param>
        /// <param name="timeOut">The timeout value.</param>
        /// <param name="waitReadyIndication">Whether to wait for the ready_indication message.</param>
        /// <param name="optimzeBootMgr">Whether to take extensive measures to gain control of the boot mode.</param>
        /// <exception cref="Nokia.Chi.Connectivity.ConnectivityException">Thrown on failure.</exception>
        /// <returns>A collection of connections instances.</returns>
        DeviceConnections WaitDeviceReady(string portString, ConnectionIdEnum connectionType, TimeSpan timeOut, bool waitReadyIndication, bool optimzeBootMgr);

        /// <summary>
        /// Retrieve the connection item of the specified port
        /// </summary>
        /// <param name="portID">COM port ID of the specified port</param>
        /// <param name="connectionType">The connection type</param>
        /// <returns>The connection item instance if exists; otherwise, null</returns>
        ConnectionInfo GetExistingConnection(int portID, ConnectionIdEnum connectionType);

        /// <summary>
        /// Retrieve the connection item of the specified port
        /// </summary>
        /// <param name="portString">COM port name of the specified port</param>
        /// <param name="connectionType">The connection type</param>
        /// <returns>The connection item instance if exists; otherwise, null</returns>
        ConnectionInfo GetExistingConnection(string portString, ConnectionIdEnum connectionType);

        /// <summary>
        /// Get all device connections
        /// </summary>
        /// <returns>The list of device connections</returns>
        List<DeviceConnectionInfo> GetDeviceConnections();

        /// <summary>
        /// Release connections created by ConfigureDeviceConnections
        /// </summary>
        /// <param name="connections">The reference to DeviceConnections instance</param>
        void ReleaseFuseConnection(ref DeviceConnections connections);

        /// <summary>
        /// Release all connections created by ConfigureDeviceConnections
        /// </summary>
        void ReleaseFuseConnection(DtlConnection dtlConnection, IChiConnection chiConnection);

        /// <summary>
        /// Switch device from Flash Mode to Normal Mode
        /// </summary>
        /// <param name="JsonConnection">The initialized JSON connection</param>
        /// <param name="timeOut">Time out value</param>
        void PowerOffDevice(IChiConnection JsonConnection, TimeSpan timeOut);

        /// <summary>
        /// Support to go the deviceMode which is provided in parameter
        /// </summary>
        /// <param name="JsonConnection">The initialized JSON connection</param>
        /// <param name="deviceMode">The device mode to switch to</param>
        /// <param name="timeOut">Time out value</param>
        void PowerOffDevice(IChiConnection JsonConnection, DeviceMode deviceMode, TimeSpan timeOut);

        /// <summary>
        /// Read PSN from Product via the specified connection
        /// </summary>
        /// <param name="connections">The connections instance</param>
        /// <param name="connectionType">The connection type to read through</param>
        /// <returns>The PSN value as string; null or empty string if failed</returns>
        string ReadPSN(DeviceConnections connections, ConnectionIdEnum connectionType);
    }
}
