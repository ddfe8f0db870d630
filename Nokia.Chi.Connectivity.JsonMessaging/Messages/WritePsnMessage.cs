/*
 * Builds the WritePsn JSON-RPC request. Params carries MessageVersion 0 and the Psn string exactly
 * as passed, with no format check here.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"WritePsn","params":{"MessageVersion":0, "Psn":"08-46133-001"},"jsonrpc":"2.0"}
    public class WritePsnMessage : JsonRpcRequest {

        public WritePsnMessage(string psn) {
            Method = "WritePsn";
            Parameters = new WritePsnParameters(psn);
        }
    }

    internal class WritePsnParameters {

        public WritePsnParameters(string psn) {
            Psn = psn;
        }

        public int MessageVersion {
            get {
                return 0;
            }
        }

        public string Psn { get; set; }
    }
}
