/*
 * Builds a JSON-RPC request with method ReadSerialNumber. Its only parameter is MessageVersion, a
 * getter-only property fixed at 0 that Newtonsoft.Json writes into params.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    //{"method":"ReadSerialNumber","params":{"MessageVersion":0},"jsonrpc":"2.0"}
    public class GetImeiMessage : JsonRpcRequest {

        public GetImeiMessage() {
            this.Method = "ReadSerialNumber";

            this.Parameters = new GetImeiParameters();
        }
    }

    internal class GetImeiParameters {

        public GetImeiParameters() {
        }

        public int MessageVersion {
            get {
                return 0;
            }
        }

    }
}
