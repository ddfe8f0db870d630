/*
 * Builds the JSON-RPC request whose method is NOKH. Newtonsoft.Json serializes the getter-only
 * properties of the internal parameters class into the params object, so MessageVersion and
 * AsicIndex are both always 0, as in the example above.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"NOKH","params":{"MessageVersion":0, "AsicIndex":0},"jsonrpc":"2.0"}
    public class FlashGetPsnMessage : JsonRpcRequest
    {
        public FlashGetPsnMessage()
        {
            Method = "NOKH";

            Parameters = new FlashReadPsnParameters();
        }
    }

    internal class FlashReadPsnParameters
    {
        public FlashReadPsnParameters()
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
