/*
 * Tracks device connections through the FUSE components: it lists connections whose product is
 * present, turns each USB connection's media-dependent device path into a ConnectionInfo, and lets
 * callers block until a matching connection appears or a given one disappears. The eventWait
 * overloads and WaitConnectionDown store what is awaited in shared fields (type, port ID, port
 * string or a device-down identifier) and then wait on one semaphore. The FUSE event handlers read
 * those fields, test the reporting connection through GetConnectionInfo, and release the semaphore
 * on a match. The port-ID overload of GetExistingConnections also writes the awaited type and port
 * ID. FuseClientRelease ends the object's use, after which the semaphore can no longer be waited
 * on.
 */
using System;
using System.Collections.Generic;
using FuseLib;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.JsonMessaging;
using Nokia.Chi.Connectivity.JsonMessaging.Messages;
using System.Threading;
using System.Runtime.InteropServices;

namespace Nokia.Chi.Product.DeviceStartup
{
    /// <summary>
    /// Contains the necessary logic for tracking the FUSE connections
    /// Handles events related to connections and also supports listing
    /// the existing connections.
    /// </summary>
    internal partial class FuseClient
    {
        #region private variables

        /// <summary>
        /// Connection type being waited for. ILLEGAL is the value written back whenever a wait for
        /// an appearing connection is released, and UNKNOWN from a caller means any type matches.
        /// </summary>
        private ConnectionIdEnum connectionTypeWait = ConnectionIdEnum.ILLEGAL;
        /// <summary>
        /// Port ID being waited for. -2 is the idle value restored on release; -1 marks a
        /// boot-optimised wait, in which any present connection releases the waiter when no port
        /// string is awaited; 65535 accepts any port. Other values are compared with
        /// ConnectionInfo.PortID.
        /// </summary>
        private int connectionPortIdWait = -2;
        /// <summary>
        /// Port string awaited by the string eventWait overload. When non-empty, GetConnectionInfo
        /// only yields a connection whose device path prefix is contained in it, and such a match
        /// releases the waiter regardless of type or port ID.
        /// </summary>
        private string portStringWait = string.Empty;
        private FuseLoader fuseLoader;
        private Detection fuseDetection;
        private ProductIdentification fuseProductIdentification;
        private ProductPresence fuseProductPresence;
        private ConnectionServices connectionServices;
        /// <summary>
        /// Created with initial count 0 and maximum 1, so WaitOne blocks until an event handler
        /// releases it. A release that arrives before WaitOne is kept, and a second release while
        /// the count is already 1 throws SemaphoreFullException.
        /// </summary>
        private Semaphore eventWaitSemaphore = null;
        /// <summary>
        /// Set only during WaitConnectionDown. While non-null, present events are not matched, and
        /// a not-present event whose Guid equals it releases the semaphore.
        /// </summary>
        private DtlConnectionIdentifier waitDeviceDownIdentifier = null;
        /// <summary>
        /// Incremented by each eventWait and decremented by each release, and logged to the console
        /// after each change as the count of waits minus releases.
        /// </summary>
        private int indicationCount = 0;

        #endregion

        #region public methods

        /// <summary>
        /// Constructor for the client, needs to be created before any operations                 
        /// </summary>
        public FuseClient()
        {
            // The loader creates the connection services and detection objects below, so it is
            // made first; FuseClientRelease frees these COM objects again.
            fuseLoader = new FuseLoaderClass();
            Console.WriteLine("Fuse loader created");

            // Connection services own the ConnectionIdentifiers collection that every listing
            // method walks. Product identification, reached through detection, supplies the type
            // designator read in GetConnectionInfo.
            connectionServices = (ConnectionServices)fuseLoader.CreateConnectionServices();          
            fuseDetection = fuseLoader.CreateDetection();          
            fuseProductIdentification = fuseDetection.ProductIdentification;
            Console.WriteLine("Fuse components created with Fuse loader");

            eventWaitSemaphore = new Semaphore(0, 1);
        }

