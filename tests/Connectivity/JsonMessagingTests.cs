/*
 * Drives the JSON messaging layer against the phone that PhoneTests plugs in. Each test queues a
 * canned reply with Reply and calls a message helper. It then checks the parsed value and, through
 * AssertRequest, the JSON-RPC request the phone last received. The constructor opens a
 * ChiLucidConnection on interface 4 and wraps it in JSON messaging. Dispose releases the two in
 * reverse order before the base class unplugs the phone. Replies are used in queue order, so each
 * Reply must come before the call that reads it.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Nokia.Chi.Connectivity.JsonMessaging;
using Nokia.Chi.Connectivity.JsonMessaging.Messages;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Xunit;

namespace Nokia.Tests.Connectivity
{
    [Collection("Phone")]
    public sealed class JsonMessagingTests : PhoneTests
    {
        private readonly ChiLucidConnection connection;
        private readonly IJsonMessaging json;

        public JsonMessagingTests()
        {
            // Interface 4 is the JSON interface of the phone that PhoneTests declares. Both the
            // connection and the messaging must be initialized before any message is sent.
            this.connection = ChiLucidConnection.CreateInstance(this.PathOf(4));
            this.connection.Initialize();
            this.json = JsonMessaging.CreateInstance(this.connection);
            this.json.Initialize();
        }

        [Fact]
        public void JsonRpcMessagesBuildTheRequestAndReadTheReply()
        {
            // Reply ids count up from 1, one per exchange, in the order the calls below are made.
            this.Reply("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"Psn\":\"08-49146-025\"}}");
            Assert.Equal("08-49146-025", new ReadPsn(this.json).GetPsn(Timeout));
            // AssertRequest compares params as JSON trees, so key order and the single-quoted form
            // of the expected text do not matter.
            this.AssertRequest("ReadPsn", "{'MessageVersion':0,'AsicIndex':0}");

            // From here on the replies omit the jsonrpc field, and the result must still be parsed
            // without it.
            this.Reply("{\"id\":2,\"result\":{\"SerialNumber\":\"356000000000017\"}}");
            Assert.Equal("356000000000017", new GetImeiResponse(this.json.SendAndReceive(new GetImeiMessage(), Timeout)).ParseReadResult());
            this.AssertRequest("ReadSerialNumber", "{'MessageVersion':0}");

            // AssertRequest only looks at the last message received, so the software and hardware
            // version requests are not checked.
            this.Reply("{\"id\":3,\"result\":{\"SwVersion\":\"8.10.14219.341\"}}");
            Assert.Equal("8.10.14219.341", new GetSwVersionResponse(this.json.SendAndReceive(new GetSwVersionMessage(), Timeout)).ParseReadResult());
            this.Reply("{\"id\":4,\"result\":{\"HWVersion\":\"1002\"}}");
            Assert.Equal("1002", new GetHwVersionResponse(this.json.SendAndReceive(new GetHwVersionMessage(), Timeout)).ParseReadResult());
            this.Reply("{\"id\":5,\"result\":{\"BasicProductCode\":\"0000000\"}}");
            Assert.Equal("0000000", new ReadBasicProductCodeResponse(this.json.SendAndReceive(new ReadBasicProductCodeMessage(), Timeout)).ParseReadResult());
            this.AssertRequest("ReadBasicProductCode", "{'MessageVersion':0}");

            this.Reply("{\"id\":6,\"result\":{\"BatteryLevel\":3700}}");
            Assert.Equal("3700", new ReadBatteryLevel(this.json).GetBatteryLevel(Timeout));
            this.Reply("{\"id\":7,\"result\":{\"ProductionDone\":\"1\"}}");
            Assert.Equal("1", new ReadProductionDoneState(this.json).GetReadProductionDoneState(Timeout));
            this.AssertRequest("ReadProductionDoneState", "{'MessageVersion':0}");

            this.Reply("{\"id\":8,\"result\":{}}");
            // A write whose result is an empty object returns null. The bytes 0x11 and 0x22 appear
            // in the request as the decimal array [17,34].
            Assert.Null(new NVData(this.json).WriteNVData(54138, new byte[] { 0x11, 0x22 }, Timeout));
            this.AssertRequest("WriteNVData", "{'MessageVersion':0,'ID':54138,'NVData':[17,34]}");
            this.Reply("{\"id\":9,\"result\":{\"NVData\":[0,1,2,3]}}");
            Assert.Equal(new byte[] { 0, 1, 2, 3 }, new NVData(this.json).ReadIndexedNVData(54138, 1, Timeout));
            this.AssertRequest("ReadIndexedNVData", "{'MessageVersion':0,'ID':54138,'Index':1}");

            // No reply is queued, yet Set returns true within ShortTimeout, so the mode change
            // does not wait for an answer.
            Assert.True(new DeviceModeChange(this.json).Set(DeviceModeChange.DeviceMode.Flash, DeviceModeChange.ResetMethod.SwReset, ShortTimeout));
            this.AssertRequest("SetDeviceMode", "{'MessageVersion':0,'DeviceMode':'Flash','ResetMethod':'SwReset'}");
        }

        [Fact]
        public void ErrorRepliesAndSilenceTakeTheErrorPaths()
        {
            // Errors take different paths per helper. A no-data error makes GetPsn return an empty
            // string, while the other error code surfaces as an exception whose message carries
            // the code.
            this.Reply("{\"error\":{\"message\":\"ERR_NO_DATA_ERROR\",\"code\":30003},\"id\":1}");
            Assert.Equal(string.Empty, new ReadPsn(this.json).GetPsn(Timeout));
            this.Reply("{\"error\":{\"message\":\"ERR_NOT_AUTHENTICATED\",\"code\":20007},\"id\":2}");
            Assert.Contains("Error code: 20007", Assert.ThrowsAny<Exception>(() => new ReadBatteryLevel(this.json).GetBatteryLevel(Timeout)).Message);
            // A reply with neither result nor error makes the production-done read throw
            // InvalidOperationException. With the queue then empty, the next read times out.
            this.Reply("{\"id\":3}");
            Assert.Throws<InvalidOperationException>(() => new ReadProductionDoneState(this.json).GetReadProductionDoneState(Timeout));
            Assert.Throws<TimeoutException>(() => new ReadPsn(this.json).GetPsn(ShortTimeout));
            // OtherConnection reports an unknown connection type, and JsonMessaging refuses it
            // already at creation.
            Assert.Contains("Not known interface type", Assert.ThrowsAny<Exception>(() => JsonMessaging.CreateInstance(new OtherConnection())).Message);
        }

        [Fact]
        public void BootLoaderCommandsCheckTheBootloadersAnswer()
        {
            // Boot loader commands use a raw ASCII framing rather than JSON. ReadPsn strips the
            // reply's fixed prefix and its trailing NUL to leave the value.
            var bootLoader = new BootLoaderCommands(this.json);
            this.Reply("NOKV\u0001RM-914");
            bootLoader.InfoQuery(Timeout);
            this.Reply("NOKXPHLS08-49146-025\0");
            Assert.Equal("08-49146-025", bootLoader.ReadPsn(Timeout));
            Assert.Equal("NOKXPHLPSN\0", Encoding.ASCII.GetString(this.Phone.Received.Last()));
            // The reply's tag does not match the command sent, so the command is rejected with an
            // 'incorrect message id' error even though it was sent.
            this.Reply("NOKX");
            Assert.Contains("incorrect message id", Assert.ThrowsAny<Exception>(() => bootLoader.DisableTimeouts(Timeout)).Message);
            // ContinueBoot gets no reply and still returns within ShortTimeout. The final check
            // shows that all four commands went out in order, the rejected one included.
            bootLoader.ContinueBoot(ShortTimeout);
            Assert.Equal(new[] { "NOKV", "NOKXPHLPSN\0", "NOKD", "NOKA" }, this.Phone.Received.Select(m => Encoding.ASCII.GetString(m)));
        }

        public override void Dispose()
        {
            // The messaging is released before the connection it was built on.
            this.json.Release();
            this.connection.Release();
            base.Dispose();
        }

        /// <summary>
        /// Checks the newest message the phone received: it must be JSON-RPC 2.0 with the given
        /// method, and its params must deep-equal the expected object. The full request text serves
        /// as the failure message.
        /// </summary>
        private void AssertRequest(string method, string parameters)
        {
            var request = JObject.Parse(Encoding.ASCII.GetString(this.Phone.Received.Last()));
            Assert.Equal("2.0", (string)request["jsonrpc"]);
            Assert.Equal(method, (string)request["method"]);
            Assert.True(JToken.DeepEquals(JObject.Parse(parameters), request["params"]), request.ToString());
        }
    }
}
