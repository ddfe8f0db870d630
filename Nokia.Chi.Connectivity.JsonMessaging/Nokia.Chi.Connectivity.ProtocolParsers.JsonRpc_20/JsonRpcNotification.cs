/*
 * Models a JSON-RPC 2.0 notification. The jsonrpc member is fixed at "2.0", and params starts as
 * an empty list, so it is never null unless reassigned.
 */
namespace Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20 {
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class JsonRpcNotification {

        public JsonRpcNotification() {
            this.Parameters = new List<object>();
        }

        [JsonProperty("jsonrpc")]
        public string JsonRpc { get { return "2.0"; } }

        [JsonProperty("method")]
        public string Method { get; set; }

        [JsonProperty("params")]
        public List<object> Parameters { get; set; }
    }
}
