/*
 * Builds the ReadPsn JSON-RPC request. Its internal parameters class has getter-only
 * MessageVersion and AsicIndex properties that both return 0, so every request carries the params
 * object shown in the example.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;

    //{"method":"ReadPsn","params":{"MessageVersion":0, "AsicIndex":0},"jsonrpc":"2.0"}
    public class ReadPsnMessage : JsonRpcRequest
    {
        public ReadPsnMessage()
        {
            Method = "ReadPsn";

            Parameters = new ReadPsnParameters();
        }
    }

    internal class ReadPsnParameters
    {
        public ReadPsnParameters()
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
