/*
 * Checks the test-mode self-test and SIM queries against ISI replies queued with Sos: the SoS test
 * resource, a message id and the data bytes. Each query takes the next reply, and Sent gives back
 * the message id and data of a request the phone received.
 */
using System.Linq;
using Nokia.Antares.Wp8.Exception;
using Nokia.Antares.Wp8.SelfTest;
using Nokia.Antares.Wp8.SimCard;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class SelfTestSimTests : Wp8TestModeTests
    {
        [Fact]
        public void CareSelfTestsAreListedDescribedAndRun()
        {
            // Status 0, two tests, then their ids as big-endian words: 0x0079 is 121 and 0x0102 is
            // 258. The next reply gives the names in the same order, each after its length byte.
            this.Sos(0x5F, 0x00, 2, 0x00, 0x79, 0x01, 0x02);
            this.Sos(0x5F, Bytes(0, 2, 5, "Flash", 3, "SIM"));
            var tests = this.Execute(new ReadCareSelfTestsQuery()).Result;
            Assert.Equal(new[] { "Flash:121", "SIM:258" }, tests.Select(t => t.Name + ":" + t.Id));

            // Status 0 and the id 0x79 are followed by five length-prefixed strings. The short
            // query returns only the third one, "Fire".
            var description = Bytes(0, Word(0x79), 5, "Flash", 2, "FL", 4, "Fire", 3, "Run", 2, "mA");
            this.Sos(0x5F, description);
            Assert.Equal("Fire", this.Execute(new ReadSelfTestDescriptionQuery(0x79)).Result);
            // Each query takes its own reply, so the same description is queued again.
            this.Sos(0x5F, description);
            var extended = this.Execute(new ReadSelfTestExtDescriptionQuery(0x79)).Result;
            Assert.Equal(new object[] { 0x79, "Flash", "FL", "Run", "mA" }, new object[] { extended.Id, extended.Name, extended.FriendlyName, extended.MethodDescription, extended.DetailedDataDescription });

            // The first byte is the result code: 1 gives Fail here and 0 gives Ok below. One data
            // string "mA" follows, then one array of the two big-endian ints 120 and -5.
            this.Sos(0x5F, Bytes(1, 1, 2, "mA", 1, 2, Dword(120), Dword(-5)));
            Assert.Equal(SelfTestResultCode.Fail, this.Execute(new RunSelfTestCommand(0x79)).Result);
            Assert.Equal(new byte[] { 0x5E, 0x03, 0, 0x79, 1 }, this.Sent(-1));
            this.Sos(0x5F, Bytes(0, 1, 2, "mA", 1, 2, Dword(120), Dword(-5)));
            var result = this.Execute(new RunSelfTestExtResultCommand(0x79)).Result;
            Assert.Equal(SelfTestResultCode.Ok, result.Result);
            Assert.Equal("mA", result.ExtResultData.Single().DataString);
            Assert.Equal(new[] { 120, -5 }, (int[])result.ExtResultData.Single().DataValues.Single());
            // A reply holding only status 8 makes the query throw.
            this.Sos(0x5F, 8);
            Assert.ThrowsAny<System.Exception>(() => this.Execute(new ReadSelfTestDescriptionQuery(0x55)));
        }

        [Fact]
        public void SimInsertionStatusAndNfcTestAreRead()
        {
            this.Sos(0x5D, 0x00, 0x01);
            Assert.True(this.Execute(new ReadIsSimCardInsertedQuery(2, 1)).Result);
            Assert.Equal(new byte[] { 0x5C, 0x01, 2, 1, 0 }, this.Sent(-1));
            this.Sos(0x5D, 0x00);
            Assert.True(this.Execute(new ReadSimCardStatusQuery()).Result);
            this.Sos(0x5D, 0x00);
            Assert.True(this.Execute(new RunSimNfcTestCommand()).Result);
            Assert.Equal(0x03, this.Sent(-1)[1]);
            // Status 0x09 becomes reason TestIsRunning.
            this.Sos(0x5D, 0x09);
            Assert.Equal(DeviceTestErrorReason.TestIsRunning, Assert.Throws<DeviceTestResponseException>(() => this.Execute(new ReadSimCardStatusQuery())).Reason);
        }
    }
}
