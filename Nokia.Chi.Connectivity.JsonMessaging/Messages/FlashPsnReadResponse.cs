/*
 * Copies Id, Result and Error from a generic JsonRpcResponse and reads the NOKH string field from
 * the result object. ParseReadResult re-parses Result's text, so Result must be non-null and hold
 * a JSON object.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    public class FlashPsnReadResponse : JsonRpcResponse
    {
        public FlashPsnReadResponse(JsonRpcResponse response)
        {
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        public string ParseReadResult()
        {
            string result = this.Result.ToString();
            JObject jsonObject = JObject.Parse(result);

            return (string)jsonObject.SelectToken("NOKH");
        }
    }
}
