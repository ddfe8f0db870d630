// Stand-in for Lucid (Nokia.Lucid), which is not here: the receive buffer that its device I/O and streams share.
using System;
using System.Collections.Concurrent;

namespace Nokia.Lucid
{
    /// <summary>
    /// Messages received and not yet taken, in order.
    /// </summary>
    internal sealed class ReceivedQueue : IDisposable
    {
        /// <summary>
        /// The messages.
        /// </summary>
        private readonly BlockingCollection<byte[]> messages = new BlockingCollection<byte[]>();

        /// <summary>
        /// Adds a received message; a disposed queue drops it.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Add(byte[] message)
        {
            try
            {
                this.messages.Add(message);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Drops the messages not taken: a new exchange starts.
        /// </summary>
        public void Clear()
        {
            byte[] message;
            while (this.messages.TryTake(out message))
            {
            }
        }

        /// <summary>
        /// Takes the next message, waiting for it at most the timeout.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <returns>The message.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public byte[] Take(TimeSpan timeout)
        {
            byte[] message;
            if (!this.messages.TryTake(out message, (int)Math.Max(0, Math.Min(timeout.TotalMilliseconds, int.MaxValue))))
            {
                throw new TimeoutException("No message received in " + timeout.TotalMilliseconds + " ms.");
            }

            return message;
        }

        /// <summary>
        /// Releases the queue.
        /// </summary>
        public void Dispose()
        {
            this.messages.Dispose();
        }
    }
}
