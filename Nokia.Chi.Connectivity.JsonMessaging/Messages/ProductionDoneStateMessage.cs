using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
using Newtonsoft.Json.Linq;
using System;

namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    /// <summary>
    ///  Message type ProductionDoneStateMessage that encapsulates all parameters 
    ///  defined in ProductionDoneStateParameters structure
    /// </summary>
    public class ProductionDoneStateMessage : JsonRpcRequest
    {
        /// <summary>
        /// ProductionDoneStateMessage constructor. method will be set to 
        /// ReadProductionDoneState for json request.
        /// </summary>
        public ProductionDoneStateMessage()
        {
            // Sent verbatim as the JSON-RPC method name.
            Method = "ReadProductionDoneState";
            Parameters = new ProductionDoneStateParameters();
        }
    }

    /// <summary>
    /// PSC local internal message type declaration
    /// </summary>
    internal class ProductionDoneStateParameters
    {
        /// <summary>
        /// PSC data type constructor
        /// </summary>
        public ProductionDoneStateParameters()
        {
        }

        /// <summary>
        ///  Version of device management json message
        /// </summary>
        public int MessageVersion
        {
            // Read-only and always 0 for this request.
            get { return 0; }
        }
    }

    /// <summary>
    /// Class for parsing Production Done State out from
    /// Json Response
    /// </summary>
    public class ProductionDoneStateResponse : JsonRpcResponse
    {
        /// <summary>
        /// ProductionDoneStateResponse constructor needs the orginal JsonRpcResponse
        /// </summary>
        /// <param name="response"></param>
        public ProductionDoneStateResponse(JsonRpcResponse response)
        {
            // Copies the received fields so ParseReadResult can work on them. The response passed
            // in must not be null.
            Id = response.Id;
            Result = response.Result;
            Error = response.Error;
        }

        /// <summary>
        /// this function parses the production done state 
        /// </summary>
        /// <returns>product production done state as string</returns>
        public string ParseReadResult()
        {           
            // Expects a non-null Result whose text is a JSON object, or JObject.Parse throws. A
            // missing "ProductionDone" token gives null.
            string resultValue = Result.ToString();
            JObject jsonResult = JObject.Parse(resultValue);
            return (string)jsonResult.SelectToken("ProductionDone");
        }
    }
}
