using System;
using System.Threading;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Connectivity.JsonMessaging;

namespace Nokia.Chi.Connectivity.JsonMessaging
{
    /// <summary>
    /// Implements a Mutex for multiple statements synchronization
    /// </summary>
    public class JsonMessagingMutex
    {
        #region Constants

        #region Mutex

        /// <summary>
        /// Appended to every mutex name so it cannot collide with unrelated named mutexes that
        /// share the same port part.
        /// </summary>
        private const string MutexGuid = "B5CD487B-B077-4B0F-8315-4DA131871327";
 
  
        #endregion
  
        #endregion

        #region Fields

        /// <summary>
        /// Mutex used to synchronize multiple json messages
        /// </summary>
        private Mutex mutex;

 
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the JsonMessagingMutex class.
        /// </summary>
        /// <param name="connectionId">Connection ID to be used in Mutex name</param>
        public JsonMessagingMutex(string connectionId)
        {
            // Connection ids are split on '#'. With more than three segments, the third one names
            // the mutex: "a#b#COM5#c" gives "COM5". Otherwise the whole id is used, so every
            // connection with the same result shares one lock.
            string comPortNumber = string.Empty;
            string[] serialNumbers = connectionId.Split('#');
         
            if (serialNumbers.Length > 3)
            {
                comPortNumber = serialNumbers[2]; 
            }
            else
            {
                comPortNumber= connectionId;
            }
            // The "Global\" prefix makes the mutex visible across all sessions on the machine.
            // With initiallyOwned false, nobody holds it on creation.
            mutex = new Mutex(false, @"Global\" + "JsonMessagingMutex_" + comPortNumber + MutexGuid);
        }
        #endregion


        #region Responsibility: Mutex handling

        /// <summary>
        /// Wait for Mutex
        /// </summary>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait, 
        /// or Timeout.Infinite (-1) to wait indefinitely.</param>
        /// <returns>True if the Mutex is acquired, false otherwise.</returns>
        public bool WaitOne(int millisecondsTimeout)
        {
            bool isAcquired = false;
            try
            {
                isAcquired = mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex still passes ownership to this thread, so it counts as
                // acquired.
                isAcquired = true;
            }
            return isAcquired;
        }
        /// <summary>
        /// Release a Mutex
        /// </summary>
        public void ReleaseMutex()
        {
            // Must be called on the thread that acquired the mutex; otherwise the call throws.
            mutex.ReleaseMutex();
        }

  
        /// <summary>
        /// Dispose the Mutex
        /// </summary>
        public void DisposeMutex()
        {
            mutex.Dispose();
        }
        #endregion
    }
}
