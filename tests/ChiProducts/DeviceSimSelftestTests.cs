/*
 * Checks the device control, SIM and self-test product classes against queued phone replies,
 * reading back both the decoded results and the request bytes. A nonzero status byte makes
 * ReadDeviceState and ReadSelftestDescription throw InvalidDataException, while GetDualSimStatus
 * returns it as is. Self-test lists and names are count- and length-prefixed, and ids travel as
 * big-endian words.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.DeviceControl;
using Nokia.Chi.Product.Selftest;
using Nokia.Chi.Product.Sim;
using Xunit;

namespace Nokia.Tests.ChiProducts
{
    public sealed class DeviceSimSelftestTests : ChiProductTests
    {
        [Fact]
        public void DeviceStateIsReadAndTheOtherDeviceControlsAreNotSupported()
        {
            var control = ChiDeviceControl.CreateInstance(this.Connection);
            control.Initialize();
            // Current state 4 reads as DeviceMode.Test and target state 1 as DeviceMode.Normal.
            this.Sos(0x5B, 0x00, 4, 1);
            var state = control.ReadDeviceState();
            Assert.Equal(DeviceMode.Test, state.CurrentState);
            Assert.Equal(DeviceMode.Normal, state.TargetState);
            Assert.Equal(new byte[] { 0x5A, 0, 0 }, this.Sent(0));

            this.Sos(0x5B, 0x01, 0, 0);
            Assert.Throws<InvalidDataException>(() => control.ReadDeviceState());
            this.Common(0x01);
            Assert.Throws<ChiDeviceException>(() => control.ReadDeviceState());
            // No reply is queued, and the call throws NotSupportedMethodException rather than
            // timing out.
            Assert.Throws<NotSupportedMethodException>(() => control.ChangeDeviceEnoswState(DeviceMode.Test));
            control.Release();
        }

        [Fact]
        public void SimInsertedStatusAndNfcTest()
        {
            var sim = ChiSim.CreateInstance(this.Connection);
            sim.Initialize();
            this.Sos(0x5D, 0x00, 0x01);
            Assert.True(sim.IsSimInserted(2, 1));
            Assert.Equal(new byte[] { 0x5C, 0x01, 2, 1, 0 }, this.Sent(0));
            this.Sos(0x5D, 0x00, 0x00);
            Assert.False(sim.IsSimInserted(1, 1));
            this.Sos(0x5D, 0x09);
            Assert.Equal(9, sim.GetDualSimStatus(1, 1));
            this.Sos(0x5D, 0x00);
            Assert.True(sim.SimNfcTest());
            Assert.Equal(0x03, this.Sent(-1)[1]);

            this.Common(0x17);
            Assert.Throws<ChiDeviceAuthenticationException>(() => sim.SimNfcTest());
            // Both queued replies are used up, so this call gets no reply and times out.
            Assert.Throws<TimeoutException>(() => sim.GetDualSimStatus(1, 1));
            sim.Release();
        }

        [Fact]
        public void SelftestsAreListedDescribedStartedAndTheirResultsRead()
        {
            var selftest = ChiSelftest.CreateInstance(this.Connection);
            selftest.Initialize();
            // Count 2, then the ids 0x0079 and 0x0102 as big-endian words.
            this.Sos(0x5F, 0x00, 2, Word(0x79)[0], Word(0x79)[1], 0x01, 0x02);
            EnumSelfTestResultCode code;
            Assert.Equal(new[] { 0x79, 0x102 }, selftest.ReadTestIDs(EnumSelfTestAction.CareSelfTest, out code));
            Assert.Equal(new byte[] { 0x5E, 0x04, 1 }, this.Sent(0));
            this.Sos(0x5F, Bytes(0, 2, 5, "Flash", 3, "SIM"));
            Assert.Equal(new[] { "Flash", "SIM" }, selftest.ReadTestNames(EnumSelfTestAction.CareSelfTest, out code));
            Assert.Equal(EnumSelfTestResultCode.Ok, code);

            this.Sos(0x5F, 0x00);
            Assert.Equal(EnumSelfTestResultCode.Ok, selftest.StartListedTests(new[] { 0x79 }));
            // The request is sub-id 1, a one-byte count 1, then the id 0x79 as a word.
            Assert.Equal(new byte[] { 0x5E, 0x01, 1, 0, 0x79 }, this.Sent(-1));
            // An empty list throws ArgumentException, and no reply is queued for it.
            Assert.Throws<ArgumentException>(() => selftest.StartListedTests(new int[0]));

            // The id word, then five length-prefixed strings: name, friendly name, description,
            // method and detail data.
            this.Sos(0x5F, Bytes(0, Word(0x79), 5, "Flash", 2, "FL", 4, "Fire", 3, "Run", 2, "mA"));
            var description = selftest.ReadSelftestDescription(0x79);
            Assert.Equal(new object[] { 0x79, "Flash", "FL", "Fire", "Run", "mA" }, new object[] { description.Id, description.Name, description.FriendlyName, description.Description, description.MethodDescription, description.DetailedDataDescription });
            this.Sos(0x5F, 8);
            Assert.Throws<InvalidDataException>(() => selftest.ReadSelftestDescription(0x55));

            // Leading result byte 1 maps to Fail; Dword(-5) reads back as -5.
            this.Sos(0x5F, Bytes(1, 1, 2, "mA", 1, 2, Dword(120), Dword(-5)));
            var result = selftest.ReadExtDetailedTestResults(0x79, true);
            // The true flag goes out as the last byte, 1.
            Assert.Equal(new byte[] { 0x5E, 0x03, 0, 0x79, 1 }, this.Sent(-1));
            Assert.Equal(EnumSelfTestResultCode.Fail, result.SelfTestResult);
            Assert.Equal("mA", result.extendedResultData.Single().detailDataString);
            Assert.Equal(new[] { 120, -5 }, (int[])result.extendedResultData.Single().detailedDataValues.Single());
            selftest.Release();
        }
    }
}
