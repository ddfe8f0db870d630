// Stand-in for Lucid's TCP trace server (Nokia.Lucid.TcpServer), which is not here: a TCP server on 127.0.0.1 that
// mirrors every message given to Send to its clients and hands what a client sends to OnExternalSendRequest.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nokia.Lucid.TcpServer
{
    /// <summary>
    /// Data a client sent.
    /// </summary>
    public class MessageIoEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageIoEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public MessageIoEventArgs(byte[] data)
        {
            this.Data = data;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// The TCP trace server.
    /// </summary>
    public class TcpServerIo : IDisposable
    {
        /// <summary>
        /// The listener.
        /// </summary>
        private readonly TcpListener listener;

        /// <summary>
        /// The connected clients.
        /// </summary>
        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpServerIo"/> class and starts serving.
        /// </summary>
        /// <param name="port">The port on 127.0.0.1.</param>
        public TcpServerIo(int port)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.listener.Start();
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Raised with what a client sends.
        /// </summary>
        public event EventHandler<MessageIoEventArgs> OnExternalSendRequest;

        /// <summary>
        /// Sends a message to every client.
        /// </summary>
        /// <param name="data">The buffer.</param>
        /// <param name="length">The number of bytes of the buffer to send.</param>
        public void Send(ref byte[] data, uint length)
        {
            lock (this.clients)
            {
                foreach (var client in this.clients.ToArray())
                {
                    try
                    {
                        client.GetStream().Write(data, 0, (int)length);
                    }
                    catch (Exception)
                    {
                        this.clients.Remove(client);
                    }
                }
            }
        }

        /// <summary>
        /// Stops serving.
        /// </summary>
        public void Dispose()
        {
            this.listener.Stop();
            lock (this.clients)
            {
                this.clients.ForEach(c => c.Close());
                this.clients.Clear();
            }
        }

        /// <summary>
        /// Accepts clients until the server stops, reading each one on a thread of its own.
        /// </summary>
        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = this.listener.AcceptTcpClient();
                    lock (this.clients)
                    {
                        this.clients.Add(client);
                    }

                    new Thread(() => this.Read(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        /// <summary>
        /// Hands on what a client sends until it closes.
        /// </summary>
        /// <param name="client">The client.</param>
        private void Read(TcpClient client)
        {
            var buffer = new byte[4096];
            int count;
            try
            {
                while ((count = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                {
                    var handler = this.OnExternalSendRequest;
                    if (handler != null)
                    {
                        var data = new byte[count];
                        Array.Copy(buffer, data, count);
                        handler(this, new MessageIoEventArgs(data));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
