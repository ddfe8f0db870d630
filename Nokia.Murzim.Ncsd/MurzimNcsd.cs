using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nokia.Chi.Connectivity.JsonMessaging.Messages;
using Nokia.Chi.Connectivity.ProtocolParsers.JsonRpc_20;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Diagnostics;
using Nokia.WindowsPhone8.Definitions;
using Nokia.WindowsPhone8.Definitions.Ncsd;
using Nokia.WindowsPhone8.Definitions.OperatingMode;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Ncsd
{
    /// <summary>
    /// NCSd (the phone's normal mode service) over a Murzim connection: each request is a JSON-RPC 2.0 message,
    /// named as the JSON messages of the Chi connectivity, and its answer holds the value under the request's name
    /// without "Read" (ReadPsn → Psn).
    /// </summary>
    public sealed class MurzimNcsd : IMurzimNcsd
    {
        /// <summary>
        /// How long the phone may take to answer.
        /// </summary>
        private static readonly TimeSpan ReceiveTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The connection to the phone.
        /// </summary>
        private readonly IMurzimConnection connection;

        /// <summary>
        /// The connection's messaging, from Initialize to Release.
        /// </summary>
        private IMurzimMessaging messaging;

        /// <summary>
        /// The id of the last request.
        /// </summary>
        private int requestId;

        /// <summary>
        /// Initializes a new instance of the <see cref="MurzimNcsd"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        private MurzimNcsd(IMurzimConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>
        /// Creates an NCSd instance for the connection.
        /// </summary>
        /// <param name="connection">The connection to the phone in normal mode.</param>
        /// <returns>The NCSd instance; call Initialize before use.</returns>
        public static IMurzimNcsd CreateInstance(IMurzimConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            return new MurzimNcsd(connection);
        }

        /// <summary>
        /// Opens the messaging of the connection.
        /// </summary>
        public void Initialize()
        {
            // Only the first call opens messaging. Each CreateMessaging takes a reference, and
            // Release gives it back once.
            if (this.messaging == null)
            {
                this.messaging = this.connection.CreateMessaging();
            }
        }

        /// <summary>
        /// Releases the messaging.
        /// </summary>
        public void Release()
        {
            // Messaging that is not IReleasable is just dropped. After this, requests throw
            // InvalidOperationException until Initialize runs again.
            var releasable = this.messaging as IReleasable;
            if (releasable != null)
            {
                releasable.Release();
            }

            this.messaging = null;
        }

        /// <summary>
        /// Reads the Product Code.
        /// </summary>
        public string ReadProductCode()
        {
            return (string)this.Read(Request("ReadProductCode"));
        }

        /// <summary>
        /// Reads the IMEI
        /// </summary>
        public string ReadImei()
        {
            return (string)this.Read(new GetImeiMessage());
        }

        /// <summary>
        /// Reads the Production Serial Number.
        /// </summary>
        public string ReadPsn()
        {
            return (string)this.Read(new ReadPsnMessage());
        }

        /// <summary>
        /// Reads HWVersion Infomation
        /// </summary>
        public string ReadHwVersion()
        {
            return (string)this.Read(new GetHwVersionMessage());
        }

        /// <summary>
        /// Reads SWVersion Infomation
        /// </summary>
        public string ReadSwVersion()
        {
            return (string)this.Read(new GetSwVersionMessage());
        }

        /// <summary>
        /// Reads The Public ID
        /// </summary>
        public string ReadPublicId()
        {
            return (string)this.Read(Request("ReadPublicId"));
        }

        /// <summary>
        /// Reads the NCSd Version Infomation
        /// </summary>
        public string ReadNcsdVersion()
        {
            return (string)this.Read(Request("ReadNcsdVersion"));
        }

        /// <summary>
        /// Reads Bluetooth ID
        /// </summary>
        public string ReadBtId()
        {
            return (string)this.Read(Request("ReadBtId"));
        }

        /// <summary>
        /// Reads the WLAN MAC addresses.
        /// </summary>
        public IList<string> ReadWlanMacAddress()
        {
            // The answer value is expected to be a JSON array; each element becomes one string.
            return this.Read(Request("ReadWlanMacAddress")).Values<string>().ToList();
        }

        /// <summary>
        /// Reads the battery level in percent.
        /// </summary>
        public int ReadBatteryLevel()
        {
            return (int)this.Read(new GetBatteryLevelMessage());
        }

        /// <summary>
        /// Reads the MEID.
        /// </summary>
        public string ReadMeid()
        {
            return (string)this.Read(Request("ReadMeid"));
        }

        /// <summary>
        /// Reads the service tag: the phone's signed answer to the terminal challenge.
        /// </summary>
        /// <param name="terminalChallenge">The challenge.</param>
        public byte[] ReadServiceTag(byte[] terminalChallenge)
        {
            if (terminalChallenge == null)
            {
                throw new ArgumentNullException("terminalChallenge");
            }

            // The challenge travels as base64, and so does the answer. An answer that is not
            // base64 throws FormatException. An empty challenge is sent as an empty string.
            return Convert.FromBase64String((string)this.Read(Request("ReadServiceTag", Convert.ToBase64String(terminalChallenge))));
        }

        /// <summary>
        /// Reads the boot methods of the test mode that the phone supports, e.g. "USB".
        /// </summary>
        public IList<string> ReadSupportedTestModeBootMethods()
        {
            return this.Read(Request("ReadSupportedTestModeBootMethods")).Values<string>().ToList();
        }

        /// <summary>
        /// Asks the phone to restart in another mode; it answers, then restarts.
        /// </summary>
        /// <param name="eMode">What to start: the flash application, power off, the test mode (MMOS) or the main OS.</param>
        /// <param name="eResetMethod">How to reset.</param>
        public void SetDeviceMode(WindowsPhone8UefiStartFlag eMode, WindowsPhone8ResetMethod eResetMethod)
        {
            DeviceModeChange.DeviceMode deviceMode;
            // Flags without a case, including the main OS, map to Normal.
            switch (eMode)
            {
                case WindowsPhone8UefiStartFlag.StartUefiFlashApp:
                    deviceMode = DeviceModeChange.DeviceMode.Flash;
                    break;
                case WindowsPhone8UefiStartFlag.StartPowerOff:
                    deviceMode = DeviceModeChange.DeviceMode.PowerOff;
                    break;
                case WindowsPhone8UefiStartFlag.StartMmos:
                    deviceMode = DeviceModeChange.DeviceMode.Test;
                    break;
                default:
                    deviceMode = DeviceModeChange.DeviceMode.Normal;
                    break;
            }

            // Enum member names go on the wire as strings, so renaming a member changes the
            // request. Only the error check applies to the answer; its result is not read.
            this.Exchange(new SetDeviceModeMessage(deviceMode.ToString(), eResetMethod.ToString()));
        }

        /// <summary>
        /// Creates a request without parameters other than the message version, or with the terminal challenge.
        /// </summary>
        /// <param name="method">The request's name.</param>
        /// <param name="terminalChallenge">The challenge (base64), or null.</param>
        /// <returns>The request.</returns>
        private static JsonRpcRequest Request(string method, string terminalChallenge = null)
        {
            // Anonymous types serialize with their property names, giving {"MessageVersion":0} or
            // {"MessageVersion":0,"TerminalChallenge":"..."}. The object cast lets the two types
            // share one conditional.
            return new JsonRpcRequest(method)
            {
                Parameters = terminalChallenge == null
                    ? (object)new { MessageVersion = 0 }
                    : new { MessageVersion = 0, TerminalChallenge = terminalChallenge }
            };
        }

        /// <summary>
        /// Sends a read request and gives the value that the answer holds under its name.
        /// </summary>
        /// <param name="request">The request, named Read….</param>
        /// <returns>The value.</returns>
        private JToken Read(JsonRpcRequest request)
        {
            // Strips the first four characters without checking them: ReadPsn gives Psn. A Method
            // that does not start with Read would look up the wrong property.
            var name = request.Method.Substring("Read".Length);
            var value = this.Exchange(request)[name];
            // A missing property throws. One present with JSON null passes, and the string readers
            // then get null.
            if (value == null)
            {
                throw new InvalidResponseException(string.Format("{0}: the answer has no {1}.", request.Method, name));
            }

            return value;
        }

        /// <summary>
        /// Sends a request and receives its answer.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The answer's result.</returns>
        /// <exception cref="InvalidResponseException">The phone answered with an error, or not JSON-RPC.</exception>
        private JObject Exchange(JsonRpcRequest request)
        {
            if (this.messaging == null)
            {
                throw new InvalidOperationException("Instance not initialized.");
            }

            // Ids start at 1. The id is written into the request object before serializing, so
            // each send gets a fresh one.
            request.Id = ++this.requestId;
            var text = JsonConvert.SerializeObject(request);
            Tracer<MurzimNcsd>.WriteInformation("Request: {0}", text);
            // The receive timeout also bounds the send.
            this.messaging.Send(Encoding.ASCII.GetBytes(text), ReceiveTimeout);
            // ASCII is used both ways, so characters outside it become '?'. An empty answer
            // (reception stopped) deserializes to null and fails below, reporting the raw empty
            // text.
            var answer = Encoding.ASCII.GetString(this.messaging.Receive(ReceiveTimeout));
            Tracer<MurzimNcsd>.WriteInformation("Answer: {0}", answer);
            JsonRpcResponse response;
            try
            {
                response = JsonConvert.DeserializeObject<JsonRpcResponse>(answer);
            }
            catch (JsonException e)
            {
                throw new InvalidResponseException(request.Method + ": the answer is not JSON-RPC: " + answer, e);
            }

            // An error answer has no result. Its code and message are reported when Error is an
            // object; otherwise the raw answer is.
            if (response == null || response.Result == null)
            {
                var error = response == null ? null : response.Error as JObject;
                throw new InvalidResponseException(string.Format("{0} failed: {1}", request.Method, error == null ? answer : error["code"] + " " + error["message"]));
            }

            // A result that is not an object, such as a bare string, becomes empty. Read then
            // reports the missing property, and Exchange callers see success.
            return response.Result as JObject ?? new JObject();
        }

        #region Members that Antares does not use

        /// <summary>Not supported.</summary>
        public string ReadTypeDesignator() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadModelName() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadBasicProductCode() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadModuleCode() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public SimLockActiveInfo ReadSimLockActive() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public SimLockActiveInfo ReadSimLockActiveTemp() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadOperatorName() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public void SetImsTestModeSetting(bool enable) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public WindowsPhone8ImsTestModeSettings ReadImsTestModeSetting() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public void UnlockNvSpc(string codeString) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadManufacturerModelName() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadPvkAvailable() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public WindowsPhone8SecurityMode ReadSecurityMode() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public WindowsPhone8ConfigAccessMode ReadConfigAccessMode() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadRdCertificateAvailable() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadBspVersion() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadAkVersion() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public int ReadLogFileSize(string logFileName) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public LogFileContent ReadLogFile(string logFileName, int offset, int size) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public void DeleteLogFile(string logFileName) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public void SetSecurityDriverLogLevel(WindowsPhone8SecurityDriverLogLevel eLogLevel) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadNCSdTypeDesignator() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadProductionDoneState() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadUefiSecureBootEnabled() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public int ReadHVBatteryAuthFailedCount() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public int ReadHVBatteryAuthSuccessCount() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public int ReadHVBatteryMaxTriesCount() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public byte[] ReadHVBatteryUid() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public IList<string> ReadSupportedLogFiles() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadPlatformSecureBootEnabled() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadSecureFfuEnabled() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadDebugDisabled() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public bool ReadSHKEnabled() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public void SetApnSettings() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public WindowsPhone8ProductOperatingMode ReadDeviceMode() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadSerialNumber(int subscriptionId) { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadPrlId() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadLabelId() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public string ReadConfigurationId() { throw new NotSupportedException(); }

        /// <summary>Not supported.</summary>
        public void ResetPhone() { throw new NotSupportedException(); }

        #endregion
    }
}
