using System;
using System.Collections.Generic;

namespace Nokia.Antares
{
    /// <summary>
    /// Pipe to exchange events between the application and Antares.
    /// Events are delivered synchronously: when <see cref="Publish"/> returns, every subscriber has handled the event.
    /// </summary>
    public sealed class EventPipe
    {
        /// <summary>
        /// The subscribers.
        /// </summary>
        private readonly List<Action<IEvent>> subscribers = new List<Action<IEvent>>();

        /// <summary>
        /// Subscribes the application to all events published on the pipe.
        /// </summary>
        /// <param name="handler">The event handler.</param>
        public void Subscribe(Action<IEvent> handler)
        {
            lock (this.subscribers)
            {
                // Duplicates are kept, so a handler subscribed twice is called twice per event. No
                // handler is ever removed.
                this.subscribers.Add(handler);
            }
        }

        /// <summary>
        /// Publishes the event to every subscriber, on the caller's thread.
        /// </summary>
        /// <param name="antaresEvent">The event.</param>
        public void Publish(IEvent antaresEvent)
        {
            Action<IEvent>[] handlers;
            lock (this.subscribers)
            {
                // Handlers are copied under the lock and called outside it. A handler can then
                // subscribe or publish without a deadlock, and a new subscriber gets only later
                // events.
                handlers = this.subscribers.ToArray();
            }

            foreach (var handler in handlers)
            {
                // A handler that throws stops delivery to the remaining handlers, and the
                // exception reaches the publisher.
                handler(antaresEvent);
            }
        }
    }
}
