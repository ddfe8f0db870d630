/*
 * Builds the ReadEnoSwVersion JSON-RPC request. Its internal parameters class has getter-only
 * MessageVersion and AsicIndex properties that both return 0, so every request carries the same
 * params object, as in the example above.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"ReadEnoSwVersion","params":{"MessageVersion":0, "AsicIndex":0},"jsonrpc":"2.0"}
    public class GetEnoSwVersionMessage : JsonRpcRequest
    {
        public GetEnoSwVersionMessage()
        {
            Method = "ReadEnoSwVersion";

            Parameters = new GetEnoSwVersionParameters();
        }
    }

    internal class GetEnoSwVersionParameters
    {
        public GetEnoSwVersionParameters()
        {
        }

        public int MessageVersion
        {
            get
            {
                return 0;
            }
        }
        public int AsicIndex
        {
            get
            {
                return 0;
            }
        }
    }
}
