/*
 * Holds the connection, messaging handle and lifecycle flags used by every ChiUserInterface
 * method, plus a static registry with one instance per connection id. CreateInstance and
 * ReleaseInstance change the registry and reference counts only while holding
 * ChiUserInterfaceInstancesFlagLock, taken with a 5000 ms TryEnter that throws
 * SimultaneousResourceHandlingException on failure. Initialize must run before any test call.
 * Release drops one reference and tears down trace and messaging only when none remain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.IO.Ports;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.Messaging;

namespace Nokia.Chi.Product.UserInterface
{
    [CLSCompliant(false)]
    public partial class ChiUserInterface : IChiUserInterface, IInitializable, IReleasable
    {
        private readonly IChiConnection ChiConn;
        private IChiIsiMessaging iChiMessaging;
        private bool released;
        private bool initialized;
        private string connectionId;
        private Nokia.Marvin.Utilities.MarvinTraceSource trace;
        private string methodName;

        /// <summary>
        /// Handle to Connectivity interface object
        /// </summary>        
        public IChiConnection ChiConnection
        {
            get
            {
                return this.ChiConn;
            }
        }

        /// <summary>
        /// Milliseconds passed to Monitor.TryEnter when guarding the instance registry.
        /// </summary>
        private const int Timeout = 5000;

        static readonly Dictionary<string, ChiUserInterface> ChiUserInterfaceInstances;
        static readonly object ChiUserInterfaceInstancesFlagLock;
        static ChiUserInterface()
        {
            ChiUserInterfaceInstancesFlagLock = new Object();
            ChiUserInterfaceInstances = new Dictionary<string, ChiUserInterface>();
        }

        /// <summary>
        /// Acts only while no messaging is set, so later calls are ignored; a non-null argument is
        /// used as given, otherwise a new ChiIsiMessaging is created and initialized.
        /// </summary>
        internal virtual void InitializeMessaging(IChiIsiMessaging chiMessaging)
        {
            if (this.iChiMessaging == null)
            {
                // Initialize Messaging
                if (chiMessaging != null)
                {
                    this.iChiMessaging = chiMessaging;
                }
                else
                {
                    this.iChiMessaging = ChiIsiMessaging.CreateInstance(this.ChiConn);
                    this.iChiMessaging.Initialize();
                }

                // Below exception should NEVER happen anymore, because there is support to any connection method (COM, USB...)
                if (this.iChiMessaging == null)
                {
                    System.Console.WriteLine("ChiUserInterface exception!");
                    throw new WrongConnectionTypeException();
                }


            }
        }

        public void Initialize()
        {
            // A released instance cannot be initialized again.
            if (this.released)
            {
                throw new System.ObjectDisposedException(this.ToString());
            }


            // Repeat calls return here, so messaging is set up once per instance.
            if (this.initialized)
            {
                return;
            }

            InitializeMessaging(null);

            this.initialized = true;

        }

        internal virtual bool IsReleased()
        {
            return this.released;
        }

        internal virtual bool IsInitialized()
        {
            return this.initialized;
        }

        /// <summary>
        /// ReleaseInstance runs first and lowers ReferenceCount; while the count stays above 0 this
        /// returns with everything intact. Two CreateInstance calls for one connection need two
        /// Release calls before teardown.
        /// </summary>
        protected virtual void Release(bool releasing)
        {
            if (this.IsReleased())
            {
                return;
            }

            // Making life time dynamic
            ReleaseInstance(this.connectionId);

            if (this.trace != null)
            {
                this.trace.TraceVerbose("{0} called, instance count:{1}", MethodBase.GetCurrentMethod().Name, this.ReferenceCount);
            }

            if (ReferenceCount > 0) { return; }

            // Release the own resources
            if (releasing)
            {
                // Release the trace-object
                this.trace.Close();
                this.trace = null;
                this.released = true;
                this.initialized = false;
                this.connectionId = string.Empty;
                this.iChiMessaging.Release();
                this.iChiMessaging = null;
            }

        }

        private static void ReleaseInstance(string connectionId)
        {
            if (!System.Threading.Monitor.TryEnter(ChiUserInterfaceInstancesFlagLock, Timeout))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {

                // release an instance
                if (ChiUserInterfaceInstances.ContainsKey(connectionId))
                {
                    var instance = ChiUserInterfaceInstances[connectionId];
                    // At 0 or below the entry is removed, so the next CreateInstance for that
                    // connection builds a new object.
                    instance.ReferenceCount -= 1;

                    if (instance.ReferenceCount <= 0)
                    {
                        ChiUserInterfaceInstances.Remove(connectionId);
                    }

                }


            }

            finally
            {
                System.Threading.Monitor.Exit(ChiUserInterfaceInstancesFlagLock);
            }

        }

        public void Release()
        {
            if (this.IsReleased())
            {
                return;
            }


            // An instance that never ran Initialize cannot be released and throws here.
            if (!this.IsInitialized())
            {
                throw new System.InvalidOperationException("Not initialized.");
            }


            this.trace.TraceVerbose("{0} called.", MethodBase.GetCurrentMethod().Name);

            this.Release(true);

            GC.SuppressFinalize(this);
        }
    }
}
