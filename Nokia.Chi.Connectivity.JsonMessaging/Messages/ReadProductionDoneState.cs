/*
 * Reads the device's production-done state by sending a ReadProductionDoneState JSON-RPC request
 * through an IJsonMessaging handle and interpreting the reply. A non-null result is parsed to its
 * ProductionDone value through ProductionDoneStateResponse. An error whose code equals
 * VariableNotInEngDbErrorCode yields an empty string, while any other error, or a reply with
 * neither result nor error, raises InvalidOperationException.
 */
using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Chi.Connectivity.JsonMessaging.Messages;
using  Newtonsoft.Json.Linq;
using System;

namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    /// <summary>
    /// parse the Production Done State from Device Response.
    /// </summary>
    public class ReadProductionDoneState
    {
        private const int VariableNotInEngDbErrorCode = 30003;

        private IJsonMessaging jsonMessaging;

        /// <summary>
        /// Constructor method will make internal
        /// json messaging instance
        /// </summary>
        /// <param name="jsonMessaging">JSON Messaging module handle</param>
        public ReadProductionDoneState(IJsonMessaging jsonMessaging) {
            // A null argument is stored as is; GetReadProductionDoneState rejects it only when
            // called.
            if (this.jsonMessaging == null) {
                this.jsonMessaging = jsonMessaging;
            }
        }

        /// <summary>
        /// Parse the Production Done State from Json Response.
        /// </summary>
        /// <param name="timeSpan">Timeout</param>
        /// <returns>Production Done State of the device.</returns>
        public string GetReadProductionDoneState(TimeSpan timeSpan)
        {
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }
            JsonRpcRequest request = new ProductionDoneStateMessage();

            JsonRpcResponse response;
            // Every exception from SendAndReceive, such as a busy transaction lock or an
            // undecodable reply, is rethrown as TimeoutException carrying only the original
            // message text.
            try
            {
                response = jsonMessaging.SendAndReceive(request, timeSpan);
            }
            catch (Exception e)
            {
                throw new System.TimeoutException("Exception from messaging was: " + e.Message);
            }
            ProductionDoneStateResponse product = new ProductionDoneStateResponse(response);

            if (product.Result != null)
            {
                // ParseReadResult returns the ProductionDone token as a string, or null when the
                // result object lacks that token.
                return product.ParseReadResult();
            }
            else
            {
                string _errorCode = string.Empty;
                string _errorMessage = string.Empty;

                if (product.Error != null)
                {
                    _errorCode = product.Error.ToString();

                    JObject jsonError = JObject.Parse(_errorCode);
                    _errorMessage = "Json result null! Error code: " + jsonError.SelectToken("code") + ", message: " + jsonError.SelectToken("message");
                    Console.WriteLine(_errorMessage);

                    int errorCodeint = (int)jsonError.SelectToken("code");
                    // The comparison is numeric, so an error with code 30003 is treated as a
                    // missing value and returns empty instead of throwing.
                    if (errorCodeint == VariableNotInEngDbErrorCode)
                    {
                        return string.Empty;
                    }
                }

                else
                {
                    _errorMessage = "Json result null! No error code: Wrong  connection in use?!";
                }

                // Reached for every other error code and for a reply carrying no error object.
                throw new System.InvalidOperationException(_errorMessage);
            }
        }
    } // end write ReadProductionDoneState
} // end namespace
