/*
 * Builds the ReadSwVersion JSON-RPC request. Its internal parameters class carries only
 * MessageVersion, a getter-only property fixed at 0, which is serialized into params.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"ReadSwVersion","params":{"MessageVersion":0},"jsonrpc":"2.0"}
    public class GetSwVersionMessage : JsonRpcRequest
    {
        public GetSwVersionMessage()
        {
            Method = "ReadSwVersion";

            Parameters = new GetSwVersionParameters();
        }
    }

    internal class GetSwVersionParameters
    {
        public GetSwVersionParameters()
        {
        }

        public int MessageVersion
        {
            get
            {
                return 0;
            }
        }
    }
}
