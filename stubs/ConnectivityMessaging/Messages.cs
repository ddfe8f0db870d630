// Stand-in for the message types of Nokia's Connectivity Messaging library (Nokia.Connectivity.Messaging.Messages),
// which is not here: a message is its bytes; an ISI message is a PhoNet frame whose header the class keeps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nokia.Connectivity.Messaging.Messages
{
    /// <summary>
    /// A message to or from a phone.
    /// </summary>
    public abstract class Message
    {
        /// <summary>
        /// Gets the bytes of the message as they go on the wire.
        /// </summary>
        public abstract byte[] Contents { get; }
    }

    /// <summary>
    /// A message of any bytes (e.g. JSON text).
    /// </summary>
    public class RawMessage : Message
    {
        /// <summary>
        /// The bytes.
        /// </summary>
        private readonly byte[] contents;

        /// <summary>
        /// Initializes a new instance of the <see cref="RawMessage"/> class.
        /// </summary>
        /// <param name="contents">The bytes.</param>
        /// <param name="copy">Whether the message keeps a copy of the bytes (true) or the array itself (false).</param>
        public RawMessage(byte[] contents, bool copy)
        {
            if (contents == null)
            {
                throw new ArgumentNullException("contents");
            }

            this.contents = copy ? (byte[])contents.Clone() : contents;
        }

        /// <summary>
        /// Gets the bytes.
        /// </summary>
        public override byte[] Contents
        {
            get { return this.contents; }
        }
    }

    /// <summary>
    /// An ISI message: the PhoNet header (media, receiver and sender device, resource, length of the rest,
    /// receiver and sender object), the transaction id, the message id at [9] and the ISI data from [10] on.
    /// </summary>
    public class IsiMessage : Message
    {
        /// <summary>
        /// Bytes before the ISI data.
        /// </summary>
        private const int HeaderLength = 10;

        /// <summary>
        /// Bytes of the PhoNet header before the length's count starts.
        /// </summary>
        private const int PhonetHeaderLength = 6;

        /// <summary>
        /// The whole frame.
        /// </summary>
        private readonly List<byte> frame;

        /// <summary>
        /// Initializes a new instance of the <see cref="IsiMessage"/> class with an empty header and no data.
        /// </summary>
        public IsiMessage()
        {
            this.frame = new List<byte>(new byte[HeaderLength]);
            this.UpdateLength();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsiMessage"/> class from a received frame.
        /// </summary>
        /// <param name="frame">The frame.</param>
        /// <param name="copy">Whether the message keeps a copy of the bytes (it always does: the frame can grow).</param>
        /// <param name="checkLength">Whether the PhoNet length must match the frame's size.</param>
        /// <exception cref="MessagingException">The frame is shorter than an ISI header, or its length does not match.</exception>
        public IsiMessage(byte[] frame, bool copy, bool checkLength)
        {
            if (frame == null || frame.Length < HeaderLength)
            {
                throw new MessagingException("Not an ISI message: " + (frame == null ? 0 : frame.Length) + " bytes.");
            }

            this.frame = new List<byte>(frame);
            if (checkLength && (frame[4] << 8 | frame[5]) != frame.Length - PhonetHeaderLength)
            {
                throw new MessagingException("ISI message length " + (frame[4] << 8 | frame[5]) + " does not match its " + frame.Length + " bytes.");
            }
        }

        /// <summary>
        /// Gets or sets the resource (PhoNet function) the message is for.
        /// </summary>
        public byte Resource
        {
            get { return this.frame[3]; }
            set { this.frame[3] = value; }
        }

        /// <summary>
        /// Gets or sets the message id.
        /// </summary>
        public byte MessageId
        {
            get { return this.frame[9]; }
            set { this.frame[9] = value; }
        }

        /// <summary>
        /// Gets the ISI data (what follows the message id).
        /// </summary>
        public byte[] IsiData
        {
            get { return this.frame.Skip(HeaderLength).ToArray(); }
        }

        /// <summary>
        /// Gets the length of the ISI data.
        /// </summary>
        public int IsiDataLength
        {
            get { return this.frame.Count - HeaderLength; }
        }

        /// <summary>
        /// Gets the whole frame.
        /// </summary>
        public override byte[] Contents
        {
            get { return this.frame.ToArray(); }
        }

        /// <summary>
        /// Gets or sets a byte of the whole frame.
        /// </summary>
        /// <param name="index">Its index in the frame.</param>
        /// <returns>The byte.</returns>
        public byte this[int index]
        {
            get { return this.frame[index]; }
            set { this.frame[index] = value; }
        }

        /// <summary>
        /// Appends a byte to the ISI data of the message itself and returns that message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="value">The byte.</param>
        /// <returns>The same message.</returns>
        public static IsiMessage operator +(IsiMessage message, byte value)
        {
            message.frame.Add(value);
            message.UpdateLength();
            return message;
        }

        /// <summary>
        /// Gives the frame in hexadecimal.
        /// </summary>
        /// <returns>The bytes, e.g. "00 00 00 15 00 06 ...".</returns>
        public override string ToString()
        {
            return string.Join(" ", this.frame.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Writes the PhoNet length (the bytes after the first six, big-endian).
        /// </summary>
        private void UpdateLength()
        {
            var length = this.frame.Count - PhonetHeaderLength;
            this.frame[4] = (byte)(length >> 8);
            this.frame[5] = (byte)length;
        }
    }
}
