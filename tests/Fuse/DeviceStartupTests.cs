/*
 * Exercises the FUSE device start-up against the phone from PhoneTests, which each test can
 * unplug, plug in, feed replies to and inspect for received messages. Each test gets its own
 * start-up: the constructor creates and initializes it, and Dispose releases it, so every
 * WaitDeviceReady and release call happens between those two. The tests cover a phone that appears
 * late, one already present, one that first sits in a boot mode and must be switched out of it, no
 * phone at all, and a power-off that ends when the connection drops.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.DeviceStartup;
using Nokia.RD.MessageAPI.PhoneInfo;
using Nokia.Tests.Connectivity;
using StandIn;
using Xunit;

namespace Nokia.Tests.Fuse
{
    /// <summary>
    /// FUSE device start-up (Nokia.Chi.Product.DeviceStartup) on the stand-in phone, as the FUSE stand-in sees it.
    /// </summary>
    [Collection("Phone")]
    public sealed class DeviceStartupTests : PhoneTests
    {
        private readonly IChiDeviceStartup startup = ChiDeviceStartup.CreateInstance();

        public DeviceStartupTests()
        {
            this.startup.Initialize();
        }

        /// <summary>
        /// The start-up is released before the base class disposes, which reverses the set-up
        /// order.
        /// </summary>
        public override void Dispose()
        {
            this.startup.Release();
            base.Dispose();
        }

        [Fact]
        public void WaitDeviceReadyOpensTheConnectionsOfAPhoneThatComesUpAndReadsItsPsnOverJsonAndIsi()
        {
            this.Phone.Unplug();
            var ready = new ManualResetEventSlim();
            // After 300 ms the task plugs the phone in and sends the state indication on interface
            // 5 every 100 ms until ready is set, so the start-up sees one whenever it begins
            // listening.
            var phone = Task.Run(() =>
            {
                Thread.Sleep(300);
                this.Phone.PlugIn();
                while (!ready.Wait(100))
                {
                    this.Phone.Send(this.PathOf(5), Isi(0x15, 0xC0, 1, 0));   // MTC_STATE_INFO_IND until someone waits for it
                }
            });
            var watch = Stopwatch.StartNew();
            // The phone comes up after about 300 ms, so WaitDeviceReady must return well before
            // its 10 s limit runs out.
            var connections = this.startup.WaitDeviceReady(65535, ConnectionIdEnum.ISI, TimeSpan.FromSeconds(10));
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10));
            // ready is set only after WaitDeviceReady returns, which stops the repeated
            // indication; phone.Wait then rethrows any failure from the task.
            ready.Set();
            phone.Wait();

            Assert.NotNull(connections.ChiIsiConnection);
            Assert.NotNull(connections.dtlConnectionIsi);
            Assert.NotNull(connections.ChiDiagConnection);
            Assert.Equal(ConnectionIdEnum.NCSD, connections.JsonConnectionType);
            Assert.Equal(ConnectionType.Fuse, connections.ChiJsonConnection.ConnectionTypeGet());

            // Reply queues the JSON-RPC answer that the JSON PSN read consumes, and the ISI read
            // below gets a different PSN, so the two paths can't be mixed up.
            this.Reply("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"Psn\":\"08-49146-025\"}}");
            Assert.Equal("08-49146-025", this.startup.ReadPSN(connections, ConnectionIdEnum.JSON));
            // The PSN is null-terminated in the ISI reply, and ReadPSN returns it without the
            // terminator.
            this.Phone.Replies.Add(Isi(PhoneInfoResource.ResourceId, 12, new byte[] { 0, 1, 0, 1, 16, 13 }.Concat(Encoding.ASCII.GetBytes("08-49146-026\0")).ToArray()));
            Assert.Equal("08-49146-026", this.startup.ReadPSN(connections, ConnectionIdEnum.ISI));
            // Checks bytes 3, 9, 10 and 11 of the last request the phone received: the PhoneInfo
            // resource id, then 11, 0 and 1.
            Assert.Equal(new byte[] { PhoneInfoResource.ResourceId, 11, 0, 1 }, new[] { 3, 9, 10, 11 }.Select(i => this.Phone.Received.Last()[i]));

            // The ref overload clears the connection fields of connections, as the two null checks
            // show.
            this.startup.ReleaseFuseConnection(ref connections);
            Assert.Null(connections.ChiIsiConnection);
            Assert.Null(connections.dtlConnectionJson);
        }

        [Fact]
        public void WaitDeviceReadyFindsAPresentPhoneByPortStringOrConnectionInfoAndListsItsConnections()
        {
            // Filtering on the serial keeps other attached devices out; here one device carries
            // all four connections, unlike the Lucid start-up.
            var devices = this.startup.GetDeviceConnections().Where(d => d.PortString.Contains(this.Phone.Serial)).ToList();
            var device = Assert.Single(devices);
            Assert.Equal("RM-914", device.TypeDesignator);
            Assert.Equal(new[] { ConnectionIdEnum.NCSD, ConnectionIdEnum.JSON, ConnectionIdEnum.ISI, ConnectionIdEnum.DIAG }, device.ConnectionList.Select(c => c.ConnectionType).ToArray());

            var isi = this.startup.GetExistingConnection(device.PortString, ConnectionIdEnum.ISI);
            // The ISI port string is the phone's USB instance path with the suffix &5, matching
            // interface 5 used for ISI.
            Assert.Equal(@"USB\VID_0421&PID_0661\" + this.Phone.Serial + "&5", isi.PortString);
            // An unknown numeric port 7 gives an empty result with PortID 0 and a null Identifier
            // instead of an exception.
            Assert.Equal(0, this.startup.GetExistingConnection(7, ConnectionIdEnum.ISI).PortID);
            Assert.Null(this.startup.GetExistingConnection(7, ConnectionIdEnum.ISI).Identifier);

            // The ISI connection opened from the port string has the same GUID that
            // GetExistingConnection reported for that port.
            var connections = this.startup.WaitDeviceReady(device.PortString, ConnectionIdEnum.ISI, Timeout, true, false);
            Assert.Equal(isi.Identifier.Guid, connections.ChiIsiConnection.GetConnectionId());
            this.startup.ReleaseFuseConnection(ref connections);

            connections = this.startup.WaitDeviceReady(device, Timeout);
            Assert.NotNull(connections.ChiDiagConnection);
            // The diagnostic pair is released on its own first, and the ref overload then releases
            // the rest.
            this.startup.ReleaseFuseConnection(connections.dtlConnectionDiag, connections.ChiDiagConnection);
            this.startup.ReleaseFuseConnection(ref connections);
        }

        [Fact]
        public void WaitDeviceReadyBoostsAPhoneOutOfTheBootManager()
        {
            this.Phone.Unplug();
            // A second phone with the same serial starts in the Uefi mode while the regular phone
            // is unplugged.
            var phone = new Phone("RM-914 | Lumia 520", "Uefi", this.Phone.Serial, 4);
            var boot = Task.Run(() =>
            {
                Thread.Sleep(300);
                phone.PlugIn();
                // The task waits until the start-up sends the ASCII message NOKY, then switches
                // the phone to Normal after 300 ms, so WaitDeviceReady has to send it and keep
                // waiting for the phone to return.
                SpinWait.SpinUntil(() => phone.Received.Any(m => Encoding.ASCII.GetString(m) == "NOKY"), Timeout);
                Thread.Sleep(300);
                phone.SetMode("Normal");
            });

            var connections = this.startup.WaitDeviceReady(65535, ConnectionIdEnum.JSON, Timeout);
            boot.Wait();
            // The local phone is unplugged by the test itself once the start-up has finished with
            // it.
            phone.Unplug();

            // After the boot mode the JSON type is JSON, where the regular phone reports NCSD.
            Assert.Equal(ConnectionIdEnum.JSON, connections.JsonConnectionType);
            Assert.NotNull(connections.ChiJsonConnection);
            this.startup.ReleaseFuseConnection(ref connections);
        }

        [Fact]
        public void WaitDeviceReadyGivesNoConnectionsWhenNothingComesUp()
        {
            this.Phone.Unplug();
            // With nothing plugged in, WaitDeviceReady returns after ShortTimeout with all
            // connections null instead of throwing.
            var connections = this.startup.WaitDeviceReady(65535, ConnectionIdEnum.ISI, ShortTimeout);
            Assert.Null(connections.ChiIsiConnection);
            Assert.Null(connections.ChiJsonConnection);
            Assert.Null(connections.ChiDiagConnection);
        }

        [Fact]
        public void PowerOffDeviceReturnsWhenThePhonesConnectionGoesDown()
        {
            var connections = this.startup.WaitDeviceReady(65535, ConnectionIdEnum.JSON, Timeout);
            var unplug = Task.Run(() =>
            {
                // The phone goes down as soon as any message containing PowerOff reaches it.
                SpinWait.SpinUntil(() => this.Phone.Received.Any(m => Encoding.ASCII.GetString(m).Contains("PowerOff")), Timeout);
                this.Phone.Unplug();
            });

            var watch = Stopwatch.StartNew();
            this.startup.PowerOffDevice(connections.ChiJsonConnection, TimeSpan.FromSeconds(10));
            // Returning within 5 s of the 10 s allowance shows that PowerOffDevice reacts to the
            // lost connection rather than waiting out its timeout.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5));
            unplug.Wait();
            // The last message the phone received before the unplug contains HwReset.
            Assert.Contains("HwReset", Encoding.ASCII.GetString(this.Phone.Received.Last()));
        }
    }
}
