/*
 * Builds the SetDeviceMode request. Params carries MessageVersion 0 plus the device mode and reset
 * method strings as given, with no validation here. DeviceModeChange fills them from its enum
 * member names, such as PowerOffImmediate and SwReset, so only those spellings come from that
 * path.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    //{"method":"SetDeviceMode","params":{"MessageVersion":0, "DeviceMode":"PowerOffImmediate", ResetMethod:[SwReset/HwReset]},"jsonrpc":"2.0"}
    public class SetDeviceModeMessage : JsonRpcRequest {

        public SetDeviceModeMessage(string deviceMode, string resetMethod) {
            Method = "SetDeviceMode";
            Parameters = new SetDeviceModeParameters(deviceMode, resetMethod);
        }
    }

    internal class SetDeviceModeParameters {

        public SetDeviceModeParameters(string deviceMode, string resetMethod) {
            DeviceMode = deviceMode;
            ResetMethod = resetMethod;
        }

        public int MessageVersion {
            get {
                return 0;
            }
        }
        public string DeviceMode { get; set;  }
        public string ResetMethod { get; set; }
    }
}
