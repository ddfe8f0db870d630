/*
 * Keeps one shared emergency-download object per connection id in a static registry and hands it
 * out through CreateInstance, which counts each caller. Initialize must run before a download: it
 * creates and initializes the raw messaging layer, then initializes the version 3 programmer
 * adaptation, starts its threads and hooks its events. ExecuteEmergencyDownload passes both file
 * paths to that adaptation and turns a non-zero result into an exception. Each Release gives back
 * one reference, and only the release that drops the count to zero tears the resources down in
 * reverse order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.RawMessaging;
using Nokia.Murzim.Diagnostics;
using Nokia.Murzim.EmergencyDownloader.CoreProgrammerAdaptation;

namespace Nokia.Murzim.EmergencyDownloader
{
    /// <summary>
    /// Interface for Murzim Emergency Downloader Version3 methods.
    /// </summary>
    public interface IMurzimEmergencyDownloaderVersion3 : IInitializable, IReleasable
    {
        /// <summary>
        /// Executes emergency download.
        /// </summary>
        void ExecuteEmergencyDownload(string configuratioFilePath, string ffuFilePath);
    }

    /// <summary>
    /// Murzim Emergency Downloader Version3 implementation.
    /// </summary>
    public class MurzimEmergencyDownloaderVersion3 : IMurzimEmergencyDownloaderVersion3
    {
        /// <summary>
        /// Registry of live instances keyed by the connection's id, so callers that share a
        /// connection get the same object.
        /// </summary>
        private static readonly Dictionary<string, MurzimEmergencyDownloaderVersion3>
            MurzimEmergencyDownloaderVersion3Instances;

        /// <summary>
        /// Guards the registry and every ReferenceCount change made in CreateInstance and
        /// ReleaseInstance.
        /// </summary>
        private static readonly object MurzimEmergencyDownloaderVersion3InstancesFlagLock;

        static MurzimEmergencyDownloaderVersion3()
        {
            MurzimEmergencyDownloaderVersion3InstancesFlagLock = new Object();
            MurzimEmergencyDownloaderVersion3Instances =
                new Dictionary<string, MurzimEmergencyDownloaderVersion3>();
        }

        private readonly IMurzimConnection murzimConnection;

        private IMurzimRawMessaging murzimRawMessaging;

        /// <summary>
        /// Number of CreateInstance calls for this connection that have not yet been matched by a
        /// Release.
        /// </summary>
        private int ReferenceCount { get; set; }

        private bool initialized;

        private bool released;

        private EmergencyProgrammerVersion3Adaptation programmerAdaptation;

        private string connectionId;

        /// <summary>
        /// Murzim Emergency Downloader Version3 constructor
        /// </summary>
        protected MurzimEmergencyDownloaderVersion3(IMurzimConnection murzimConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }
            connectionId = murzimConnection.GetConnectionId();
            this.murzimConnection = murzimConnection;
            programmerAdaptation =
                new EmergencyProgrammerVersion3Adaptation(this.murzimConnection);
        }

        /// <summary>
        /// Initializes the Murzim Emergency Downloader object.
        /// </summary>
        public void Initialize()
        {
            if (released)
            {
                throw new ObjectDisposedException(ToString());
            }

            if (initialized)
            {
                return;
            }

            // The messaging layer must exist and be initialized before the adaptation starts its
            // threads and adds its event handlers.
            murzimRawMessaging = MurzimRawMessaging.CreateInstance(murzimConnection);
            murzimRawMessaging.Initialize();
            programmerAdaptation.Initialize();
            programmerAdaptation.StartThreads();
            programmerAdaptation.AddEventHandlers();
            // The flag is set only after every step succeeds, so if a step throws, the next call
            // repeats the whole sequence. Because the instance is shared, a second caller's
            // Initialize returns at once.
            initialized = true;
        }

        /// <summary>
        /// Releases the Murzim Emergency Downloader object.
        /// </summary>
        public void Release()
        {
            Release(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases resources if release is true.
        /// </summary>
        /// <param name="release">In the case of managed resources always true.</param>
        protected virtual void Release(bool release)
        {
            // A second Release after a full teardown does nothing, not even touching the registry.
            if (released)
            {
                return;
            }
            // Gives back this caller's reference first. With two CreateInstance calls the count is
            // 2: the first Release lowers it to 1 and returns below, keeping all resources. The
            // second lowers it to 0, removes the registry entry and continues to the teardown.
            ReleaseInstance(connectionId);
            if (ReferenceCount > 0)
            {
                return;
            }
            // When the flag is false, only the bookkeeping below runs and no resources are
            // released.
            if (release)
            {
                if (programmerAdaptation != null)
                {
                    // Teardown reverses Initialize: handlers are removed, then threads are
                    // stopped, then the adaptation is released, then the messaging layer is
                    // released last.
                    programmerAdaptation.RemoveEventHandlers();
                    programmerAdaptation.StopThreads();
                    programmerAdaptation.Release();
                    programmerAdaptation = null;
                }

                if (murzimRawMessaging != null)
                {
                    murzimRawMessaging.Release();
                    murzimRawMessaging = null;
                }
            }
            // After this point Initialize throws ObjectDisposedException. Since the registry entry
            // is gone, a later CreateInstance for the same connection builds a fresh object.
            released = true;
            connectionId = string.Empty;
        }

        private static void ReleaseInstance(string connectionId)
        {
            // Waits at most 5000 ms for the lock. If it cannot get the lock, it logs and throws
            // instead of blocking.
            if (!Monitor.TryEnter(MurzimEmergencyDownloaderVersion3InstancesFlagLock,
                                  5000))
            {
                Tracer<MurzimEmergencyDownloaderVersion3>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling"
                    + " is prohibited.");
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }
            try
            {
                // An id not in the registry, such as one already removed, is ignored.
                if (MurzimEmergencyDownloaderVersion3Instances.ContainsKey(connectionId))
                {
                    MurzimEmergencyDownloaderVersion3 murzimEmergencyDownloaderVersion3 =
                        MurzimEmergencyDownloaderVersion3Instances[connectionId];
                    murzimEmergencyDownloaderVersion3.ReferenceCount -= 1;
                    if (murzimEmergencyDownloaderVersion3.ReferenceCount <= 0)
                    {
                        MurzimEmergencyDownloaderVersion3Instances.Remove(connectionId);
                    }
                }
            }
            finally
            {
                Monitor.Exit(MurzimEmergencyDownloaderVersion3InstancesFlagLock);
            }
        }

        /// <summary>
        /// Creates an instance for MurzimEmergencyDownloaderVersion3.
        /// One instance is generated and returned for each connectivity.
        /// </summary>
        /// <param name="murzimConnection">Connection object.</param>
        /// <returns>MurzimEmergencyDownloaderVersion3 object.</returns>
        public static MurzimEmergencyDownloaderVersion3 CreateInstance(IMurzimConnection murzimConnection)
        {
            if (murzimConnection == null)
            {
                throw new ArgumentNullException("murzimConnection");
            }

            // Uses the same 5000 ms lock wait as ReleaseInstance, so creation and release of
            // references never overlap.
            if (!Monitor.TryEnter(MurzimEmergencyDownloaderVersion3InstancesFlagLock,
                                  5000))
            {
                Tracer<MurzimEmergencyDownloaderVersion3>.WriteInformation(
                    "The method is being called simultaneously, simultaneous resource handling"
                    + " is prohibited.");
                throw new SimultaneousResourceHandlingException(
                    "The method is being called simultaneously.");
            }

            try
            {
                // The first call for a connection id constructs and registers the object. Later
                // calls reuse it.
                if (!MurzimEmergencyDownloaderVersion3Instances.
                    ContainsKey(murzimConnection.GetConnectionId()))
                {
                    MurzimEmergencyDownloaderVersion3Instances[
                        murzimConnection.GetConnectionId()] =
                        new MurzimEmergencyDownloaderVersion3(murzimConnection);
                }
                // Every call adds one reference, including the one that created the object, so the
                // first caller receives a count of 1.
                MurzimEmergencyDownloaderVersion3Instances[
                    murzimConnection.GetConnectionId()].ReferenceCount += 1;
                return MurzimEmergencyDownloaderVersion3Instances[
                    murzimConnection.GetConnectionId()];
            }
            finally
            {
                Monitor.Exit(MurzimEmergencyDownloaderVersion3InstancesFlagLock);
            }
        }

        /// <summary>
        /// Executes emergency download.
        /// </summary>
        public void ExecuteEmergencyDownload(string configuratioFilePath, string ffuFilePath)
        {
            // A return value of 0 means success. Any other value is placed in the exception
            // message, for example "Failed: 3".
            int ret = programmerAdaptation.ExcecuteEmergencyFlash(configuratioFilePath, ffuFilePath);
            if (ret != 0)
            {
                throw new InvalidResponseException("Failed: " + ret);
            }
        }
    }
}
