/*
 * Keeps one connection object per device path in a static dictionary guarded by a lock, with a
 * reference count. CreateInstance returns the same object to every caller for a path, and Release
 * frees resources only when the last reference is gone. Initialize opens a UsbDeviceIo on the path
 * unless LucidDeviceIo already supplied one. Both Initialize and Release re-run themselves on the
 * owning thread through Invoke when needed. Setting TracingServer links the device to a TCP
 * server: device traffic is forwarded to the server, and the server's send requests are written to
 * the device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Nokia.Lucid.TcpServer;
using Nokia.Lucid.UsbDeviceIo;
using Nokia.Lucid.DeviceDetection;
using Nokia.Chi;

namespace Nokia.Chi.Connectivity.LucidAdaptation
{
    public class ChiLucidConnection : SynchronizeInvoke, IChiLucidConnection
    {
        public delegate object GetConnectionIdDelegate();

        /// <summary>
        /// Raised from the LucidDeviceIo setter, with event args that carry this connection.
        /// </summary>
        public event EventHandler<OnReceivedConnectionStateChangeEvent> OnConnectionStateChanged;

        /// <summary>
        /// Protected, so callers obtain shared instances through CreateInstance rather than
        /// building their own.
        /// </summary>
        protected ChiLucidConnection(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Counts CreateInstance calls not yet matched by ReleaseInstance; it is changed only while
        /// ChiLucidInstancesFlagLock is held.
        /// </summary>
        private int ReferenceCount { get; set; }

        static ChiLucidConnection()
        {
            ChiLucidInstancesFlagLock = new object();
            ChiLucidInstances = new Dictionary<string, ChiLucidConnection>();
        }

        public ConnectionType ConnectionTypeGet()
        {
            return ConnectionType.Lucid;
        }

        /// <summary>
        /// Two calls with the same path return the same object and leave its ReferenceCount at 2; a
        /// null or empty path throws ArgumentNullException.
        /// </summary>
        public static ChiLucidConnection CreateInstance(string path)
        {
            if(String.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path is null or empty");
            }

            //Tryenter "times out" so that calls for lock will not "pile up".
            if(!Monitor.TryEnter(ChiLucidInstancesFlagLock, 5000))//TIMEOUT
            {
                // Reached when the lock is not obtained within 5000 ms, so the caller gets an
                // exception instead of waiting indefinitely.
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }      
            try
            {
                if(!ChiLucidInstances.ContainsKey(path))
                {
                    ChiLucidInstances[path] = new ChiLucidConnection(path);                    
                }

                // Runs for new and existing entries alike, so the first caller for a path leaves
                // the count at 1.
                ++ChiLucidInstances[path].ReferenceCount;
                
                return ChiLucidInstances[path];
            }
            finally
            {
                Monitor.Exit(ChiLucidInstancesFlagLock);
            }  
        }

        public delegate void InitializeDelegate();

        public delegate void ReleaseDelegate();

        public UsbDeviceIo LucidDeviceIo
        {
            get
            {
                return this.myLucidIo;
            }
            set
            {
                //Custom LucidDeviceIO, do not dispose this one.
                myLucidIo = value;

                //Call OnConnectedEventHandler, as if connecting the phone.
                var e = new OnReceivedConnectionStateChangeEvent(this);
                HandleOnReceived(e);
                
                // Once set, Release will not dispose this IO and the TracingServer setter skips
                // its wiring branches.
                doNotDisposelucidDeviceIo = true;

                if (tcpServer != null)
                {
                    //Connect
                    this.TracingServer = tcpServer;
                }
            }
        }

        private void HandleOnReceived(OnReceivedConnectionStateChangeEvent e)
        {            
            if(OnConnectionStateChanged != null)
            {
                OnConnectionStateChanged(this, e);
            }
        }

        public TcpServerIo TracingServer
        {
            get
            {
                return tcpServer;
            }
            set
            {
                //Already connected, exit.
                if(tcpServer != null && value != null)
                {
                    return;
                }

                //Release, prepare for next round
                if(value == null && tcpServer != null && !doNotDisposelucidDeviceIo)
                {
                    tcpServer.OnExternalSendRequest -= eventHandler;
                }

                tcpServer = value;
                
                //Connect
                if (tcpServer != null && !doNotDisposelucidDeviceIo)
                {
                    // The device handlers are added once per instance and kept across server
                    // changes; they read tcpServer on each call, so data is dropped while no
                    // server is set.
                    if (!deviceHandlersAttached)
                    {
                        EventHandler<OnReceivedEventArgs> forward = (s, e) =>
                        {
                            byte[] data = e.Data;
                            // Reads the field once so the null check and the Send use the same
                            // server even if the property changes meanwhile.
                            var server = tcpServer;
                            if (server != null)
                            {
                                server.Send(ref data, (uint)e.Data.Length);
                            }
                        };
                        this.LucidDeviceIo.OnReceived += forward;
                        this.LucidDeviceIo.OnSending += forward;
                        deviceHandlersAttached = true;
                    }

                    // A new handler is created on each connect and kept in a field so that
                    // clearing the server can unsubscribe the same delegate.
                    this.eventHandler = (s, e) =>
                    {
                        this.LucidDeviceIo.Send(e.Data, (uint)e.Data.Length);
                    };
                    tcpServer.OnExternalSendRequest += eventHandler;
                }                
            }
        }
        
        public void Initialize()
        {
            // Checked before any marshalling, so a released connection throws on whichever thread
            // calls it.
            if (this.resourcesReleased)
            {
                throw new InvalidOperationException("Already Released!");
            }
            
            // On a foreign thread this re-invokes itself on the owning thread and returns, so the
            // remaining checks and the IO creation run there.
            if (this.InvokeRequired)
            {
                //ChiLucidConnection.InitializeDelegate cannot handle parameters
                this.Invoke(new ChiLucidConnection.InitializeDelegate(Initialize));
                return;
            }

            if (String.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException("lucidDevice path is null");
            }

            //If dll hooked
            if (myLucidIo == null)
            {
                // An IO assigned earlier through LucidDeviceIo is kept; one is created only when
                // none exists.
                myLucidIo = new UsbDeviceIo(path);
            }

            this.initialized = true;
        }

        public void Release()
        {
            // A second Release is silently ignored, but a Release before Initialize has completed
            // throws.
            if (this.resourcesReleased)
            {
                return;
            }

            if(!this.initialized)
            {
                throw new InvalidOperationException("Not initialized!");
            }

            if(this.InvokeRequired)
            {
                //ChiLucidConnection.ReleaseDelegate cannot handle parameters
                this.Invoke(new ChiLucidConnection.ReleaseDelegate(Release));
                return;
            }            
            Release(true);
        }

        public string GetConnectionId()
        {
            if(this.InvokeRequired)
            {
                //ChiLucidConnection.GetConnectionIdDelegate cannot handle parameters
                return this.Invoke(new ChiLucidConnection.GetConnectionIdDelegate(GetConnectionId)).ToString();
            }

            if (this.path == null)
            {
                throw new InvalidOperationException("connectionId null");
            }
            
            return this.path;
        }

        public IBaseMessaging CreateMessaging()
        {
            // Hands this connection to BaseMessaging.CreateInstance.
            IBaseMessaging messaging = BaseMessaging.CreateInstance(this);
            return messaging;
        }

        internal static DeviceWatcher CreateLucidDeviceWhatcher()
        {
            return new DeviceWatcher();
        }

        /// <summary>
        /// Each call removes one reference. With two CreateInstance calls, the first Release takes
        /// the count from 2 to 1 and returns. The second takes it to 0, removes the dictionary
        /// entry, clears the server and disposes the IO.
        /// </summary>
        protected virtual void Release(bool releasingResources)
        {
            if (this.resourcesReleased)
            {
                return;
            }

            //Releases and decrements ReferenceCount
            ReleaseInstance(path);

            if (ReferenceCount > 0)
            {
                return;
            }

            if (releasingResources)
            {
                // Clearing the server first unsubscribes the server's send-request handler before
                // the device IO it targets is disposed.
                this.TracingServer = null;

                if (!this.doNotDisposelucidDeviceIo)
                {
                    this.myLucidIo.Dispose();
                    this.myLucidIo = null;
                }
            }
            
            // After these flags are set, Initialize throws and further Release calls do nothing.
            this.resourcesReleased = true;
            this.initialized = false;            
        }

        /// <summary>
        /// Takes the same lock as CreateInstance. An unknown path is ignored. An entry whose count
        /// reaches zero or below is removed, so the next CreateInstance for that path builds a new
        /// object.
        /// </summary>
        private static void ReleaseInstance(string lucidDevPath)
        {
            //Tryenter "times out" so that calls for lock will not "pile up".
            if(!Monitor.TryEnter(ChiLucidInstancesFlagLock, 5000))//TIMEOUT
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }
            try
            {
                if(ChiLucidInstances.ContainsKey(lucidDevPath))
                {
                    var lucidInstance = ChiLucidInstances[lucidDevPath];
                    --lucidInstance.ReferenceCount;
                    if(lucidInstance.ReferenceCount <= 0)
                    {
                        ChiLucidInstances.Remove(lucidDevPath);
                    }
                }                
            }
            finally
            {
                Monitor.Exit(ChiLucidInstancesFlagLock);
            }  
        }

        private string path;

        private bool resourcesReleased;
        private bool initialized;
        
        private TcpServerIo tcpServer;
        private EventHandler<MessageIoEventArgs> eventHandler;
        private bool deviceHandlersAttached;

        private UsbDeviceIo myLucidIo;
        private bool doNotDisposelucidDeviceIo;

        /// <summary>
        /// Keyed by device path; entries are added in CreateInstance and removed in
        /// ReleaseInstance.
        /// </summary>
        private static readonly Dictionary<string, ChiLucidConnection> ChiLucidInstances;
        /// <summary>
        /// Guards both the dictionary and every instance's ReferenceCount.
        /// </summary>
        private static readonly object ChiLucidInstancesFlagLock;
    }

    /// <summary>
    /// Event data for OnConnectionStateChanged, carrying the connection that raised it.
    /// </summary>
    public class OnReceivedConnectionStateChangeEvent : EventArgs
    {
        public OnReceivedConnectionStateChangeEvent(ChiLucidConnection chilucidConnection)
        {
            m_ChilucidConnection = chilucidConnection;
        }

        public ChiLucidConnection m_ChilucidConnection { get; private set; }
    }   
}
