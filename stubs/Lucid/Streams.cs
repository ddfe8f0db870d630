// Stand-in for Lucid's ISI and generic message streams (Nokia.Lucid.IsiStream, Nokia.Lucid.GenericStream), which are
// not here. A stream asks its owner to send each message (OnSendRequest) and queues what the owner adds to it; a send
// starts a new exchange, so what came before it and was not received is dropped. With its object id filter on, an
// ISI stream stamps its object id as the sender object of what it sends and keeps only what is addressed to it (or
// to no object).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Nokia.Lucid.IsiStream
{
    /// <summary>
    /// An ISI message as bytes.
    /// </summary>
    public class IsiMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsiMessage"/> class with no bytes.
        /// </summary>
        public IsiMessage()
        {
            this.Message = new List<byte>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsiMessage"/> class.
        /// </summary>
        /// <param name="message">The bytes.</param>
        public IsiMessage(byte[] message)
        {
            this.Message = new List<byte>(message);
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        public List<byte> Message { get; private set; }

        /// <summary>
        /// Gets the PhoNet length (bytes 4 and 5, big-endian), 0 for a message shorter than the PhoNet header.
        /// </summary>
        public int PhonetLength
        {
            get { return this.Message.Count < 6 ? 0 : this.Message[4] << 8 | this.Message[5]; }
        }
    }

    /// <summary>
    /// A message that the stream asks its owner to send.
    /// </summary>
    public class IsiSendRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsiSendRequestEventArgs"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public IsiSendRequestEventArgs(IsiMessage message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public IsiMessage Message { get; private set; }
    }

    /// <summary>
    /// A stream of ISI messages over a device I/O that its owner wires to it.
    /// </summary>
    public class IsiStream : IDisposable
    {
        /// <summary>
        /// The object id last given to a stream.
        /// </summary>
        private static int lastObjectId;

        /// <summary>
        /// The messages received and not yet taken.
        /// </summary>
        private readonly ReceivedQueue received = new ReceivedQueue();

        /// <summary>
        /// Initializes a new instance of the <see cref="IsiStream"/> class with an object id of its own.
        /// </summary>
        public IsiStream()
        {
            this.ObjectId = (byte)(Interlocked.Increment(ref lastObjectId) % 255 + 1);
        }

        /// <summary>
        /// Raised with each message to send.
        /// </summary>
        public event EventHandler<IsiSendRequestEventArgs> OnSendRequest;

        /// <summary>
        /// Gets or sets a value indicating whether the stream keeps only messages addressed to its object id.
        /// </summary>
        public bool ObjectIdFilterEnabled { get; set; }

        /// <summary>
        /// Gets the stream's object id.
        /// </summary>
        public byte ObjectId { get; private set; }

        /// <summary>
        /// Adds a received message.
        /// </summary>
        /// <param name="data">The message.</param>
        public void Add(byte[] data)
        {
            if (!this.ObjectIdFilterEnabled || data.Length < 8 || data[6] == 0 || data[6] == this.ObjectId)
            {
                this.received.Add(data);
            }
        }

        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Send(IsiMessage message)
        {
            this.received.Clear();
            if (this.ObjectIdFilterEnabled && message.Message.Count >= 8)
            {
                message.Message[7] = this.ObjectId;
            }

            var handler = this.OnSendRequest;
            if (handler != null)
            {
                handler(this, new IsiSendRequestEventArgs(message));
            }
        }

        /// <summary>
        /// Sends a message and receives the reply.
        /// </summary>
        /// <param name="request">The message.</param>
        /// <param name="response">The reply; empty if none came.</param>
        /// <param name="timeout">How long to wait for the reply.</param>
        /// <exception cref="TimeoutException">No reply came in time.</exception>
        public void SendAndReceive(IsiMessage request, out IsiMessage response, TimeSpan timeout)
        {
            response = new IsiMessage();
            this.Send(request);
            this.Receive(out response, timeout);
        }

        /// <summary>
        /// Receives the next message.
        /// </summary>
        /// <param name="message">The message; empty if none came.</param>
        /// <param name="timeout">How long to wait for it.</param>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public void Receive(out IsiMessage message, TimeSpan timeout)
        {
            message = new IsiMessage();
            message = new IsiMessage(this.received.Take(timeout));
        }

        /// <summary>
        /// Releases the stream.
        /// </summary>
        public void Dispose()
        {
            this.received.Dispose();
        }
    }
}

namespace Nokia.Lucid.GenericStream
{
    /// <summary>
    /// A message of any bytes.
    /// </summary>
    public class GenericMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericMessage"/> class.
        /// </summary>
        /// <param name="message">The bytes.</param>
        public GenericMessage(byte[] message)
        {
            this.Message = new List<byte>(message);
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        public List<byte> Message { get; private set; }
    }

    /// <summary>
    /// A message that the stream asks its owner to send.
    /// </summary>
    public class GenericSendRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericSendRequestEventArgs"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public GenericSendRequestEventArgs(GenericMessage message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public GenericMessage Message { get; private set; }
    }

    /// <summary>
    /// A stream of messages of any bytes, in memory or over a device I/O that its owner wires to it.
    /// </summary>
    public class GenericStream : IDisposable
    {
        /// <summary>
        /// The messages received and not yet taken.
        /// </summary>
        private readonly ReceivedQueue received = new ReceivedQueue();

        /// <summary>
        /// Raised with each message to send.
        /// </summary>
        public event EventHandler<GenericSendRequestEventArgs> OnSendRequest;

        /// <summary>
        /// Adds a received message.
        /// </summary>
        /// <param name="data">The message.</param>
        public void Add(byte[] data)
        {
            this.received.Add(data);
        }

        /// <summary>
        /// Sends a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Send(GenericMessage message)
        {
            this.received.Clear();
            var handler = this.OnSendRequest;
            if (handler != null)
            {
                handler(this, new GenericSendRequestEventArgs(message));
            }
        }

        /// <summary>
        /// Receives the next message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="timeout">How long to wait for it.</param>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public void Receive(out GenericMessage message, TimeSpan timeout)
        {
            message = new GenericMessage(this.received.Take(timeout));
        }

        /// <summary>
        /// Releases the stream.
        /// </summary>
        public void Dispose()
        {
            this.received.Dispose();
        }
    }
}
