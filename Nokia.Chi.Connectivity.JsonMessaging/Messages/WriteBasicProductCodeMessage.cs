using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;

namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    /// <summary>
    ///  Message type WriteBasicProductCodeMessage that encapsulates all parameters defined in 
    ///  WriteBasicProductCodeParameters structure
    /// </summary>
    public class WriteBasicProductCodeMessage : JsonRpcRequest
    {
        /// <summary>
        /// The code is wrapped unchanged. Null or empty values are not checked here.
        /// </summary>
        public WriteBasicProductCodeMessage(string WriteBasicProductCode)
        {
            Method = "WriteBasicProductCode";
            // Method name and parameter object together form the JSON-RPC request.
            Parameters = new WriteBasicProductCodeParameters(WriteBasicProductCode);
        }
    }

    /// <summary>
    /// PSC local internal message type declaration
    /// </summary>
    internal class WriteBasicProductCodeParameters
    {
        /// <summary>
        /// PSC data type constructor
        /// </summary>
        public WriteBasicProductCodeParameters(string basicProductCode)
        {
            BasicProductCode = basicProductCode;
        }

        /// <summary>
        ///  Version of message
        /// </summary>
        public int MessageVersion
        {
            // Read-only and always 0 for this request.
            get { return 0; }
        }

        /// <summary>
        ///  Code for Product
        /// </summary>
        public string BasicProductCode { get; set; }
    }
}