        /// <summary>
        /// Registers the new connection for presence events, passing a null handler so only the
        /// registration happens. It then reads the presence directly and applies the same matching
        /// as the presence-changed handler, so a waiter is also released when the product was
        /// already present as the connection appeared.
        /// </summary>
        private void connectionServices_OnConnectionAdded(DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection added event received: " + pIDtlConnectionIdentifier.FriendlyName + " was added");

            RegisterToProductPresence(pIDtlConnectionIdentifier, null);

            EnumDtlProductPresenceState productPresenceState = fuseDetection.ProductPresence.ReadProductPresence(pIDtlConnectionIdentifier);

            // Matching is skipped while WaitConnectionDown is active, because that wait is
            // released only by a not-present event.
            if (productPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent && waitDeviceDownIdentifier == null)
            {

                // Boot-optimised wait, set by eventWait with optimizeBoot and an empty port
                // string. The first present connection releases the waiter without calling
                // GetConnectionInfo, so no USB path parsing or type check takes place.
                if (portStringWait == string.Empty && connectionPortIdWait == -1)
                {
                    connectionTypeWait = ConnectionIdEnum.ILLEGAL;
                    connectionPortIdWait = -2;
                    eventWaitSemaphore.Release();
                    indicationCount--;
                    string eventString = string.Format("Flash connection found for boot optimization");
                    HelperFunctions.AppendTraceText(eventString);

                    return;
                }

                // With an empty portStringWait any parsable USB connection is returned. With a
                // non-empty one, only connections whose path prefix is contained in it are
                // returned; otherwise Identifier stays null and nothing is released.
                ConnectionInfo connection = GetConnectionInfo(portStringWait, pIDtlConnectionIdentifier);

                if (connection.Identifier != null)
                {
                    // The port string already selected the device inside GetConnectionInfo, so
                    // type and port ID aren't checked here.
                    if (portStringWait != string.Empty)
                    {
                        connectionTypeWait = ConnectionIdEnum.ILLEGAL;
                        connectionPortIdWait = -2;
                        eventWaitSemaphore.Release();
                        indicationCount--;
                        Console.WriteLine("eventWaitSemaphore with portStringWait => Released! indicationCount:" + indicationCount);
                    }
                    else if (connection.ConnectionType == connectionTypeWait ||
                        connectionTypeWait == ConnectionIdEnum.UNKNOWN ||
                        connection.ConnectionType == ConnectionIdEnum.FLASH)
                    {

                        // Reached when the type matches, the awaited type is UNKNOWN, or the
                        // connection is FLASH, which passes for any awaited type. The port then
                        // needs 65535 or an exact PortID. Example: while waiting for ISI on port
                        // 2, a FLASH connection with PortID 2 releases the waiter; one with PortID
                        // 3 doesn't, and the wait state stays as set.
                        if (connectionPortIdWait == 65535 || connectionPortIdWait == connection.PortID)
                        {
                            // Restores the idle values before Release so later events are no
                            // longer compared against this request's type and port ID.
                            connectionTypeWait = ConnectionIdEnum.ILLEGAL;
                            connectionPortIdWait = -2;
                            eventWaitSemaphore.Release();
                            indicationCount--;
                            Console.WriteLine("eventWaitSemaphore => Released! indicationCount:" + indicationCount);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A present product is matched against the awaited request exactly as in
        /// connectionServices_OnConnectionAdded. A not-present product releases only
        /// WaitConnectionDown's wait for the same Guid. Every outcome except the boot-optimised
        /// release ends with a trace line naming the connection and its state.
        /// </summary>
        void fuseProductPresence_OnProductPresenceChanged(DtlConnectionIdentifier pIDtlConnectionIdentifier, EnumDtlProductPresenceState eDtlProductPresenceState)
        {
            string eventString = string.Empty;
            string presence = "not present";

            Console.WriteLine("fuseProductPresence_OnProductPresenceChanged:" + pIDtlConnectionIdentifier.FriendlyName);


            if (eDtlProductPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
            {
                presence = "present";

                if (waitDeviceDownIdentifier == null)
                {

                    // Same boot-optimised shortcut as in the connection-added handler; the early
                    // return also skips the trace line at the end.
                    if (portStringWait == string.Empty && connectionPortIdWait == -1)
                    {
                        connectionTypeWait = ConnectionIdEnum.ILLEGAL;
                        connectionPortIdWait = -2;
                        eventWaitSemaphore.Release();
                        indicationCount--;
                        eventString = string.Format("Flash connection found for boot optimization");
                        HelperFunctions.AppendTraceText(eventString);

                        return;
                    }

                    ConnectionInfo connection = GetConnectionInfo(portStringWait, pIDtlConnectionIdentifier);

                    if (connection.Identifier != null)
                    {
                        if (portStringWait != string.Empty)
                        {
                            connectionTypeWait = ConnectionIdEnum.ILLEGAL;
                            connectionPortIdWait = -2;
                            eventWaitSemaphore.Release();
                            indicationCount--;
                            Console.WriteLine("eventWaitSemaphore with portStringWait => Released! indicationCount:" + indicationCount);
                        }
                        else if (connection.ConnectionType == connectionTypeWait ||
                            connectionTypeWait == ConnectionIdEnum.UNKNOWN ||
                            connection.ConnectionType == ConnectionIdEnum.FLASH)
                        {

                            if (connectionPortIdWait == 65535 || connectionPortIdWait == connection.PortID)
                            {
                                connectionTypeWait = ConnectionIdEnum.ILLEGAL;
                                connectionPortIdWait = -2;
                                eventWaitSemaphore.Release();
                                indicationCount--;
                                Console.WriteLine("eventWaitSemaphore => Released! indicationCount:" + indicationCount);
                            }

                        }
                    }
                }
            }
            else if (eDtlProductPresenceState == EnumDtlProductPresenceState.eDtlProductStateNotPresent)
            {
                // Guids are compared rather than object references, so a different identifier
                // object for the same connection still matches. Clearing the identifier before
                // Release lets later present events be matched again.
                if (waitDeviceDownIdentifier != null && waitDeviceDownIdentifier.Guid == pIDtlConnectionIdentifier.Guid)
                {
                    waitDeviceDownIdentifier = null;
                    eventWaitSemaphore.Release();
                    indicationCount--;
                    Console.WriteLine("eventWaitSemaphore => Released! indicationCount:" + indicationCount);
                }
            }
            else
            {
                // Any state other than present or not present is only logged.
                presence = "unknown";
            }
            eventString = string.Format("--> Product presence event received: " + pIDtlConnectionIdentifier.FriendlyName + " is " + presence);
            HelperFunctions.AppendTraceText(eventString);
        }

        private void connectionServices_OnConnectionOrderChanged()
        {
            Console.WriteLine("--> Connection order changed event received");
        }
        
        /// <summary>
        /// Removal is only logged. A WaitConnectionDown wait is released through the not-present
        /// presence event, not here.
        /// </summary>
        private void connectionServices_OnConnectionRemoved(DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection removed event received: " + pIDtlConnectionIdentifier.FriendlyName + " was removed");
        }

        private void connectionServices_OnConnectionModified(DtlConnectionIdentifier pIDtlConnectionIdentifier)
        {
            Console.WriteLine("--> Connection modified event received: " + pIDtlConnectionIdentifier.FriendlyName + " was modified");
        }

        /// <summary>
        /// The handler is added only when non-null, and each call with a handler adds it again; the
        /// connection itself is registered for presence events on every call.
        /// </summary>
        public void RegisterToProductPresence(DtlConnectionIdentifier connectionIdentifier, _IProductPresenceEvents_OnProductPresenceChangedEventHandler handler)
        {
            if (handler != null)
            {
                fuseProductPresence.OnProductPresenceChanged += handler;
            }
            fuseProductPresence.RegisterToProductPresenceEvents(connectionIdentifier);
            Console.WriteLine("Registered to Fuse product presence: " + connectionIdentifier.FriendlyName);
        }

        /// <summary>
        /// Returns an array of existing and usable connections based on the Product Presence
        /// and filtered by the portID 
        /// </summary>
        /// <param name="portID">Portid of the connection</param>
        /// <returns>Array of existing connections provided from the ConnectionsServices memory</returns>
        public ConnectionInfo[] GetExistingConnections(int portID, ConnectionIdEnum connectionIdentifier)
        {
            // Stores portID and connectionIdentifier into the awaited-request fields as a side
            // effect. It then keeps present USB connections whose PortID matches, or all of them
            // when portID is 65535; FLASH connections are kept whatever the port. The connection
            // type argument doesn't filter the list.
            try
            {
                List<ConnectionInfo> list = new List<ConnectionInfo>();
                ConnectionInfo[] list_arr = new ConnectionInfo[0];

                // These writes change what the event handlers will match until the next eventWait
                // or release, so calling this during a pending wait alters that wait.
                connectionTypeWait = connectionIdentifier;
                connectionPortIdWait = portID;

                //test for empty connections
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    Console.WriteLine("No configured connections found");
                    return list_arr;
                }

                // check each existing connection for product presence and port id
                for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
                {
                    // The loop runs from 1 to Count inclusive, so ConnectionIdentifiers is indexed
                    // from 1. Presence is read synchronously for each identifier.
                    EnumDtlProductPresenceState productPresenceState = fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[i]);

                    if (productPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        // An empty port string makes GetConnectionInfo accept any USB connection.
                        // Non-USB or unparsable connections come back with a null Identifier and
                        // are dropped.
                        ConnectionInfo connection = GetConnectionInfo(string.Empty, connectionServices.ConnectionIdentifiers[i]);

                        if (connection.Identifier != null)
                        {
                            if (portID == 65535 || portID == connection.PortID || connection.ConnectionType == ConnectionIdEnum.FLASH)
                            {
                                list.Add(connection);
                            }
                        }
                    }
                }
                // Copies in discovery order; an empty array is returned when nothing matched.
                list_arr = new ConnectionInfo[list.Count];

                int i_arr = 0;              
                foreach (ConnectionInfo connection in list)
                {
                    list_arr[i_arr] = connection;
                    i_arr++;
                }

                return list_arr;
            }
            catch (Exception ex)
            {
                // Any failure, including one from the FUSE calls, is rethrown as ArgumentException
                // with the inner message appended directly after the text. The original exception
                // isn't kept as InnerException.
                throw new ArgumentException("Connection reading failed" + ex.Message);
            }
        }

        /// <summary>
        /// Lists every present USB connection with a parsable path, without port or type filtering
        /// and without touching the wait state.
        /// </summary>
        public ConnectionInfo[] GetExistingConnections()
        {
            try
            {
                List<ConnectionInfo> list = new List<ConnectionInfo>();
                ConnectionInfo[] list_arr = new ConnectionInfo[0];

                //test for empty connections
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    Console.WriteLine("No configured connections found");
                    return list_arr;
                }

                // check each existing connection for product presence 
                for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
                {
                    EnumDtlProductPresenceState productPresenceState = fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[i]);

                    if (productPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        ConnectionInfo connection = GetConnectionInfo(string.Empty, connectionServices.ConnectionIdentifiers[i]);

                        if (connection.Identifier != null)
                        {
                            list.Add(connection);
                        }
                    }
                }
                list_arr = new ConnectionInfo[list.Count];

                int i_arr = 0;
                foreach (ConnectionInfo connection in list)
                {
                    list_arr[i_arr] = connection;
                    i_arr++;
                }

                return list_arr;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Connection reading failed" + ex.Message);
            }
        }

        /// <summary>
        /// Same as the unfiltered overload, except GetConnectionInfo keeps only connections whose
        /// path prefix appears in portString; an empty portString lists all.
        /// </summary>
        public ConnectionInfo[] GetExistingConnections(string portString)
        {
            try
            {
                List<ConnectionInfo> list = new List<ConnectionInfo>();
                ConnectionInfo[] list_arr = new ConnectionInfo[0];

                //test for empty connections
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    Console.WriteLine("No configured connections found");
                    return list_arr;
                }

                // check each existing connection for product presence and port id
                for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
                {
                    EnumDtlProductPresenceState productPresenceState = fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[i]);

                    if (productPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        ConnectionInfo connection = GetConnectionInfo(portString, connectionServices.ConnectionIdentifiers[i]);

                        if (connection.Identifier != null)
                        {
                            list.Add(connection);
                        }
                    }
                }
                list_arr = new ConnectionInfo[list.Count];

                int i_arr = 0;
                foreach (ConnectionInfo connection in list)
                {
                    list_arr[i_arr] = connection;
                    i_arr++;
                }

                return list_arr;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Connection reading failed" + ex.Message);
            }
        }


