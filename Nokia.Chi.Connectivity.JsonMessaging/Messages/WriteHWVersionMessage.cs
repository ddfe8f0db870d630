using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;


namespace Nokia.Chi.Connectivity.JsonMessaging.Messages
{
    /// <summary>
    ///  Message type WriteHwVersionMessage that encapsulates all parameters defined in WriteHWVersionParameters structure
    /// </summary>
    [System.CLSCompliant(false)]
    public class WriteHwVersionMessage : JsonRpcRequest
    {
        /// <summary>
        /// The hwid string is passed on unchanged as HWVersion. Null or empty values are not
        /// checked.
        /// </summary>
        public WriteHwVersionMessage(string hwid)
        {
            Method = "WriteHWVersion";
            Parameters = new WriteHwVersionParameters(hwid);
        }

    }



    /// <summary>
    /// PSC local internal message type declaration
    /// </summary>
    internal class WriteHwVersionParameters
    {
        /// <summary>
        /// PSC data type constructor
        /// </summary>
        public WriteHwVersionParameters(string hwid)
        {
            
            HWVersion = hwid;
        }

        /// <summary>
        ///  Version of device management json message
        /// </summary>
        public int MessageVersion
        {
            // Read-only and always 0 for this request.
            get { return 0; }
        }

        /// <summary>
        ///  Hardware version
        /// </summary>
        public string HWVersion { get; set; }
    }
}
