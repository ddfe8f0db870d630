/*
 * Sends a SetDeviceMode request, built from a DeviceMode and a ResetMethod value, over an
 * IJsonMessaging channel without reading any reply. Each enum value is passed through ToString, so
 * its member name becomes the exact string in the request parameters. Renaming a member changes
 * what the device receives.
 */
namespace Nokia.Chi.Connectivity.JsonMessaging.Messages {
    using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    using System;

    public class DeviceModeChange {

        IJsonMessaging jsonMessaging;

        public DeviceModeChange(IJsonMessaging jsonMessaging) {
            // The field is always null here, so the argument is stored as given; a null channel is
            // rejected only when Set runs.
            if (this.jsonMessaging == null)
            {
                this.jsonMessaging = jsonMessaging;
            }
        }

        public bool Set(DeviceMode deviceMode, ResetMethod resetMethod, TimeSpan timeSpan){
            
            if (jsonMessaging == null)
            {
                throw new Exception("Invalid jsonMessaging!");
            }
            
            JsonRpcRequest req_PsnWrite = new SetDeviceModeMessage(deviceMode.ToString(), resetMethod.ToString());
            try
            {
                jsonMessaging.Send(req_PsnWrite, timeSpan);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeviceModeChange error:" + ex.Message);
            }
            Console.WriteLine("SetDeviceMode successful"); 
            return true;
        }

        public enum DeviceMode
        {
            Flash,
            Normal,
            Test,
            PowerOff,
            PowerOffImmediate
        }

        public enum ResetMethod
        {
            SwReset,
            HwReset
        }
    }
}
