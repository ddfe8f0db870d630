/*
 * Serves as the base for the request messages. Subclasses set method and params, JsonProperty
 * attributes map the properties to the lowercase JSON-RPC 2.0 member names, and jsonrpc is always
 * "2.0".
 */
namespace Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20 {
    using Newtonsoft.Json;

    public class JsonRpcRequest {

        public JsonRpcRequest() {
        }

        public JsonRpcRequest(string method) {
            this.Method = method;
        }

        [JsonProperty("jsonrpc")]
        public string JsonRpc { get { return "2.0"; } }

        [JsonProperty("id")]
        public object Id { get; set; }

        [JsonProperty("method")]
        public string Method { get; set; }

        [JsonProperty("params")]
        public object Parameters { get; set; }
    }
}
