using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Marvin.Utilities;

namespace Nokia.Chi.Connectivity.Messaging
{
    /// <summary>
    /// ISI messaging over the <see cref="IBaseMessaging"/> of a Lucid or FUSE Chi connection; one instance per
    /// connection, shared by the Chi components and counted by reference.
    /// </summary>
    public class ChiIsiMessaging : SynchronizeInvoke, IChiIsiMessaging
    {
        /// <summary>
        /// The instances by connection id.
        /// </summary>
        private static readonly Dictionary<string, ChiIsiMessaging> ChiIsiMessagingInstances = new Dictionary<string, ChiIsiMessaging>();

        /// <summary>
        /// Lock of <see cref="ChiIsiMessagingInstances"/>.
        /// </summary>
        private static readonly object ChiIsiMessagingInstancesFlagLock = new object();

        /// <summary>
        /// The messaging of the connection.
        /// </summary>
        private readonly IBaseMessaging baseMessaging;

        /// <summary>
        /// The connection id.
        /// </summary>
        private readonly string connectionId;

        /// <summary>
        /// Whether <see cref="Initialize"/> has been called.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Whether the last reference has been released.
        /// </summary>
        private bool resourcesReleased;

        /// <summary>
        /// The trace.
        /// </summary>
        private MarvinTraceSource trace;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChiIsiMessaging"/> class.
        /// </summary>
        /// <param name="chiConnection">The connection.</param>
        /// <exception cref="WrongConnectionTypeException">The connection is neither a Lucid nor a FUSE one.</exception>
        protected ChiIsiMessaging(IChiConnection chiConnection)
        {
            // Kept because Release removes the shared instance under this id. It must equal the
            // key CreateInstance stored it under.
            this.connectionId = chiConnection.GetConnectionId();
            // FUSE is tested first, so a connection implementing both interfaces gets FUSE
            // messaging.
            var fuseConnection = chiConnection as IChiFuseConnection;
            var lucidConnection = chiConnection as IChiLucidConnection;
            if (fuseConnection != null)
            {
                this.baseMessaging = fuseConnection.CreateMessaging();
            }
            else if (lucidConnection != null)
            {
                this.baseMessaging = lucidConnection.CreateMessaging();
            }
            else
            {
                // Only Lucid and FUSE connections have an IBaseMessaging to wrap.
                throw new WrongConnectionTypeException("Not known interface type received: " + chiConnection.ConnectionTypeGet());
            }
        }

        /// <summary>
        /// Delegate of the methods that wait for a message.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The message.</returns>
        private delegate IsiMessage WaitDelegate(TimeSpan timeSpan);

        /// <summary>
        /// Delegate of <see cref="SendAndReceive"/>.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The response.</returns>
        private delegate IsiMessage SendAndReceiveDelegate(IsiMessage request, TimeSpan timeSpan);

        /// <summary>
        /// Gets or sets the number of users of the instance.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Returns the ISI messaging of a connection; the first call for the connection creates it.
        /// </summary>
        /// <param name="chiConnection">The connection.</param>
        /// <returns>The messaging.</returns>
        /// <exception cref="SimultaneousResourceHandlingException">The method is being called at the same time by another caller.</exception>
        public static IChiIsiMessaging CreateInstance(IChiConnection chiConnection)
        {
            if (chiConnection == null)
            {
                throw new ArgumentNullException("chiConnection");
            }

            // Waits at most 5 seconds for the instance table rather than blocking forever. On
            // timeout no instance is made and no reference is added.
            if (!Monitor.TryEnter(ChiIsiMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                ChiIsiMessaging instance;
                // Keyed by connection id, so two connection objects with the same id share one
                // instance and one reference count.
                if (!ChiIsiMessagingInstances.TryGetValue(chiConnection.GetConnectionId(), out instance))
                {
                    instance = new ChiIsiMessaging(chiConnection);
                    ChiIsiMessagingInstances[chiConnection.GetConnectionId()] = instance;
                }

                // Every successful call adds one reference, so every caller must call Release
                // once. Three CreateInstance calls need three Release calls before the messaging
                // is released.
                instance.ReferenceCount++;
                return instance;
            }
            finally
            {
                Monitor.Exit(ChiIsiMessagingInstancesFlagLock);
            }
        }

        /// <summary>
        /// Starts the messaging; each stream keeps only the responses to its own requests.
        /// </summary>
        public void Initialize()
        {
            // A released instance cannot be restarted. It is already out of the table, so
            // CreateInstance gives a new one.
            if (this.resourcesReleased)
            {
                throw new ObjectDisposedException(this.ToString());
            }

            // Callers sharing the instance may each call Initialize; only the first starts the
            // messaging.
            if (this.initialized)
            {
                return;
            }

            // From another thread the same method is run through Invoke, and the flags are checked
            // again there.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Initialize));
                return;
            }

            // The trace exists only from here on. The send and wait methods call CheckInitialized
            // before they trace.
            this.trace = new MarvinTraceSource(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
            this.baseMessaging.Initialize(true, false);
            this.initialized = true;
        }

        /// <summary>
        /// Releases one reference; the last one releases the messaging.
        /// </summary>
        public void Release()
        {
            // Before Initialize a Release is ignored and does not drop a reference.
            if (!this.initialized || this.resourcesReleased)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Release));
                return;
            }

