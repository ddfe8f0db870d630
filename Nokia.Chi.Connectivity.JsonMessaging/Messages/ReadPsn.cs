/*
 * Reads the Psn value over an IJsonMessaging channel. GetPsn sends a ReadPsnMessage with the
 * caller's timeout, wraps the reply in PsnReadResponse and returns the string under Psn. If Result
 * is null, the error's code decides the outcome: 30003 gives an empty string, and any other code
 * throws an exception with the code and message.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using System;

    public class ReadPsn
    {
        IJsonMessaging jsonMessaging;
        public ReadPsn(IJsonMessaging jsonMessaging)
        {
            // The field is always null while the constructor runs, so the argument is stored as
            // given, even when null.
            if (this.jsonMessaging == null)
            {
                this.jsonMessaging = jsonMessaging;
            }
        }
        //{"id":1,"result":{"Psn":"08-49146-025"}}
        public string GetPsn(TimeSpan timeSpan)
        {
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }
            JsonRpcRequest req_getpsn = new ReadPsnMessage();
            JsonRpcResponse resp_getpsn;
            try
            {
                // Any failure from SendAndReceive is rethrown as TimeoutException carrying only
                // its message text.
                resp_getpsn = jsonMessaging.SendAndReceive(req_getpsn, timeSpan);
            }
            catch (Exception ex)
            {
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }
            PsnReadResponse getpsnResponse = new PsnReadResponse(resp_getpsn);

            if (getpsnResponse.Result != null)
            {
                // For the example reply above, this returns the Psn text exactly as the device
                // sent it.
                return getpsnResponse.ParseReadResult();
            }
            else
            {
                string result = getpsnResponse.Error.ToString();
                JObject jsonObject = JObject.Parse(result);

                string errorMessage = "Json result null! Error code: " + jsonObject.SelectToken("code") +
                    ", message: " + jsonObject.SelectToken("message");                              

                Console.WriteLine(errorMessage);
                
                // The int cast needs code to be numeric. Code 30003 is turned into an empty
                // string, so callers must treat "" as no value rather than as an error.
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
