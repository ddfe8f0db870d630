// Stand-in for the message stream of Nokia's Connectivity Messaging library (Nokia.Connectivity.Messaging.MessageStream),
// which is not here: a stream of messages over FUSE messaging (the FuseLib stand-in). Each message sent goes to the
// phone on the messaging's connection; the phone's reply, and any message it sends on its own there, wait in the
// stream's receive buffer.
using System;
using System.Collections.Generic;
using System.Threading;
using FuseLib;
using Nokia.Connectivity.Messaging.Messages;

namespace Nokia.Connectivity.Messaging
{
    /// <summary>
    /// A stream of messages over FUSE messaging.
    /// </summary>
    public class MessageStream : IDisposable
    {
        /// <summary>
        /// The messages received and not yet taken.
        /// </summary>
        private readonly Queue<byte[]> received = new Queue<byte[]>();

        /// <summary>
        /// The FUSE messaging.
        /// </summary>
        private DtlMessagingClass messaging;

        /// <summary>
        /// The reservation key the stream sends with.
        /// </summary>
        private string reservationKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageStream"/> class.
        /// </summary>
        /// <param name="dtlMessaging">The FUSE messaging, set on a connection.</param>
        /// <param name="name">The stream's name.</param>
        public MessageStream(DtlMessaging dtlMessaging, string name)
        {
            if (dtlMessaging == null)
            {
                throw new ArgumentNullException("dtlMessaging");
            }

            this.messaging = (DtlMessagingClass)dtlMessaging;
            this.Name = name;
            this.SendTimeout = TimeSpan.FromSeconds(5);
            this.ReceiveTimeout = TimeSpan.FromSeconds(5);
            this.ObjectIdFilter = true;
            this.messaging.MessageSent += this.Add;
        }

        /// <summary>
        /// Gets the stream's name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets how long a send may take.
        /// </summary>
        public TimeSpan SendTimeout { get; set; }

        /// <summary>
        /// Gets or sets how long <see cref="Receive"/> waits.
        /// </summary>
        public TimeSpan ReceiveTimeout { get; set; }

        /// <summary>
        /// Gets a value indicating whether the stream takes only the messages addressed to its own object; the phone
        /// answers each message on the stream that sent it, so both ways the stream takes its replies.
        /// </summary>
        public bool ObjectIdFilter { get; private set; }

        /// <summary>
        /// Turns the object id filter on or off.
        /// </summary>
        /// <param name="enabled">Whether it is on.</param>
        public void SetObjectIdFilterState(bool enabled)
        {
            this.ObjectIdFilter = enabled;
        }

        /// <summary>
        /// Drops the messages received and not yet taken.
        /// </summary>
        public void ClearReceiveBuffer()
        {
            lock (this.received)
            {
                this.received.Clear();
            }
        }

        /// <summary>
        /// Sets the key of the reservation that the stream sends under.
        /// </summary>
        /// <param name="key">The key.</param>
        public void SetReservationKey(string key)
        {
            this.reservationKey = key;
        }

        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <exception cref="MessagingException">The connection cannot carry it (gone, reserved for another key).</exception>
        public void Send(Message message)
        {
            if (this.messaging == null)
            {
                throw new ObjectDisposedException(this.Name);
            }

            byte[] reply;
            try
            {
                reply = this.messaging.Transfer(message.Contents, this.reservationKey);
            }
            catch (Exception e)
            {
                throw new MessagingException("Sending failed: " + e.Message, e);
            }

            if (reply != null)
            {
                this.Add(reply);
            }
        }

        /// <summary>
        /// Takes the next message received, waiting up to <see cref="ReceiveTimeout"/>.
        /// </summary>
        /// <returns>The message.</returns>
        /// <exception cref="MessagingTimeoutException">No message came in time.</exception>
        public Message Receive()
        {
            var end = DateTime.UtcNow + this.ReceiveTimeout;
            lock (this.received)
            {
                while (this.received.Count == 0)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(this.received, left))
                    {
                        throw new MessagingTimeoutException("No message received in " + this.ReceiveTimeout + ".");
                    }
                }

                return new RawMessage(this.received.Dequeue(), false);
            }
        }

        /// <summary>
        /// Closes the stream.
        /// </summary>
        public void Dispose()
        {
            if (this.messaging != null)
            {
                this.messaging.MessageSent -= this.Add;
                this.messaging = null;
            }
        }

        /// <summary>
        /// Puts a message into the receive buffer.
        /// </summary>
        /// <param name="message">The message.</param>
        private void Add(byte[] message)
        {
            lock (this.received)
            {
                this.received.Enqueue(message);
                Monitor.PulseAll(this.received);
            }
        }
    }
}
