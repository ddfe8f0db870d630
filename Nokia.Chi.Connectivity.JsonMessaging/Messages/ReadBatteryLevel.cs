/*
 * Requests the battery level over an IJsonMessaging channel and returns it as a decimal string.
 * GetBatteryLevel sends a GetBatteryLevelMessage, wraps the reply in GetBatteryLevelResponse and
 * parses BatteryLevel from the result. An error reply with code 30003 becomes an empty string, and
 * any other code becomes an exception.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using System;

    public class ReadBatteryLevel {
        
        IJsonMessaging jsonMessaging;
        public ReadBatteryLevel(IJsonMessaging jsonMessaging) {
            // The field is always null here, so the argument is stored as given; a null channel is
            // rejected only when GetBatteryLevel runs.
            if (this.jsonMessaging == null)
            {
                this.jsonMessaging = jsonMessaging;
            }
        }
        //{"id":1,"result":{"BatteryLevel":3700}}
        public string GetBatteryLevel(TimeSpan timeSpan) {
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }
            JsonRpcRequest req_getbattlvl = new GetBatteryLevelMessage();
            
            JsonRpcResponse resp_getbattlvl;
            try
            {
                // Every channel failure, timeout or not, is rethrown as TimeoutException carrying
                // only the original message.
                resp_getbattlvl = jsonMessaging.SendAndReceive(req_getbattlvl, timeSpan);
            }
            catch (Exception ex)
            {
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }
            GetBatteryLevelResponse getbattlvl = new GetBatteryLevelResponse(resp_getbattlvl);

            if (getbattlvl.Result != null)
            {
                // With the reply shown above, this returns "3700".
                return getbattlvl.ParseReadResult();
            }
            else
            {
                // This branch is reached whenever Result is null; Error's code and message are
                // joined into the logged and thrown text.
                string result = getbattlvl.Error.ToString();
                JObject jsonObject = JObject.Parse(result);

                string errorMessage = "Json result null! Error code: " + jsonObject.SelectToken("code") +
                    ", message: " + jsonObject.SelectToken("message");

                Console.WriteLine(errorMessage);

                int errorCode = (int)jsonObject.SelectToken("code");

                if ((int)jsonObject.SelectToken("code") == 30003)
                {
                    return string.Empty;
                }
                else
                {
                    throw new Exception(errorMessage);
                }
            }
        }
    }
}
