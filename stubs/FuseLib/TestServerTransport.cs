// Stand-in only: the transport of the PC test server stand-in (stubs/TsServer/tsserver.c, built with this project).
// The real tsserver.dll reaches the modem through the FUSE connection that its transport GUID names; the stand-in
// hands each message to this managed callback, which gives it to the phone behind that FUSE connection and returns
// the phone's reply.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FuseLib
{
    /// <summary>
    /// Carries the test server's messages to the stand-in phones.
    /// </summary>
    internal static class TestServerTransport
    {
        /// <summary>
        /// The callback, kept from the garbage collector while the native library holds it.
        /// </summary>
        private static readonly Transport Callback = Carry;

        /// <summary>
        /// Gives a message to the phone behind a FUSE connection.
        /// </summary>
        /// <param name="transportGuid">The GUID of the FUSE connection.</param>
        /// <param name="message">The message.</param>
        /// <param name="length">Its length.</param>
        /// <param name="reply">The buffer for the reply.</param>
        /// <param name="capacity">The buffer's size.</param>
        /// <returns>The reply's length; 0 when the phone stays silent; -1 when there is no such phone.</returns>
        private delegate int Transport(string transportGuid, IntPtr message, uint length, IntPtr reply, uint capacity);

        /// <summary>
        /// Hands the transport to the test server stand-in, if it is there.
        /// </summary>
        internal static void Attach()
        {
            try
            {
                TS_SetTransport(Callback);
            }
            catch (DllNotFoundException)
            {
                Console.WriteLine("FUSE: no PC test server stand-in (tsserver) found.");
            }
        }

        /// <summary>
        /// The stand-in test server's entry that takes the transport.
        /// </summary>
        /// <param name="transport">The transport.</param>
        [DllImport("tsserver.dll")]
        private static extern void TS_SetTransport(Transport transport);

        /// <summary>
        /// Gives a message to the phone behind a FUSE connection and copies its reply.
        /// </summary>
        /// <param name="transportGuid">The GUID of the FUSE connection.</param>
        /// <param name="message">The message.</param>
        /// <param name="length">Its length.</param>
        /// <param name="reply">The buffer for the reply.</param>
        /// <param name="capacity">The buffer's size.</param>
        /// <returns>The reply's length; 0 when the phone stays silent; -1 when there is no such phone.</returns>
        private static int Carry(string transportGuid, IntPtr message, uint length, IntPtr reply, uint capacity)
        {
            var connection = FuseServer.Find(transportGuid);
            if (connection == null)
            {
                return -1;
            }

            var bytes = new byte[length];
            Marshal.Copy(message, bytes, 0, bytes.Length);
            byte[] answer;
            try
            {
                answer = connection.Phone.Answer(connection.DevicePath, bytes);
            }
            catch (IOException)
            {
                return -1;
            }

            var count = answer == null ? 0 : Math.Min(answer.Length, (int)capacity);
            if (count > 0)
            {
                Marshal.Copy(answer, 0, reply, count);
            }

            return count;
        }
    }
}
