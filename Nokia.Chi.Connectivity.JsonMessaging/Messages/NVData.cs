/*
 * Wraps plain and indexed NV data writes and reads as request/reply round trips over an
 * IJsonMessaging channel. Each method builds a request message and calls SendAndReceive with the
 * caller's timeout. It then wraps the reply in the matching response type and either parses its
 * Result or turns its Error object into a message. Channel failures are rethrown as
 * TimeoutException carrying the original message text. Writes return a string and reads return the
 * decoded bytes.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using System;
   
    public class NVData {
        
        /// <summary>
        /// Shared by all four operations, each of which checks it for null before building a
        /// request.
        /// </summary>
        IJsonMessaging jsonMessaging;
        public NVData(IJsonMessaging jsonMessaging) {
            // The field is always null while the constructor runs, so the argument is stored as
            // given; a null channel only surfaces when an operation is called.
            if (this.jsonMessaging == null)
            {
                this.jsonMessaging = jsonMessaging;
            }
        }
        //{"id":1,"result":{}}
        //{"error":{"message":"ERR_NO_DATA_ERROR","code":30003},"id":1}
        public string WriteNVData(int NVDataId, byte[] NVData, TimeSpan timeSpan)
        {
            // WriteNVData returns the parsed result on success. It returns the text "null" when
            // the reply has neither result nor error, and an empty string for error code 30003.
            // Any other error code makes it throw.
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }
            
            JsonRpcRequest req_writeNVData = new WriteNVDataMessage(NVDataId, NVData);
            Console.WriteLine(req_writeNVData);

            JsonRpcResponse resp_writeNVData;
            try
            {
                // Whatever SendAndReceive throws is rethrown as TimeoutException with only its
                // message text kept; the original exception is not attached as an inner exception.
                resp_writeNVData = jsonMessaging.SendAndReceive(req_writeNVData, timeSpan);
            }
            catch (Exception ex)
            {
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }
            
            if (resp_writeNVData.Result != null)
            {
                Console.WriteLine("WriteNVData: " + resp_writeNVData.Result.ToString());
            }
            
            // The generic reply is re-wrapped so the typed ParseReadResult can be used; Id, Result
            // and Error are copied as is.
            WriteNVDataResponse writenvdataResponse = new WriteNVDataResponse(resp_writeNVData);

            if (writenvdataResponse.Result != null)
            {
                // ParseReadResult looks for a field named result inside the result object. If
                // Result's text is {}, as in the example reply, there is no such field and null is
                // returned.
                return writenvdataResponse.ParseReadResult();
            }
            else if (writenvdataResponse.Result == null && writenvdataResponse.Error == null)
            {
                // Neither result nor error was present, so the literal four-letter string "null"
                // is returned rather than a null reference.
                return "null";
            }
            else
            {
                // Error's text is re-parsed and its code and message are joined. For example, code
                // 30003 with message ERR_NO_DATA_ERROR gives "Json result null! Error code: 30003,
                // message: ERR_NO_DATA_ERROR".
                string result = writenvdataResponse.Error.ToString();
                JObject jsonObject = JObject.Parse(result);

                string errorMessage = "Json result null! Error code: " + jsonObject.SelectToken("code") + 
                    ", message: " + jsonObject.SelectToken("message");

                Console.WriteLine(errorMessage);

                // The int cast requires code to be a number. Code 30003 is reported to the caller
                // as an empty string instead of an exception.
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

        /// <summary>
        /// Follows the same flow and return rules as WriteNVData, with NVDataIndex added to the
        /// request parameters and the result logged only when present.
        /// </summary>
        public string WriteIndexedNVData(int NVDataId, int NVDataIndex, byte[] NVData, TimeSpan timeSpan)
        {
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }

            JsonRpcRequest req_writeNVData = new WriteIndexedNVDataMessage(NVDataId, NVDataIndex, NVData);
            Console.WriteLine(req_writeNVData);

            JsonRpcResponse resp_writeNVData;
            try
            {
                resp_writeNVData = jsonMessaging.SendAndReceive(req_writeNVData, timeSpan);
            }
            catch (Exception ex)
            {
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }

            // Logging is guarded because Result is null on an error reply.
            if (resp_writeNVData.Result != null)
            {
                Console.WriteLine("WriteIndexedNVData: " + resp_writeNVData.Result.ToString());
            }

            WriteIndexedNVDataResponse writenvdataResponse = new WriteIndexedNVDataResponse(resp_writeNVData);

            if (writenvdataResponse.Result != null)
            {
                return writenvdataResponse.ParseReadResult();
            }
            else if (writenvdataResponse.Result == null && writenvdataResponse.Error == null)
            {
                return "null";
            }
            else
            {
                string result = writenvdataResponse.Error.ToString();
                JObject jsonObject = JObject.Parse(result);

                string errorMessage = "Json result null! Error code: " + jsonObject.SelectToken("code") +
                    ", message: " + jsonObject.SelectToken("message");

                Console.WriteLine(errorMessage);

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

        /// <summary>
        /// Returns the bytes decoded from the NVData array of the result. Unlike the write methods,
        /// every error reply here, including code 30003, is thrown as an exception.
        /// </summary>
        public byte[] ReadNVData(int NVDataId, TimeSpan timeSpan)
        {
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }

            JsonRpcRequest req_readNVData = new ReadNVDataMessage(NVDataId);
            Console.WriteLine(req_readNVData.JsonRpc);

            JsonRpcResponse resp_readNVData;
            try
            {
                resp_readNVData = jsonMessaging.SendAndReceive(req_readNVData, timeSpan);
            }
            catch (Exception ex)
            {
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }
            Console.WriteLine(resp_readNVData.Result);
            ReadNVDataResponse readnvdataResponse = new ReadNVDataResponse(resp_readNVData);

            if (readnvdataResponse.Result != null)
            {
                return readnvdataResponse.ParseReadResult();
            }
            else
            {
                // This branch is reached whenever Result is null. Error is re-parsed, and its code
                // and message form the exception text.
                string result = readnvdataResponse.Error.ToString();
                JObject jsonObject = JObject.Parse(result);

                string errorMessage = "Json result null! Error code: " + jsonObject.SelectToken("code") +
                    ", message: " + jsonObject.SelectToken("message");

                Console.WriteLine(errorMessage);

                int errorCode = (int)jsonObject.SelectToken("code");

                throw new Exception(errorMessage);
            }

        }

        /// <summary>
        /// The indexed counterpart of ReadNVData: it sends the identifier plus NVDataIndex and
        /// handles errors the same way, with the result logged only when present.
        /// </summary>
        public byte[] ReadIndexedNVData(int NVDataId, int NVDataIndex, TimeSpan timeSpan)
        {
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }

            JsonRpcRequest req_readNVData = new ReadIndexedNVDataMessage(NVDataId, NVDataIndex);
            Console.WriteLine(req_readNVData.JsonRpc);

            JsonRpcResponse resp_readNVData;
            try
            {
                resp_readNVData = jsonMessaging.SendAndReceive(req_readNVData, timeSpan);
            }
            catch (Exception ex)
            {
                throw new TimeoutException("Exception from messaging was: " + ex.Message);
            }

            if (resp_readNVData.Result != null)
            {
                Console.WriteLine("ReadIndexedNVData: " + resp_readNVData.Result.ToString());
            }

            ReadIndexedNVDataResponse readnvdataResponse = new ReadIndexedNVDataResponse(resp_readNVData);

            if (readnvdataResponse.Result != null)
            {
                return readnvdataResponse.ParseReadResult();
            }
            else
            {
                string result = readnvdataResponse.Error.ToString();
                JObject jsonObject = JObject.Parse(result);

                string errorMessage = "Json result null! Error code: " + jsonObject.SelectToken("code") +
                    ", message: " + jsonObject.SelectToken("message");

                Console.WriteLine(errorMessage);

                int errorCode = (int)jsonObject.SelectToken("code");

                throw new Exception(errorMessage);
            }

        }
    }
}