        /// <summary>
        /// Returns one connection from the existing connections based on the Product Presence
        /// and from the connections the one matching with given parameters. The filter is very strict
        /// and if multiple matching devices are connected the first matching device will be returned
        /// </summary>
        /// <param name="portID">PortID of the needed connection</param>
        /// <param name="connectionType">Needed connection type</param>
        /// <returns>Valid ConnectionInfo object, if connection was not found it will have default values</returns>
        public ConnectionInfo GetExistingConnection(int portID, ConnectionIdEnum connectionType)
        {
            // The default ConnectionInfo (null Identifier, PortID 0, UNKNOWN type) is the
            // not-found result, so callers must test Identifier rather than expect null.
            ConnectionInfo existingConnection = new ConnectionInfo();

            try
            {
                //test for empty connections
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    // An empty collection is only logged. The loop then doesn't run and the
                    // default object is returned.
                    Console.WriteLine("No configured connections found");
                }

                // check each existing connection for product presence and port id
                for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
                {
                    EnumDtlProductPresenceState productPresenceState = fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[i]);

                    if (productPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        ConnectionInfo connection = GetConnectionInfo(string.Empty, connectionServices.ConnectionIdentifiers[i]);

                        if (connection.Identifier != null)
                        {
                            // Requires an exact PortID or 65535 for any port, then an exact type
                            // or UNKNOWN for any type; unlike the list overload, FLASH gets no
                            // special pass. Example: portID 65535 with UNKNOWN returns the first
                            // present USB connection.
                            if (connection.PortID == portID || portID == 65535)
                            {
                                if (connection.ConnectionType == connectionType || connectionType == ConnectionIdEnum.UNKNOWN)
                                {
                                    existingConnection = connection;
                                    Console.WriteLine("Connection found: portID:{0}, connectionType:{1}", existingConnection.PortID, existingConnection.ConnectionType);
                                    // The first match in collection order wins.
                                    break;
                                }
                            }
                        }
                    }
                }

