// Stand-in for Lucid's USB device I/O (Nokia.Lucid.UsbDeviceIo), which is not here. It opens a USB interface of the
// stand-in phone by its device path, hands every message sent to the phone and delivers the phone's reply both on
// OnReceived and to Receive, as it does each message that the phone sends on its own.
using System;
using System.IO;
using System.Linq;
using StandIn;

namespace Nokia.Lucid.UsbDeviceIo
{
    /// <summary>
    /// Data received from or sent to a device.
    /// </summary>
    public class OnReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public OnReceivedEventArgs(byte[] data)
        {
            this.Data = data;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// Input and output on one USB interface of a device.
    /// </summary>
    public class UsbDeviceIo : IDisposable
    {
        /// <summary>
        /// The replies not yet taken by <see cref="Receive"/>.
        /// </summary>
        private readonly ReceivedQueue received = new ReceivedQueue();

        /// <summary>
        /// The device.
        /// </summary>
        private readonly Phone phone;

        /// <summary>
        /// Whether the interface is closed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsbDeviceIo"/> class: opens the interface.
        /// </summary>
        /// <param name="devicePath">The interface's device path.</param>
        /// <exception cref="IOException">No device shows that interface.</exception>
        public UsbDeviceIo(string devicePath)
        {
            this.phone = Phone.Find(devicePath);
            if (this.phone == null)
            {
                throw new IOException("The device is not connected: " + devicePath);
            }

            this.DevicePath = devicePath;
            this.phone.Sent += this.PhoneSent;
        }

        /// <summary>
        /// Raised with each message the device sends.
        /// </summary>
        public event EventHandler<OnReceivedEventArgs> OnReceived;

        /// <summary>
        /// Raised with each message before it goes to the device.
        /// </summary>
        public event EventHandler<OnReceivedEventArgs> OnSending;

        /// <summary>
        /// Gets the interface's device path.
        /// </summary>
        public string DevicePath { get; private set; }

        /// <summary>
        /// Sends a message to the device. Replies not yet received are dropped: a new exchange starts.
        /// </summary>
        /// <param name="data">The buffer.</param>
        /// <param name="length">The number of bytes of the buffer to send.</param>
        /// <exception cref="IOException">The device is gone.</exception>
        public void Send(byte[] data, uint length)
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException(this.DevicePath);
            }

            var message = data.Take((int)length).ToArray();
            this.received.Clear();
            Raise(this.OnSending, message);
            var reply = this.phone.Answer(this.DevicePath, message);
            if (reply != null)
            {
                this.received.Add(reply);
                Raise(this.OnReceived, reply);
            }
        }

        /// <summary>
        /// Receives the next message from the device.
        /// </summary>
        /// <param name="data">The message.</param>
        /// <param name="timeout">How long to wait for it.</param>
        /// <returns>The number of bytes received.</returns>
        /// <exception cref="TimeoutException">No message came in time.</exception>
        public uint Receive(out byte[] data, TimeSpan timeout)
        {
            data = new byte[0];
            data = this.received.Take(timeout);
            return (uint)data.Length;
        }

        /// <summary>
        /// Closes the interface.
        /// </summary>
        public void Dispose()
        {
            this.disposed = true;
            this.phone.Sent -= this.PhoneSent;
            this.received.Dispose();
        }

        /// <summary>
        /// Delivers a message that the phone sent on its own on this interface.
        /// </summary>
        /// <param name="devicePath">The interface the phone sent it on.</param>
        /// <param name="message">The message.</param>
        private void PhoneSent(string devicePath, byte[] message)
        {
            if (string.Equals(devicePath, this.DevicePath, StringComparison.OrdinalIgnoreCase))
            {
                this.received.Add(message);
                Raise(this.OnReceived, message);
            }
        }

        /// <summary>
        /// Raises an event with data.
        /// </summary>
        /// <param name="handler">The event's handlers.</param>
        /// <param name="data">The data.</param>
        private void Raise(EventHandler<OnReceivedEventArgs> handler, byte[] data)
        {
            if (handler != null)
            {
                handler(this, new OnReceivedEventArgs(data));
            }
        }
    }
}
