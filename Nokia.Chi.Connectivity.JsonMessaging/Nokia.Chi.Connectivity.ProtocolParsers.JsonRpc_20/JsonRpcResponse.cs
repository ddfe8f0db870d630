/*
 * Represents a generic JSON-RPC 2.0 reply that the message-specific response classes copy from.
 * Result and Error are left out of serialized output when null and stay untyped objects, which
 * those classes re-parse through their text.
 */
namespace Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20 {
    using Newtonsoft.Json;

    public class JsonRpcResponse {

        [JsonProperty("jsonrpc")]
        public string JsonRpc { get { return "2.0"; } }

        [JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
        public object Result { get; set; }

        [JsonProperty("error", NullValueHandling = NullValueHandling.Ignore)]
        public object Error { get; set; }

        [JsonProperty("id")]
        public object Id { get; set; }

        public JsonRpcResponse() {
        }
    }
}
