/*
 * Checks the normal-mode phone-information queries against a phone that answers JSON-RPC requests.
 * Each test queues answers with Answer or Reply, runs the queries with Execute in the same order,
 * and then compares the results and the requests the phone received. Each query takes the next
 * queued answer, so the order of the answers must match the order of the Execute calls. The mode
 * test switches the phone with SetMode between queries.
 */
using System;
using System.Linq;
using Nokia.Antares.Wp8.Connectivity.Exceptions;
using Nokia.Antares.Wp8.PhoneInfo;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class PhoneInfoTests : Wp8Tests
    {
        [Fact]
        public void NcsdReadsGiveThePhonesAnswers()
        {
            this.Select();
            this.Answer("\"SwVersion\":\"3051.40000.1349.0001\"");
            this.Answer("\"NcsdVersion\":\"1.2.3\"");
            this.Answer("\"PublicId\":\"00A1B2\"");
            this.Answer("\"Meid\":\"A0000012345678\"");
            this.Answer("\"BtId\":\"00:11:22:33:44:55\"");
            this.Answer("\"Psn\":\"08-49146-025\"");
            // The two WLAN addresses in the array come back joined by one space.
            this.Answer("\"WlanMacAddress\":[\"00:11:22:33:44:56\",\"00:11:22:33:44:57\"]");
            this.Answer("\"BatteryLevel\":87");
            // "AQID" is the Base64 form of the bytes 1, 2, 3 that ReadServiceTagCommand returns.
            this.Answer("\"ServiceTag\":\"AQID\"");
            // A list of boot methods makes the first dynamic-loading query true. The JSON-RPC
            // error queued next, code 30003, makes the second query give false rather than throw.
            this.Answer("\"SupportedTestModeBootMethods\":[\"SD\",\"USB\"]");
            this.Reply("{\"jsonrpc\":\"2.0\",\"id\":1,\"error\":{\"code\":30003,\"message\":\"Not supported\"}}");

            Assert.Equal("3051.40000.1349.0001", this.Execute(new ReadSwVersionQuery()).Result);
            Assert.Equal("1.2.3", this.Execute(new ReadNcsdVersionQuery()).Result);
            Assert.Equal("00A1B2", this.Execute(new ReadPublicIdQuery()).Result);
            Assert.Equal("A0000012345678", this.Execute(new ReadMeidQuery()).Result);
            Assert.Equal("00:11:22:33:44:55", this.Execute(new ReadBluetoothMacQuery()).Result);
            Assert.Equal("08-49146-025", this.Execute(new ReadPsnQuery()).Result);
            Assert.Equal("00:11:22:33:44:56 00:11:22:33:44:57", this.Execute(new ReadWlanMacQuery()).Result);
            Assert.Equal(87, this.Execute(new ReadBatteryLevelQuery()).Result);
            Assert.Equal(new byte[] { 1, 2, 3 }, this.Execute(new ReadServiceTagCommand(new byte[] { 9, 8 })).Result);
            // The ninth request, index 8, carries the challenge bytes {9, 8} in Base64 as "CQg=",
            // with MessageVersion 0.
            Assert.Contains("\"method\":\"ReadServiceTag\",\"params\":{\"MessageVersion\":0,\"TerminalChallenge\":\"CQg=\"}", this.Requests()[8]);
            Assert.True(this.Execute(new ReadIfDynamicLoadingIsSupportedQuery()).Result);
            Assert.False(this.Execute(new ReadIfDynamicLoadingIsSupportedQuery()).Result);
            // A request laid out as {"jsonrpc":"2.0","id":1,"method":"ReadSwVersion",...} has the
            // method name at index 9 when split on quotes.
            Assert.Equal(
                new[] { "ReadSwVersion", "ReadNcsdVersion", "ReadPublicId", "ReadMeid", "ReadBtId", "ReadPsn", "ReadWlanMacAddress", "ReadBatteryLevel" },
                this.Requests().Take(8).Select(r => r.Split('"')[9]));
        }

        [Fact]
        public void ImeiProductCodeAndHwVersionComeFromNcsdInNormalAndFromTheLabelInTestMode()
        {
            this.Select();
            this.Answer("\"SerialNumber\":\"356000000000017\"");
            this.Answer("\"ProductCode\":\"059R8K8\"");
            this.Answer("\"HWVersion\":\"1.0\"");
            Assert.Equal("356000000000017", this.Execute(new ReadImeiQuery()).Result);
            Assert.Equal("059R8K8", this.Execute(new ReadProductCodeQuery()).Result);
            Assert.Equal("1.0", this.Execute(new ReadHwVersionQuery()).Result);

            // Test mode gets different answers, so the results below can only come from the new
            // answers.
            this.Phone.SetMode("Test");
            this.Answer("\"SerialNumber\":\"356000000000025\"");
            this.Answer("\"ProductCode\":\"059R8K9\"");
            this.Answer("\"HWVersion\":\"2.0\"");
            Assert.Equal("356000000000025", this.Execute(new ReadImeiQuery()).Result);
            Assert.Equal("059R8K9", this.Execute(new ReadProductCodeQuery()).Result);
            Assert.Equal("2.0", this.Execute(new ReadHwVersionQuery()).Result);
            // Skip(3) leaves out the three normal-mode requests, so only the methods sent in test
            // mode are compared.
            Assert.Equal(new[] { "ReadSerialNumber", "ReadProductCode", "ReadHWVersion" }, this.Requests().Skip(3).Select(r => r.Split('"')[9]));

            // In UEFI mode both queries throw AdaptationNotReadyException.
            this.Phone.SetMode("Uefi");
            Assert.Throws<AdaptationNotReadyException>(() => this.Execute(new ReadImeiQuery()));
            Assert.Throws<AdaptationNotReadyException>(() => this.Execute(new ReadHwVersionQuery()));
        }

        [Fact]
        public void TypeDesignatorAndModelNameComeFromTheUsbDescription()
        {
            this.Select();
            // No answers are queued, so both values come from the phone's USB description.
            Assert.Equal("RM-914", this.Execute(new ReadTypeDesignatorQuery()).Result);
            Assert.Equal("Lumia 520", this.Execute(new ReadModelNameQuery()).Result);
        }

        [Fact]
        public void DiagnosticDataRestartsThePhoneInNormalModeAndHasTheVersionsAndTheFiles()
        {
            // Starting in UEFI mode makes the activity restart the phone. The three answers then
            // serve product code, software version and NCSd version, in that order.
            this.Phone.SetMode("Uefi");
            this.Select();
            this.Answer("\"ProductCode\":\"059R8K8\"");
            this.Answer("\"SwVersion\":\"3051.40000.1349.0001\"");
            this.Answer("\"NcsdVersion\":\"1.2.3\"");
            var lines = this.Execute(new GetDeviceDiagnosticDataActivity()).Result.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(new[] { "Type: RM-914", "Code: 059R8K8", "Sw ver: 3051.40000.1349.0001", "NCSd ver: 1.2.3" }, lines.Take(4));
            Assert.Contains(lines, l => l.StartsWith("File: ") && l.Contains("Nokia.Antares.Wp8.dll"));
            // The first request the phone receives is the reboot, and afterwards the phone is in
            // Normal mode.
            Assert.Contains("\"method\":\"Reboot\"", this.Requests()[0]);
            Assert.Equal("Normal", this.Phone.Mode);
        }
    }
}
