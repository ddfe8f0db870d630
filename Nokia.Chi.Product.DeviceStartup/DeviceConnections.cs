using System;
using System.Collections.Generic;
using FuseLib;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.JsonMessaging;

namespace Nokia.Chi.Product.DeviceStartup
{
    /// <summary>
    /// This class contains the information of the Nokia device connections.
    /// </summary>
    public class DeviceConnections
    {
        #region public variables
        /// <summary>
        /// Port address&handle of the connection
        /// </summary>
        public string portString
        {
            get ;
            set ;
        }

        /// <summary>
        /// ISI connection Chi Interface
        /// </summary>
        public IChiConnection ChiIsiConnection
        {
            get;
            set;
        }

        /// <summary>
        /// ISI connection
        /// </summary>
        public DtlConnection dtlConnectionIsi
        {
            get;
            set;
        }

        /// <summary>
        /// Json connection Chi Interface
        /// </summary>
        public IChiConnection ChiJsonConnection
        {
            get;
            set;
        }

        /// <summary>
        /// json connection type
        /// </summary>
        public ConnectionIdEnum JsonConnectionType
        {
            get;
            set;
        }

        /// <summary>
        /// Json connection
        /// </summary>
        public DtlConnection dtlConnectionJson
        {
            get;
            set;
        }

        /// <summary>
        /// Diagnostic connection Chi Interface
        /// </summary>
        public IChiConnection ChiDiagConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Diagnostic connection
        /// </summary>
        public DtlConnection dtlConnectionDiag
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Constructor without parameters. 
        /// </summary>
        public DeviceConnections()
        {
            // portString starts empty, not null, so string operations on it are valid before a
            // port is assigned.
            portString = string.Empty;
            // Every connection reference starts null and stays null until assigned. Null-check
            // each ISI, JSON and diagnostic member before use.
            ChiIsiConnection = null;
            dtlConnectionIsi = null;
            ChiJsonConnection = null;
            // JsonConnectionType is UNKNOWN until a JSON connection is assigned and its type is
            // set.
            JsonConnectionType = ConnectionIdEnum.UNKNOWN;
            dtlConnectionJson = null;
            ChiDiagConnection = null;
            dtlConnectionDiag = null;
        }
    }

    /// <summary>
    /// Contains device ConnectionState and Online state and other useful information about the device
    /// </summary>
    public class DeviceStatus : DeviceConnections
    {
        /// <summary>
        /// Product Serial Number (PSN)
        /// </summary> 
        public string Psn { get; set; }

        /// <summary> 
        /// Version of the testserver/Eunit running on the device 
        /// </summary>
        public string TestServerVersion { get; set; }

        /// <summary> 
        /// Date of the Eunit 
        /// </summary>
        public DateTime ReleaseDate { get; set;}

        /// <summary>
        /// Comment added for the testserver version
        /// </summary>
        public string TestServerVersionComment{ get; set;}
        
        /// <summary> 
        /// Constructor for the DeviceStatus
        /// </summary>
        public DeviceStatus() : base()
        {
            // The base constructor has already reset all connection members before these fields
            // are set.
            Psn = string.Empty;
            TestServerVersion = string.Empty;
            // ReleaseDate starts as default(DateTime), which equals DateTime.MinValue. DateTime
            // cannot be null, so compare against MinValue to tell whether a release date has been
            // set.
            ReleaseDate = new DateTime();
            TestServerVersionComment = string.Empty;
        }
    }

    /// <summary> 
    /// Contains combination of the connections which belong to one device plus the device info.
    /// </summary>
    public class DeviceConnectionInfo
    {
        /// <summary> 
        /// port address of the Device
        /// </summary>
        public string PortString {get;set;}

        /// <summary>
        /// TypeDesignator of the Device
        /// </summary>
        public string TypeDesignator {get;set;}
        
        /// <summary> 
        /// Serial number of the connected device
        /// </summary>
        public string Psn {get;set;}
        
        /// <summary>
        /// List of the connections of the connected device
        /// </summary>
        public List<ConnectionInfo> ConnectionList;

        /// <summary> 
        /// Constructor for the DeviceConnectionInfo
        /// </summary>
        public DeviceConnectionInfo() 
        {
            // PortString is not assigned here, so it stays null while Psn and TypeDesignator start
            // empty. Check it for null, not only for empty.
            Psn = string.Empty;
            TypeDesignator = string.Empty;
            // ConnectionList starts as an empty list rather than null, so callers can add to it or
            // iterate it straight away.
            ConnectionList = new List<ConnectionInfo>();
        }
    }

    /// <summary>
    /// Contains connection information
    /// </summary>
    public class ConnectionInfo
    {
        /// <summary>
        /// FriendlyName field of DtlConnectionidentfier
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// PortID field of DtlConnectionIdentifier
        /// </summary>
        public int PortID { get; set; }

        /// <summary>
        /// DtlConnectionIdentifier object
        /// </summary>
        public DtlConnectionIdentifier Identifier { get; set; }

        /// <summary>
        /// Connection type of the connection
        /// </summary>
        public ConnectionIdEnum ConnectionType { get; set; }

        /// <summary>
        /// Port address&handle of the connection
        /// </summary>
        public string PortString { get; set; }

        /// <summary>
        /// TypeDesignator of the device belongs to the connection.
        /// </summary>
        public string TypeDesignator { get; set; }

        /// <summary>
        /// Default constructor for this class
        /// </summary>
        public ConnectionInfo()
        {
            // A PortID of 0 and a null Identifier mean the entry has not yet been filled from a
            // DtlConnectionIdentifier.
            PortID = 0;
            Name = string.Empty;
            Identifier = null;
            // UNKNOWN marks a connection whose type has not been determined yet.
            ConnectionType = ConnectionIdEnum.UNKNOWN;
            PortString = string.Empty;
            TypeDesignator = string.Empty;
        }
    }
}
