/*
 * Builds the ReadBatteryLevel JSON-RPC request. The internal parameters class exposes only
 * MessageVersion, fixed at 0, which Newtonsoft.Json writes into the params object shown above.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"ReadBatteryLevel","params":{"MessageVersion":0},"jsonrpc":"2.0"}
    public class GetBatteryLevelMessage : JsonRpcRequest {

        public GetBatteryLevelMessage() {
            Method = "ReadBatteryLevel";

            Parameters = new GetBatteryLevelParameters();
        }
    }

    internal class GetBatteryLevelParameters {

        public GetBatteryLevelParameters() {
        }

        public int MessageVersion {
            get {
                return 0;
            }
        }
    }

}