            if (!Monitor.TryEnter(ChiIsiMessagingInstancesFlagLock, 5000))
            {
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                // Only the caller that brings the count to zero goes on to release the shared
                // messaging.
                if (--this.ReferenceCount > 0)
                {
                    return;
                }

                // Removed while the lock is held, so a later CreateInstance builds a fresh
                // instance instead of returning this one.
                ChiIsiMessagingInstances.Remove(this.connectionId);
            }
            finally
            {
                Monitor.Exit(ChiIsiMessagingInstancesFlagLock);
            }

            // Runs after the lock is left, so other connections' CreateInstance and Release are
            // not held up by it.
            this.baseMessaging.Release();
            this.trace.Close();
            // From here on Initialize throws ObjectDisposedException and Release does nothing.
            this.resourcesReleased = true;
            this.initialized = false;
        }

        /// <summary>
        /// Sends an ISI request and waits for its response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="timeSpan">How long to wait for the response.</param>
        /// <returns>The response.</returns>
        /// <exception cref="TimeoutException">No response came in time.</exception>
        public IsiMessage SendAndReceive(IsiMessage request, TimeSpan timeSpan)
        {
            if (this.InvokeRequired)
            {
                return (IsiMessage)this.Invoke(new SendAndReceiveDelegate(this.SendAndReceive), request, timeSpan);
            }

            // Checked after the hop to the owning thread, where Initialize and Release set the
            // flags.
            this.CheckInitialized();
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(request, true));
            // The request is traced here and the response in ToIsiMessage, so both directions
            // appear in the trace.
            return this.ToIsiMessage(this.baseMessaging.SendAndReceive(request, timeSpan));
        }

        /// <summary>
        /// Waits for the next ISI message.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The message.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public IsiMessage Wait(TimeSpan timeSpan)
        {
            if (this.InvokeRequired)
            {
                return (IsiMessage)this.Invoke(new WaitDelegate(this.Wait), timeSpan);
            }

            this.CheckInitialized();
            return this.ToIsiMessage(this.baseMessaging.Wait(timeSpan));
        }

        /// <summary>
        /// Waits for the next ISI indication, whoever it is addressed to.
        /// </summary>
        /// <param name="timeSpan">How long to wait.</param>
        /// <returns>The indication.</returns>
        /// <exception cref="System.IO.InvalidDataException">No indication came in time.</exception>
        public IsiMessage WaitInd(TimeSpan timeSpan)
        {
            if (this.InvokeRequired)
            {
                return (IsiMessage)this.Invoke(new WaitDelegate(this.WaitInd), timeSpan);
            }

            this.CheckInitialized();
            return this.ToIsiMessage(this.baseMessaging.WaitInd(timeSpan));
        }

        /// <summary>
        /// Throws unless the messaging is initialized.
        /// </summary>
        private void CheckInitialized()
        {
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
        }

        /// <summary>
        /// Reads a received frame as an ISI message.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <returns>The message.</returns>
        private IsiMessage ToIsiMessage(byte[] frame)
        {
            // Every received frame is traced as a response, whichever wait method received it.
            var message = new IsiMessage(frame, false, false);
            this.trace.TraceVerbose(HelperFunctions.IsiMsgtoConsole(message, false));
            return message;
        }
    }
}
