/*
 * Runs the ENO SW information class over interface 4, where requests and replies are JSON texts
 * with growing ids, and a second class reaches it through the device startup's Fuse JSON
 * connection. WritePsn and WriteHwid confirm a write by reading the value back, so each of them
 * takes two queued replies.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.DeviceStartup;
using Nokia.Chi.Product.EnoSWInformation;
using Xunit;

namespace Nokia.Tests.ChiProducts
{
    public sealed class EnoSWInformationTests : ChiProductTests
    {
        public EnoSWInformationTests()
            : base(4)
        {
        }

        [Fact]
        public void IdentityIsReadAndWrittenWithReadBackNvDataAndDeviceMode()
        {
            var eno = ChiEnoSWInformation.CreateInstance(this.Connection);
            eno.Initialize();
            this.Reply("{\"id\":1,\"result\":{\"Psn\":\"123456789\"}}");
            Assert.Equal("123456789", eno.GetPsn());
            this.Reply("{\"id\":2,\"result\":{\"SerialNumber\":\"356000000000017\"}}");
            Assert.Equal("356000000000017", eno.GetImei());
            // An ERR_NO_DATA_ERROR reply gives an empty string rather than an exception.
            this.Reply("{\"id\":3,\"error\":{\"message\":\"ERR_NO_DATA_ERROR\",\"code\":30003}}");
            Assert.Equal(string.Empty, eno.GetHwVersion());

            this.Reply("{\"id\":4,\"result\":{}}");
            this.Reply("{\"id\":5,\"result\":{\"Psn\":\"987654321\"}}");
            Assert.True(eno.WritePsn("987654321"));
            // Received[3] is the fourth request, the write that follows the three reads.
            Assert.Contains("\"method\":\"WritePsn\"", Encoding.ASCII.GetString(this.Phone.Received[3]));
            this.Reply("{\"id\":6,\"result\":{}}");
            this.Reply("{\"id\":7,\"result\":{\"HWVersion\":\"1001\"}}");
            // The read-back 1001 differs from the written 1002, so the write reports false.
            Assert.False(eno.WriteHwid("1002"));
            // A five-digit PSN is refused with no reply queued for it.
            Assert.Throws<InvalidDataException>(() => eno.WritePsn("12345"));
            this.Reply("{\"id\":8,\"error\":{\"message\":\"ERR_NOT_AUTHENTICATED\",\"code\":20007}}");
            Assert.Throws<ChiDeviceAuthenticationException>(() => eno.WriteBasicProductCode("0000000"));

            this.Reply("{\"id\":9,\"result\":{}}");
            Assert.True(eno.WriteNVData(54138, new byte[] { 1, 2 }));
            this.Reply("{\"id\":10,\"result\":{\"NVData\":[0,0,0,0]}}");
            Assert.Equal(new byte[4], eno.ReadNVData(54138));
            // No reply is queued, yet the call returns true; its JSON carries the mode by name.
            Assert.True(eno.SetDeviceMode(DeviceMode.Test, ResetMethod.SwReset));
            Assert.Contains("\"DeviceMode\":\"Test\"", Encoding.ASCII.GetString(this.Phone.Received.Last()));
            Assert.Equal(string.Empty, eno.GetTypeDesignator());
            eno.Release();
        }
    }

    [Collection("Phone")]
    public sealed class EnoSWInformationOverFuseTests : Connectivity.PhoneTests
    {
        [Fact]
        public void TypeDesignatorComesFromFuseProductIdentification()
        {
            var startup = ChiDeviceStartup.CreateInstance();
            startup.Initialize();
            // Waits for a device and returns its connections; ReleaseFuseConnection below gets the
            // same variable by ref.
            var connections = startup.WaitDeviceReady(65535, ConnectionIdEnum.JSON, Timeout);
            var eno = ChiEnoSWInformation.CreateInstance(connections.ChiJsonConnection);
            eno.Initialize();
            Assert.Equal("RM-914", eno.GetTypeDesignator());
            eno.Release();
            startup.ReleaseFuseConnection(ref connections);
            startup.Release();
        }
    }
}
