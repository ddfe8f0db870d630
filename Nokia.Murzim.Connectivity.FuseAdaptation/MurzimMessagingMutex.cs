/*
 * Serializes Send and Receive per connection through a named system mutex, so callers with the
 * same connection id wait for each other, even across processes.
 */
namespace Nokia.Murzim.Connectivity.FuseAdaptation
{
    using System.Threading;

    public class MurzimMessagingMutex
    {
        private const string MutexGuid = "B5CD487B-B077-4B0F-8315-4DA131871327";
        private Mutex mutex;

        public MurzimMessagingMutex(string connectionId)
        {
            // Created unowned; the Global prefix shares the name across sessions, so every
            // instance with the same connection id opens one mutex.
            this.mutex = new Mutex(false, "Global\\MurzimMessagingMutex_" + connectionId + MutexGuid);
        }

        public bool WaitOne(int millisecondsTimeout)
        {
            bool hasMutex = false;
            try
            {
                // False when the timeout passes unowned.
                hasMutex = mutex.WaitOne(millisecondsTimeout);
            }
            catch (AbandonedMutexException)
            {
                // an abandoned mutex is owned by this thread after the exception
                hasMutex = true;
            }

            return hasMutex;
        }

        public void ReleaseMutex()
        {
            mutex.ReleaseMutex();
        }
    }
}
