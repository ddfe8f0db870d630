// Stand-in part shared by the Murzim Label and UEFI component stand-ins (compiled into both): a component over a
// Murzim connection to the stand-in phone. A read is a JSON-RPC 2.0 request ({"jsonrpc":"2.0","id":1,"method":
// "ReadProductCode","params":{"MessageVersion":0}}) whose answer from the phone holds the value under the name of the
// request without "Read" ({"result":{"ProductCode":"059R8K8"}}). Requests that the phone does not answer (reboots,
// mode changes, image data) are recorded on the phone without taking one of its replies; after a reboot or mode change
// the phone shows the new mode's USB interfaces, as a real phone re-enumerates.
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Murzim.Connectivity;

namespace Nokia.Murzim
{
    /// <summary>
    /// The talk of a Murzim component with the phone over a connection's messaging.
    /// </summary>
    internal sealed class MurzimApp : IInitializable, IReleasable
    {
        /// <summary>
        /// How long the phone may take to answer.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The connection to the phone.
        /// </summary>
        private readonly IMurzimConnection connection;

        /// <summary>
        /// The messaging, from Initialize to Release.
        /// </summary>
        private IMurzimMessaging messaging;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimApp"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        public MurzimApp(IMurzimConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            this.connection = connection;
        }

        /// <summary>
        /// Opens the connection's messaging.
        /// </summary>
        public void Initialize()
        {
            if (this.messaging == null)
            {
                this.messaging = this.connection.CreateMessaging();
            }
        }

        /// <summary>
        /// Releases the messaging.
        /// </summary>
        public void Release()
        {
            var releasable = this.messaging as IReleasable;
            if (releasable != null)
            {
                releasable.Release();
            }

            this.messaging = null;
        }

        /// <summary>
        /// Reads a value from the phone.
        /// </summary>
        /// <param name="method">The request, named Read….</param>
        /// <returns>The answer's value under the request's name without "Read".</returns>
        /// <exception cref="InvalidResponseException">The phone answered with an error or without the value.</exception>
        public JToken Read(string method)
        {
            if (this.messaging == null)
            {
                throw new InvalidOperationException("Instance not initialized.");
            }

            this.messaging.Send(Request(method, null), Timeout);
            var text = Encoding.ASCII.GetString(this.messaging.Receive(Timeout));
            JObject answer;
            try
            {
                answer = JObject.Parse(text);
            }
            catch (JsonException e)
            {
                throw new InvalidResponseException(method + ": the answer is not JSON-RPC: " + text, e);
            }

            var value = answer["result"] is JObject ? answer["result"][method.Substring("Read".Length)] : null;
            if (value == null)
            {
                throw new InvalidResponseException(method + " failed: " + (answer["error"] ?? text));
            }

            return value;
        }

        /// <summary>
        /// Sends a request that the phone does not answer.
        /// </summary>
        /// <param name="method">The request's name.</param>
        /// <param name="parameters">Its parameters besides the message version, or null.</param>
        public void Send(string method, JObject parameters)
        {
            this.Send(Request(method, parameters));
        }

        /// <summary>
        /// Sends data that the phone does not answer.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="System.IO.IOException">The phone is gone.</exception>
        public void Send(byte[] data)
        {
            if (this.messaging == null)
            {
                throw new InvalidOperationException("Instance not initialized.");
            }

            var connectionId = this.connection.GetConnectionId();
            var phone = StandIn.Phone.Find(connectionId);
            if (phone == null)
            {
                throw new System.IO.IOException("The device is not connected: " + connectionId);
            }

            phone.Take(connectionId, data);
        }

        /// <summary>
        /// Writes a JSON-RPC request.
        /// </summary>
        /// <param name="method">The request's name.</param>
        /// <param name="parameters">Its parameters besides the message version, or null.</param>
        /// <returns>The request's bytes.</returns>
        private static byte[] Request(string method, JObject parameters)
        {
            var request = new JObject { { "jsonrpc", "2.0" }, { "id", 1 }, { "method", method }, { "params", new JObject { { "MessageVersion", 0 } } } };
            if (parameters != null)
            {
                ((JObject)request["params"]).Merge(parameters);
            }

            return Encoding.ASCII.GetBytes(request.ToString(Formatting.None));
        }

        /// <summary>
        /// Sends a reboot request; the phone restarts in the mode, or goes from the bus when mode is null.
        /// </summary>
        /// <param name="method">The request's name.</param>
        /// <param name="parameters">Its parameters, or null.</param>
        /// <param name="mode">The stand-in phone's mode after the restart (Normal, Test or Uefi), or null.</param>
        public void Reboot(string method, JObject parameters, string mode)
        {
            this.Send(method, parameters);
            var phone = StandIn.Phone.Find(this.connection.GetConnectionId());
            if (phone == null)
            {
                return;
            }

            if (mode == null)
            {
                phone.Unplug();
            }
            else
            {
                phone.SetMode(mode);
            }
        }
    }
}