                return existingConnection;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Connection reading failed:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns one connection from the existing connections based on the Product Presence,
        /// matching the given port string and connection type. If multiple matching devices are
        /// connected the first matching device will be returned
        /// </summary>
        /// <param name="portString">Port address of the needed connection</param>
        /// <param name="connectionType">Needed connection type</param>
        /// <returns>Valid ConnectionInfo object, if connection was not found it will have default values</returns>
        public ConnectionInfo GetExistingConnection(string portString, ConnectionIdEnum connectionType)
        {
            ConnectionInfo existingConnection = new ConnectionInfo();

            try
            {
                //test for empty connections
                if (connectionServices.ConnectionIdentifiers.Count == 0)
                {
                    Console.WriteLine("No configured connections found");
                }

                // check each existing connection for product presence and port string
                for (int i = 1; i <= connectionServices.ConnectionIdentifiers.Count; i++)
                {
                    EnumDtlProductPresenceState productPresenceState = fuseDetection.ProductPresence.ReadProductPresence(connectionServices.ConnectionIdentifiers[i]);

                    if (productPresenceState == EnumDtlProductPresenceState.eDtlProductStatePresent)
                    {
                        // Port string matching happens inside GetConnectionInfo, so only the type
                        // is tested here. The return sits after the try, so an exception never
                        // yields the default object.
                        ConnectionInfo connection = GetConnectionInfo(portString, connectionServices.ConnectionIdentifiers[i]);

                        if (connection.Identifier != null)
                        {
                            if (connection.ConnectionType == connectionType || connectionType == ConnectionIdEnum.UNKNOWN)
                            {
                                existingConnection = connection;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Connection reading failed:" + ex.Message);
            }

            return existingConnection;
        }

        public bool WaitConnectionDown(IChiConnection JsonConnection, DeviceModeChange.DeviceMode deviceMode, TimeSpan timeSpan)
        {
            Console.WriteLine("WaitConnectionDown");
            bool connectionDown = false;
            // A null JsonConnection returns false without commanding anything. The cast below
            // throws InvalidCastException if the connection isn't a FUSE connection.
            if (JsonConnection != null)
            {
                IChiFuseConnection fuseConnection = (IChiFuseConnection)JsonConnection;

                //unregister from all presence   
                UnRegisterFromProductPresences();
                // Stored before the mode change so the presence handler can match the not-present
                // event. While it is set, present events are not matched either.
                waitDeviceDownIdentifier = ((IDtlConnection)fuseConnection.GetDtlConnection()).GetConnectionIdentifier();
                FuseClientPresenceRegister(waitDeviceDownIdentifier);
                IJsonMessaging IJsonMessaging = JsonMessaging.CreateInstance(JsonConnection);
                IJsonMessaging.Initialize();

                DeviceModeChange deviceModeChange = new DeviceModeChange(IJsonMessaging);

                string eventString = string.Format("DeviceModeChange starts, wait USB connection to go down.");
                HelperFunctions.AppendTraceText(eventString);

                // Commands the device mode change with a hardware reset and a 100 ms TimeSpan. The
                // resulting disconnect is what the wait below observes.
                deviceModeChange.Set(deviceMode, DeviceModeChange.ResetMethod.HwReset, new TimeSpan(0, 0, 0, 0, 100));
                Console.WriteLine("Power OFF commanded.");
                // The messaging instance is released before waiting, so it isn't held while the
                // connection goes away.
                IJsonMessaging.Release();

                // Uses any port and any type. During this wait only the not-present branch for
                // waitDeviceDownIdentifier releases, so the result is true on disconnect and false
                // on timeout. If the event already arrived, the semaphore still holds the release
                // and WaitOne returns at once.
                connectionDown = eventWait(65535, ConnectionIdEnum.UNKNOWN, timeSpan);

                eventString = string.Format("DeviceModeChange done:, USB connection disconnected");
                HelperFunctions.AppendTraceText(eventString);

                // Clearing the identifier and unregistering restore normal matching of present
                // events.
                waitDeviceDownIdentifier = null;
                UnRegisterFromProductPresences();
            }
            return connectionDown;
       }

        /// <summary>
        /// Only connections whose FriendlyName contains "USB" are inspected; others return the
        /// default object with a null Identifier, which every caller treats as no match. A
        /// temporary FUSE connection is created just to read the DCM media-dependent information.
        /// </summary>
        private ConnectionInfo GetConnectionInfo(string portString, DtlConnectionIdentifier identifier)
        {
            Console.WriteLine("GetConnectionInfo");
            ConnectionInfo connection = new ConnectionInfo();

            // check if connection is USB
            if (identifier.FriendlyName.Contains("USB"))
            {
                try
                {
                    // create Chi connection and then connect to media                   
                    IChiConnection chiConnection = CreateFuseConnection(identifier);
                    IChiFuseConnection fuseConnection = (IChiFuseConnection)chiConnection;

                    // inquire and split device path
                    if (fuseConnection != null)
                    {
                        IDtlDcmInfo dtlDcmInfo = (IDtlDcmInfo)fuseConnection.GetDtlConnection();

                        IDCMInfo dcmInfo;
                        Array array = new Array[0];

                        // Little delay is needed for internal state machine.
                        try
                        {
                            // The first read waits 100 ms. If it throws, one retry follows after
                            // another 200 ms, and a second failure reaches the outer catch, which
                            // logs and returns the default object.
                            Thread.Sleep(100);
                            dcmInfo = dtlDcmInfo.GetCurrentDCMInfo();
                            array = (Array)dcmInfo.GetMediaDependentInformation();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("GetMediaDependentInformation retry due:" + e.Message);
                            Thread.Sleep(200);
                            dcmInfo = dtlDcmInfo.GetCurrentDCMInfo();
                            array = (Array)dcmInfo.GetMediaDependentInformation();
                        }

                        // Element 0 of the media-dependent array is the device path and element 1
                        // the text tested for "MI_".
                        string m_dcmInfo = array.GetValue(1).ToString();

                        Console.WriteLine("m_dcmInfo:" + m_dcmInfo);

                        string path = array.GetValue(0).ToString();

                        // Keeps the text after the last backslash; with no backslash, LastIndexOf
                        // is -1 and the whole string is kept.
                        path = path.Substring(path.LastIndexOf("\\") + 1, path.Length - 1 - path.LastIndexOf("\\"));
                        // Drops the last '&'-separated part. If the path has no '&', Substring(0,
                        // -1) throws and the outer catch returns the default object. Example:
                        // "a\b&c&2&1" gives path "b&c&2&1" and pathStartPart "b&c&2".
                        string pathStartPart = path.Substring(0, path.LastIndexOf("&"));

                        // Prefix match: the caller's port string must contain pathStartPart, and
                        // an empty port string accepts any device.
                        if (portString.Contains(pathStartPart) || portString == string.Empty)
                        {
                            // create connection info based on the information gathered
                            connection.Identifier = identifier;
                            // PortString keeps the full element 0, not the trimmed path.
                            connection.PortString = array.GetValue(0).ToString();

                            connection.Identifier = identifier;
                            connection.Name = identifier.FriendlyName;

                            string[] pathParts = path.Split('&');
                            // Reads all identity values, but only the product type is kept as
                            // TypeDesignator.
                            ProductIdentity productIdentity = fuseProductIdentification.ReadProductIdentity(identifier, (uint)EnumProductIdentification.eProductIdentificationAll);
                            connection.TypeDesignator = productIdentity.GetIdentityValue(EnumProductIdentification.eProductIdentificationProductType);

                            // Port and type come from the first character of a '&' part, turned
                            // into a number by subtracting '0'. With path "b&c&2&1": flash mode
                            // gives PortID 1; an "MI_" entry gives type (ConnectionIdEnum)1 and
                            // PortID 2; otherwise the type is ISI with PortID 1. Only the first
                            // character is read, so a part "12" yields 1.
                            if (connection.TypeDesignator.Contains("flash mode"))
                            {
                                connection.ConnectionType = ConnectionIdEnum.FLASH;
                                connection.PortID = (pathParts[pathParts.Length - 1][0] - '0');
                            }
                            else if (m_dcmInfo.Contains("MI_"))
                            {
                                connection.ConnectionType = (ConnectionIdEnum)(pathParts[pathParts.Length - 1][0] - '0');
                                connection.PortID = (pathParts[pathParts.Length - 2][0] - '0');
                            }
                            else
                            {
                                connection.ConnectionType = ConnectionIdEnum.ISI;
                                connection.PortID = (pathParts[pathParts.Length - 1][0] - '0');
                            }
                        }
                    }
                    // Released once the information has been read; the returned ConnectionInfo
                    // keeps only the identifier, not the connection.
                    ReleaseFuseConnection(fuseConnection);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("GetConnectionInfo failed, exception:" + ex.Message);
                }
            }
            return connection;
        }

        /// <summary>
        /// Will wait for an Fuse connection to become available or if timeout Timespan will pass will return false
        /// </summary>
        /// <param name="connectionType">Needed connection type</param>
        /// <param name="timeOut">Timeout</param>
        /// <returns>True if Fuse connection for this case was available</returns>
        public bool eventWait(int portId, ConnectionIdEnum connectionType, TimeSpan timeOut)
        {
            // Sets the awaited port and type, then blocks until a handler releases the semaphore
            // or timeOut passes. A release still held from an earlier event makes WaitOne return
            // immediately.
            indicationCount++;
            connectionTypeWait = connectionType;
            connectionPortIdWait = portId;
            Console.WriteLine("eventWait: indicationCount:" + indicationCount);
            bool eventTriggered = eventWaitSemaphore.WaitOne(timeOut);
            return eventTriggered;
        }

        /// <summary>
        /// optimizeBoot sets the port to -1: with an empty portString any present connection
        /// releases the waiter, while with a non-empty portString the string match applies as
        /// usual. Without it, 65535 accepts any port. A timeout returns false.
        /// </summary>
        public bool eventWait(string portString, ConnectionIdEnum connectionType, TimeSpan timeOut, bool optimizeBoot)
        {
            indicationCount++;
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
            Console.WriteLine("eventWait: indicationCount:" + indicationCount);
            bool eventTriggered = eventWaitSemaphore.WaitOne(timeOut);        

            return eventTriggered;
        }

        private void ReleaseFuseConnection(IChiFuseConnection chiFuseConnection)
        {
            chiFuseConnection.Release();
        }

        /// <summary>
        /// Releases the diagnostic, ISI and JSON pairs in that order, then clears all connection
        /// fields and portString. JsonConnectionType is left unchanged.
        /// </summary>
        public void ReleaseFuseConnection(ref DeviceConnections connections)
        {
            ReleaseFuseConnection(connections.dtlConnectionDiag, connections.ChiDiagConnection);
            ReleaseFuseConnection(connections.dtlConnectionIsi, connections.ChiIsiConnection);
            ReleaseFuseConnection(connections.dtlConnectionJson, connections.ChiJsonConnection);

            connections.dtlConnectionDiag = null;
            connections.ChiDiagConnection = null;
            connections.dtlConnectionIsi = null;
            connections.ChiIsiConnection = null;
            connections.dtlConnectionJson = null;
            connections.ChiJsonConnection = null;
            connections.portString = string.Empty;
        }

        /// <summary>
        /// When dtlConnection is null nothing happens, chiConnection included. Otherwise the order
        /// is disconnect from media, detach, release the COM wrapper, then release the Chi
        /// connection.
        /// </summary>
        public void ReleaseFuseConnection(DtlConnection dtlConnection, IChiConnection chiConnection)
        {
            if (dtlConnection != null)
            {
                DtlConnectionIdentifier did = dtlConnection.GetConnectionIdentifier();

                IChiFuseConnection chiFuseConnection = chiConnection as IChiFuseConnection;
                dtlConnection.DisconnectFromMedia();
                dtlConnection.Detach();

                // ReleaseComObject applies only to runtime-callable wrappers, hence the
                // IsComObject check.
                if (Marshal.IsComObject(dtlConnection))
                {
                    Marshal.ReleaseComObject(dtlConnection);
                }
                dtlConnection = null;

                chiFuseConnection.Release();
                chiFuseConnection = null;
                chiConnection = null;
            }
        }

        /// <summary>
        /// Unregisters, then disposes the semaphore, so later eventWait calls throw
        /// ObjectDisposedException. The three COM objects are released only when the loader is a
        /// COM object.
        /// </summary>
        public void FuseClientRelease()
        {
            FuseClientUnregister();
            eventWaitSemaphore.Dispose();
            if (Marshal.IsComObject(fuseLoader))
            {
                Marshal.ReleaseComObject(fuseLoader);
                Marshal.ReleaseComObject(fuseDetection);
                Marshal.ReleaseComObject(connectionServices);
            }
        }
        #endregion
    }
}
