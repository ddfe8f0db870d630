/*
 * Keeps one shared downloader per connection id in a static dictionary, so callers that pass
 * connections with the same id get the same object and a reference count. CreateInstance and
 * ReleaseInstance change that dictionary and the counts only while holding InstanceLock, and give
 * up with SimultaneousResourceHandlingException if the lock is not free within 5 seconds. Callers
 * must call Initialize before any ExecuteEmergencyDownload variant; Release gives up one reference
 * and tears the adaptation down only when the count reaches zero. The three download variants
 * check their arguments and state, trace the paths and hand the work to the programmer adaptation,
 * whose two diagnostic events are merged into DiagnosticMessageReceived with an Information or
 * Error tag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Diagnostics;
using Nokia.Murzim.EmergencyDownloader.CoreProgrammerAdaptation;

namespace Nokia.Murzim.EmergencyDownloader.Version1
{
    /// <summary>
    /// Provides means to execute emergency download
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Design defined in tests.")]
    public sealed class MurzimEmergencyDownloaderVersion1 : SynchronizeInvoke, IMurzimEmergencyDownloaderVersion1
    {
        /// <summary>
        /// Shared by all threads and keyed by the connection id string; read or written only while
        /// InstanceLock is held.
        /// </summary>
        private static readonly Dictionary<string, MurzimEmergencyDownloaderVersion1> Instances = new Dictionary<string, MurzimEmergencyDownloaderVersion1>();
        private static readonly object InstanceLock = new object();
        private readonly IMurzimConnection murzimConnection;
        private readonly string connectionId;
        /// <summary>
        /// Created in the constructor and set to null by the final Release, after which
        /// VerifyInitializedAndNotReleased keeps callers from reaching it.
        /// </summary>
        private EmergencyProgrammerVersion1Adaptation programmerAdaptation;
        /// <summary>
        /// Set only when the last reference is released; after that Initialize and the download
        /// methods throw ObjectDisposedException and Release returns at once.
        /// </summary>
        private bool released;
        /// <summary>
        /// Set only after the adaptation's Initialize, StartThreads and AddEventHandlers all
        /// return, so a failure in any of them leaves it false and a later Initialize tries all
        /// three again.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Occurs when [diagnostic message received].
        /// </summary>
        public event EventHandler<DiagnosticMessageEventArgs> DiagnosticMessageReceived;

        /// <summary>
        /// Private, so CreateInstance is the only way to build an instance. The adaptation's plain
        /// and error diagnostic events are subscribed here, before Initialize, each to its own
        /// handler.
        /// </summary>
        private MurzimEmergencyDownloaderVersion1(IMurzimConnection murzimConnection)
        {
            this.murzimConnection = murzimConnection;
            connectionId = this.murzimConnection.GetConnectionId();
            programmerAdaptation = new EmergencyProgrammerVersion1Adaptation(this.murzimConnection);
            programmerAdaptation.DiagnosticMessage += EmergencyProgrammerVersion1AdaptationOnDiagnosticMessage;
            programmerAdaptation.DiagnosticErrorMessage += EmergencyProgrammerVersion1AdaptationOnDiagnosticErrorMessage;
        }

        /// <summary>
        /// Number of CreateInstance calls for this connection id not yet matched by a Release; it
        /// is changed only under InstanceLock.
        /// </summary>
        private int ReferenceCount { get; set; }

        /// <summary>
        /// Create new object or return existing object instance.
        /// </summary>
        /// <param name="murzimConnection">The murzim connection.</param>
        /// <returns>
        /// The new instance of IMurzimEmergencyDownloaderVersion1
        /// </returns>
        /// <exception cref="SimultaneousResourceHandlingException">Thrown when another thread is using protected resources.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "murzimConnection", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Design defined in tests.")]
        [CLSCompliant(false)]
        public static IMurzimEmergencyDownloaderVersion1 CreateInstance(IMurzimConnection murzimConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            // Waits up to 5000 ms for the lock, then traces and throws instead of blocking
            // indefinitely.
            if (!System.Threading.Monitor.TryEnter(InstanceLock, 5000))
            {
                Tracer<MurzimEmergencyDownloaderVersion1>.WriteInformation("The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            IMurzimEmergencyDownloaderVersion1 instance;

            string connectionId = murzimConnection.GetConnectionId();

            try
            {
                // For example, two calls with connection id "A" build one object and leave its
                // ReferenceCount at 2, while a call with id "B" builds a separate object with
                // count 1.
                if (Instances.ContainsKey(connectionId) == false)
                {
                    Instances[connectionId] = new MurzimEmergencyDownloaderVersion1(murzimConnection);
                }

                Instances[connectionId].ReferenceCount++;
                instance = Instances[connectionId];
            }
            finally
            {
                // Runs even if the constructor throws, in which case no dictionary entry is added
                // and no count is taken.
                System.Threading.Monitor.Exit(InstanceLock);
            }

            return instance;
        }

        /// <summary>
        /// Initialize this instance if is not already initialized. Otherwise nothing is done.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            // On a shared instance only the first holder's call does the setup; later holders
            // return here.
            if (initialized)
            {
                return;
            }

            // Setup order is Initialize, then StartThreads, then AddEventHandlers; Release undoes
            // it in the reverse order.
            programmerAdaptation.Initialize();
            programmerAdaptation.StartThreads();
            programmerAdaptation.AddEventHandlers();

            initialized = true;
        }

        /// <summary>
        /// Release this instance if is not already released. Otherwise nothing is done.
        /// </summary>
        public void Release()
        {
            if (released)
            {
                return;
            }

            // Gives up this caller's reference in the shared count before deciding whether to tear
            // down. Each call made while released is false takes one more reference away.
            ReleaseInstance(connectionId);

            // Other holders still use the same instance, so teardown is left to the last one.
            // Example: with a count of 2 the first Release brings it to 1 and returns here; the
            // second brings it to 0, drops the dictionary entry and falls through.
            if (ReferenceCount > 0)
            {
                return;
            }

            if (programmerAdaptation != null)
            {
                programmerAdaptation.RemoveEventHandlers();
                programmerAdaptation.StopThreads();
                programmerAdaptation.Release();
                programmerAdaptation = null;
            }

            // From here on the download methods and Initialize throw ObjectDisposedException, and
            // further Release calls return at once.
            released = true;
        }

        /// <summary>
        /// Method to call for executing emergency download procedure.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <exception cref="SimultaneousResourceHandlingException">Thrown when another thread is using protected resources.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Design defined in tests.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "mbnFilePath", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "hexFilePath", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "ffuFilePath", Justification = "We verify it.")]
        [SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Design defined in tests.")]
        public void ExecuteEmergencyDownload(string mbnFilePath, string hexFilePath, string ffuFilePath)
        {
            // Arguments are checked before the instance state, so a null path is reported as
            // ArgumentNullException even on an uninitialized or released instance. Only null is
            // rejected; an empty path passes these checks.
            if (mbnFilePath == null)
            {
                throw new ArgumentNullException("mbnFilePath");
            }

            if (hexFilePath == null)
            {
                throw new ArgumentNullException("hexFilePath");
            }

            if (ffuFilePath == null)
            {
                throw new ArgumentNullException("ffuFilePath");
            }

            // Throws ObjectDisposedException after the final Release, or InvalidOperationException
            // before Initialize has succeeded.
            VerifyInitializedAndNotReleased();

            Tracer<MurzimEmergencyDownloaderVersion1>.WriteInformation("ExecuteEmergencyDownload: .MBN file: {0}, .HEX file: {1}, .FFU file: {2}.", mbnFilePath, hexFilePath, ffuFilePath);
            programmerAdaptation.ExecuteEmergencyDownload(mbnFilePath, hexFilePath, ffuFilePath);
        }

        /// <summary>
        /// Method to call for executing emergency download 1 (battery missing) procedure.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <exception cref="SimultaneousResourceHandlingException">Thrown when another thread is using protected resources.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Design defined in tests.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "mbnFilePath", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "hexFilePath", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "ffuFilePath", Justification = "We verify it.")]
        [SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Design defined in tests.")]
        public void ExecuteEmergencyDownload1(string mbnFilePath, string hexFilePath, string ffuFilePath)
        {
            // Same checks and order as ExecuteEmergencyDownload; only the trace text and the
            // adaptation method called differ.
            if (mbnFilePath == null)
            {
                throw new ArgumentNullException("mbnFilePath");
            }

            if (hexFilePath == null)
            {
                throw new ArgumentNullException("hexFilePath");
            }

            if (ffuFilePath == null)
            {
                throw new ArgumentNullException("ffuFilePath");
            }

            VerifyInitializedAndNotReleased();

            Tracer<MurzimEmergencyDownloaderVersion1>.WriteInformation("ExecuteEmergencyDownload1: .MBN file: {0}, .HEX file: {1}, .FFU file: {2}.", mbnFilePath, hexFilePath, ffuFilePath);

            programmerAdaptation.ExecuteEmergencyDownload1(mbnFilePath, hexFilePath, ffuFilePath);
        }

        /// <summary>
        /// Method to call for executing emergency download 2 (battery missing / Connect button still pressed)
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <exception cref="SimultaneousResourceHandlingException">Thrown when another thread is using protected resources.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Design defined in tests.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "mbnFilePath", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "hexFilePath", Justification = "We verify it.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "ffuFilePath", Justification = "We verify it.")]
        [SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Design defined in tests.")]
        public void ExecuteEmergencyDownload2(string mbnFilePath, string hexFilePath, string ffuFilePath)
        {
            // Same checks and order as ExecuteEmergencyDownload; only the trace text and the
            // adaptation method called differ.
            if (mbnFilePath == null)
            {
                throw new ArgumentNullException("mbnFilePath");
            }

            if (hexFilePath == null)
            {
                throw new ArgumentNullException("hexFilePath");
            }

            if (ffuFilePath == null)
            {
                throw new ArgumentNullException("ffuFilePath");
            }

            VerifyInitializedAndNotReleased();

            Tracer<MurzimEmergencyDownloaderVersion1>.WriteInformation("ExecuteEmergencyDownload2: .MBN file: {0}, .HEX file: {1}, .FFU file: {2}.", mbnFilePath, hexFilePath, ffuFilePath);
            programmerAdaptation.ExecuteEmergencyDownload2(mbnFilePath, hexFilePath, ffuFilePath);
        }

        /// <summary>
        /// Uses the same lock and 5-second limit as CreateInstance. An id with no entry is ignored;
        /// once the count drops to zero or below the entry is removed, so the next CreateInstance
        /// for that id builds a new instance.
        /// </summary>
        private static void ReleaseInstance(string connectionId)
        {
            if (!System.Threading.Monitor.TryEnter(InstanceLock, 5000))
            {
                Tracer<MurzimEmergencyDownloaderVersion1>.WriteInformation("The method is being called simultaneously, simultaneous resource handling is prohibited.");
                throw new SimultaneousResourceHandlingException("The method is being called simultaneously.");
            }

            try
            {
                if (Instances.ContainsKey(connectionId))
                {
                    MurzimEmergencyDownloaderVersion1 downloader = Instances[connectionId];
                    downloader.ReferenceCount--;

                    if (downloader.ReferenceCount <= 0)
                    {
                        Instances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(InstanceLock);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Design defined in tests.")]
        private void VerifyInitializedAndNotReleased()
        {
            // The released state is checked first, so an instance that was initialized and then
            // finally released reports disposed rather than not initialized.
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            if (!initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }
        }

        /// <summary>
        /// Maps the adaptation's plain diagnostic message to an Information message carrying the
        /// same Data text.
        /// </summary>
        private void EmergencyProgrammerVersion1AdaptationOnDiagnosticMessage(object sender, CoreProgrammerAdaptation.DiagnosticMessageEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var args = new DiagnosticMessageEventArgs(e.Data, DiagnosticMessageType.Information);
            OnDiagnosticMessageReceived(args);
        }

        /// <summary>
        /// Maps the adaptation's error diagnostic message to an Error message carrying the same
        /// Data text.
        /// </summary>
        private void EmergencyProgrammerVersion1AdaptationOnDiagnosticErrorMessage(object sender, CoreProgrammerAdaptation.DiagnosticMessageEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            var args = new DiagnosticMessageEventArgs(e.Data, DiagnosticMessageType.Error);
            OnDiagnosticMessageReceived(args);
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "The approved interface must stay unchanged.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "args", Justification = "This is private, caller must pass valid args.")]
        private void OnDiagnosticMessageReceived(DiagnosticMessageEventArgs args)
        {
            // Copies the delegate to a local first, so a handler removed by another thread between
            // the null check and the call cannot cause a null invocation. Handlers run on the
            // thread that raised the adaptation's event.
            EventHandler<DiagnosticMessageEventArgs> handler = DiagnosticMessageReceived;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
