/*
 * Defines the NV data messages: four request classes (plain and indexed write and read), each
 * setting a method name, Id 1 and an internal parameters object, and four response classes that
 * copy a generic reply and parse it. Writes send bytes as a JSON array of integers, and reads turn
 * the returned NVData array back into bytes. The NVData class drives these round trips.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Linq;

    //{"method":"WriteNVData","params":{"MessageVersion":0, "ID":54138, "NVData":[0x11, 0x22, 0x33, 0x44]},"jsonrpc":"2.0"}
    public class WriteNVDataMessage : JsonRpcRequest
    {
        public WriteNVDataMessage(int NVDataId, byte[] NVdata)
        {
            Method = "WriteNVData";
            // Unlike the other request types in this namespace, the NV data requests set Id
            // explicitly, and all four use 1.
            Id = 1;
            Parameters = new WriteNVDataParameters(NVDataId, NVdata);
        }
    }
    
    //{"method":"WriteIndexedNVData","params":{"MessageVersion":0, "ID":54138, "Index":1, "NVData":[0x11, 0x22, 0x33, 0x44]},"jsonrpc":"2.0"}
    public class WriteIndexedNVDataMessage : JsonRpcRequest
    {
        public WriteIndexedNVDataMessage(int NVDataId, int NVDataIndex , byte[] NVData)
        {
            Method = "WriteIndexedNVData";
            Id = 1;
            Parameters = new WriteIndexedNVDataParameters(NVDataId, NVDataIndex, NVData);
        }
    }

    //{"method":"ReadNVData","params":{"MessageVersion":0, "ID":54138},"id":1,"jsonrpc":"2.0"}
    public class ReadNVDataMessage : JsonRpcRequest
    {
        public ReadNVDataMessage(int NVDataId)
        {
            Method = "ReadNVData";
            Id = 1;
            Parameters = new ReadNVDataParameters(NVDataId);
        }
    }
    //{"method":"ReadIndexedNVData","params":{"MessageVersion":0, "ID":54138, "Index":1},"id":1,"jsonrpc":"2.0"}
    public class ReadIndexedNVDataMessage : JsonRpcRequest
    {
        public ReadIndexedNVDataMessage(int NVDataId, int NVDataIndex)
        {
            Method = "ReadIndexedNVData";
            Id = 1;
            Parameters = new ReadIndexedNVDataParameters(NVDataId, NVDataIndex);
        }
    }

    internal class WriteNVDataParameters
    {
        /// <summary>
        /// The bytes are copied into an int array so the serializer writes a list of numbers; for
        /// example, 0x11, 0x22, 0x33, 0x44 become [17,34,51,68]. Newtonsoft.Json would write a
        /// byte[] as a base64 string instead.
        /// </summary>
        public WriteNVDataParameters(int NVDataId, byte[] NVData)
        {
            ID = NVDataId;
            // A null byte array throws at NVData.Length, while an empty array gives an empty list.
            int[] nvdata = new int[NVData.Length];
            for (int i = 0; i < NVData.Length; i++)
            {
                nvdata[i] = (int)NVData[i];
            }
            this.NVData = nvdata;
        }

        public int MessageVersion
        {
            get
            {
                return 0;
            }
        }

        public int ID { get; set; }

        public int[] NVData { get; set; }
    }
   
    internal class WriteIndexedNVDataParameters
    {
        /// <summary>
        /// Uses the same byte-to-int widening as WriteNVDataParameters, plus the Index field.
        /// </summary>
        public WriteIndexedNVDataParameters(int NVDataId, int NVDataIndex, byte[] NVData)
        {
            ID = NVDataId;
            Index = NVDataIndex;
            int[] nvdata = new int[NVData.Length];
            for (int i = 0; i < NVData.Length; i++)
            {
                nvdata[i] = (int)NVData[i];
            }
            this.NVData = nvdata;
        }

        public int MessageVersion
        {
            get
            {
                return 0;
            }
        }

        public int ID { get; set; }
        public int Index { get; set; }
        public int[] NVData { get; set; }
    }
    
    /// <summary>
    /// Read parameters carry only the identifier next to MessageVersion 0; the indexed form below
    /// adds Index.
    /// </summary>
    internal class ReadNVDataParameters
    {
        public ReadNVDataParameters(int NVDataId)
        {
            ID = NVDataId;
        }

        public int MessageVersion
        {
            get
            {
                return 0;
            }
        }

        public int ID { get; set; }
    }
    
    internal class ReadIndexedNVDataParameters
    {
        public ReadIndexedNVDataParameters(int NVDataId, int NVDataIndex)
        {
            ID = NVDataId;
            Index = NVDataIndex;
        }

        public int MessageVersion
        {
            get
            {
                return 0;
            }
        }

        public int ID { get; set; }
        public int Index { get; set; }
    }
    
    /*{"id":1,"result":{}}*/
    public class WriteNVDataResponse : JsonRpcResponse
    {
        /// <summary>
        /// Copies the generic reply's Id, Result and Error so ParseReadResult can act on them.
        /// </summary>
        public WriteNVDataResponse(JsonRpcResponse response)
        {
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }
        /*
         * result received
         * {"id":1,"result":{}}
         * error received
         * {"error":{"message":"ERR_NO_DATA_ERROR","code":30003},"id":1}
         * */
        public string ParseReadResult()
        {
            // Result's text is re-parsed, so Result must not be null; NVData.WriteNVData checks
            // this before calling.
            string result = this.Result.ToString();
            JObject jsonObject = JObject.Parse(result);

            // Looks for a field named result inside the result object. If Result's text is {},
            // there is no such field and null is returned.
            return (string)jsonObject.SelectToken("result");
        }
    }
    /*{"id":1,"result":{}}*/
    public class WriteIndexedNVDataResponse : JsonRpcResponse
    {
        public WriteIndexedNVDataResponse(JsonRpcResponse response)
        {
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }
        /*
         * result received
         * {"id":1,"result":{}}
         * error received
         * {"error":{"message":"ERR_NO_DATA_ERROR","code":30003},"id":1}
         * */
        public string ParseReadResult()
        {
            // Uses the same lookup as WriteNVDataResponse, so an empty result object yields null
            // here too.
            string result = this.Result.ToString();
            JObject jsonObject = JObject.Parse(result);

            return (string)jsonObject.SelectToken("result");
        }
    }
   
    //{"id":1,"result":{"NVData":[0,0,0,0]}}
    public class ReadNVDataResponse : JsonRpcResponse
    {

        public ReadNVDataResponse(JsonRpcResponse response)
        {
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Decodes the NVData array of the result into bytes. Each element is read as an int, then
        /// cast to byte, which in the default unchecked context keeps the low 8 bits: 255 gives
        /// 0xFF and 256 gives 0x00. The reply [0,0,0,0] gives four zero bytes.
        /// </summary>
        public byte[] ParseReadResult()
        {
            string result = this.Result.ToString();
            JObject jsonObject = JObject.Parse(result);

            // The JArray cast fails if NVData is present but not an array. If the field is
            // missing, arr is null and the Select below throws.
            JArray arr = (JArray)jsonObject.SelectToken("NVData");

            //convert to int[]
            int[] intArray = arr.Select(jv => (int)jv).ToArray();

            //convert to byte
            byte[] buf = new byte[intArray.Length];
            // arr.Count equals intArray.Length because intArray was built element by element from
            // arr.
            for (int i = 0; i < arr.Count; i++)
            {
                buf[i] = (byte) intArray[i];
            }

            return buf;
        }
    }

    //{"id":1,"result":{"NVData":[0,0,0,0]}}
    public class ReadIndexedNVDataResponse : JsonRpcResponse
    {

        public ReadIndexedNVDataResponse(JsonRpcResponse response)
        {
            this.Id = response.Id;
            this.Result = response.Result;
            this.Error = response.Error;
        }

        /// <summary>
        /// Decodes the NVData array into bytes exactly as ReadNVDataResponse.ParseReadResult does,
        /// truncating each value to its low 8 bits.
        /// </summary>
        public byte[] ParseReadResult()
        {
            string result = this.Result.ToString();
            JObject jsonObject = JObject.Parse(result);

            JArray arr = (JArray)jsonObject.SelectToken("NVData");

            //convert to int[]
            int[] intArray = arr.Select(jv => (int)jv).ToArray();

            //convert to byte
            byte[] buf = new byte[intArray.Length];
            for (int i = 0; i < arr.Count; i++)
            {
                buf[i] = (byte)intArray[i];
            }

            return buf;
        }
    }
}
