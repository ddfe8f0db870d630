/*
 * Copies Id, Result and Error from a generic reply, echoes the raw result to the console and
 * extracts the BatteryLevel number from the result object.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json.Linq;

    public class GetBatteryLevelResponse : JsonRpcResponse {

        public GetBatteryLevelResponse(JsonRpcResponse response) {
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        public string ParseReadResult() {

            string result = this.Result.ToString();
            System.Console.WriteLine(this.Result.ToString());
            JObject jsonObject = JObject.Parse(result);
                         
            // The int cast needs BatteryLevel to hold a number; for {"BatteryLevel":3700} the
            // method returns the string "3700".
            int batteryPel = (int)jsonObject.SelectToken("BatteryLevel");
            return System.Convert.ToString(batteryPel); ;
        }
    }
}
