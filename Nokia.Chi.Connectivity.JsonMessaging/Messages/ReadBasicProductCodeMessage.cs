/*
 * Builds the ReadBasicProductCode JSON-RPC request. Its internal parameters class exposes only
 * MessageVersion, fixed at 0, which Newtonsoft.Json writes into the params object.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"ReadBasicProductCode","params":{"MessageVersion":0},"jsonrpc":"2.0"}
    public class ReadBasicProductCodeMessage : JsonRpcRequest {

        public ReadBasicProductCodeMessage() {
            Method = "ReadBasicProductCode";

            Parameters = new ReadBasicProductCodeParameters();
        }
    }

    internal class ReadBasicProductCodeParameters {

        public ReadBasicProductCodeParameters() {
        }

        public int MessageVersion {
            get {
                return 0;
            }
        }
    }
}
