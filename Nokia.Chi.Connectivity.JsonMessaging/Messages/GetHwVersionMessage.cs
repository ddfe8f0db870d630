/*
 * Builds the ReadHWVersion JSON-RPC request. Its internal parameters class has getter-only
 * MessageVersion and AsicIndex properties that both return 0, so the params object never varies
 * between requests.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"ReadHWVersion","params":{"MessageVersion":0, "AsicIndex":0},"jsonrpc":"2.0"}
    public class GetHwVersionMessage : JsonRpcRequest
    {
        public GetHwVersionMessage()
        {
            Method = "ReadHWVersion";

            Parameters = new GetHwVersionParameters();
        }
    }

    internal class GetHwVersionParameters
    {
        public GetHwVersionParameters()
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
