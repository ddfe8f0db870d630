using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Nokia.Chi
{
    /// <summary>
    /// Base class of the Chi components that run their work on a multithreaded-apartment thread: a caller on any
    /// other apartment hands the call to <see cref="Invoke"/>, which runs it on the thread pool and waits for it.
    /// </summary>
    public abstract class SynchronizeInvoke : ISynchronizeInvoke
    {
        /// <summary>
        /// Gets a value indicating whether the caller must call <see cref="Invoke"/>: true on any thread that is not
        /// in the multithreaded apartment.
        /// </summary>
        public bool InvokeRequired
        {
            get
            {
                // Only the multithreaded apartment counts as ready. STA and Unknown apartments
                // both report that Invoke is required.
                return Thread.CurrentThread.GetApartmentState() != ApartmentState.MTA;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="method">The delegate.</param>
        /// <param name="args">Its arguments.</param>
        /// <returns>Nothing.</returns>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="result">The asynchronous call.</param>
        /// <returns>Nothing.</returns>
        public object EndInvoke(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs a delegate on a thread-pool thread and waits for it.
        /// </summary>
        /// <param name="method">The delegate.</param>
        /// <param name="args">Its arguments.</param>
        /// <returns>What the delegate returns.</returns>
        public object Invoke(Delegate method, params object[] args)
        {
            // Invoke is synchronous: the caller blocks on this event until the pool thread has run
            // the delegate.
            var resetEvent = new ManualResetEvent(false);
            Exception invokeException = null;
            object invokeReturnValue = null;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    // DynamicInvoke wraps anything the target throws in TargetInvocationException.
                    // The handler below unwraps it so the caller sees the original exception type.
                    invokeReturnValue = method.DynamicInvoke(args);
                }
                catch (TargetInvocationException ex)
                {
                    invokeException = ex.InnerException;
                }
                catch (Exception ex)
                {
                    invokeException = ex;
                }
                finally
                {
                    // Set runs in finally so the waiting caller wakes even when the delegate
                    // throws.
                    resetEvent.Set();
                }
            });

            // No timeout is given, so a delegate that never returns blocks the caller
            // indefinitely.
            resetEvent.WaitOne();
            resetEvent.Close();
            if (invokeException != null)
            {
                // Rethrows on the calling thread while keeping the stack trace captured on the
                // pool thread.
                ExceptionDispatchInfo.Capture(invokeException).Throw();
            }

            return invokeReturnValue;
        }
    }
}
