/*
 * Checks how Lucid plugs into Murzim. One connection is a LucidConnection built from the
 * enumerated device on interface 2. Its raw byte messaging, its traces and the product identity
 * read from the device description are tested. A LucidStreamConnection named freely is also bound
 * to the same interface by path. Each connection must be initialized before CreateMessaging and
 * can no longer be used once disposed.
 */
using System;
using System.Linq;
using Nokia.Lucid.DeviceInformation;
using Nokia.Lucid.Integration.Murzim;
using StandIn;
using Xunit;

namespace Nokia.Tests.Connectivity
{
    [Collection("Phone")]
    public sealed class LucidMurzimTests : PhoneTests
    {
        [Fact]
        public void LucidConnectionSendsReceivesAndTellsTheProduct()
        {
            var device = new DeviceInfoSet().EnumeratePresentDevices().Single(d => d.Path == this.PathOf(2));
            var connection = LucidConnection.CreateInstance(device);
            Assert.Throws<InvalidOperationException>(() => connection.CreateMessaging());
            connection.Initialize();
            var messaging = connection.CreateMessaging();
            this.Phone.Replies.Add(new byte[] { 0x4E, 0x43, 0x53, 0x44 });

            // A 20-byte message reaches the phone whole, while the trace recorded for it is 16
            // bytes long.
            messaging.Send(Enumerable.Range(0, 20).Select(i => (byte)i).ToArray(), Timeout);
            Assert.Equal(new byte[] { 0x4E, 0x43, 0x53, 0x44 }, messaging.Receive(Timeout));
            Assert.Equal(20, this.Phone.Received.Single().Length);
            Assert.Equal(16, messaging.GetTraces().Single().Length);
            var identity = connection.CreateProductIdentity();
            Assert.Equal("RM-914", identity.ProductType());
            Assert.Equal("Lumia 520", identity.ProductName());
            Assert.Equal("0421 0661", identity.VipPid());

            identity.Release();
            messaging.Release();
            connection.Dispose();
            Assert.Throws<ObjectDisposedException>(() => connection.CreateMessaging());
        }

        [Fact]
        public void ProductTypeAndNameComeFromEitherDescriptionForm()
        {
            // A second phone with its own serial and one interface, whose description puts the
            // type in parentheses after the name. Its mode gives a different product id in VipPid.
            // It is unplugged in finally so that a failure does not leave it attached.
            var phone = new Phone("Lumia 520 (RM-914)", "Test", this.Phone.Serial + "t", 2);
            phone.PlugIn();
            try
            {
                var connection = LucidConnection.CreateInstance(new DeviceInfoSet().EnumeratePresentDevices().Single(d => d.Path == phone.DevicePaths.Single()));
                connection.Initialize();
                var identity = connection.CreateProductIdentity();
                Assert.Equal("RM-914", identity.ProductType());
                Assert.Equal("Lumia 520", identity.ProductName());
                Assert.Equal("0421 0660", identity.VipPid());
                identity.Release();
                connection.Dispose();
            }
            finally
            {
                phone.Unplug();
            }
        }

        [Fact]
        public void LucidStreamConnectionTalksOverAGenericStream()
        {
            // The stream connection is bound to the device only through ConfigureDeviceIo, and the
            // caller disposes the device I/O it returns.
            var connection = LucidStreamConnection.CreateInstance("stream-" + this.Phone.Serial);
            connection.Initialize();
            var deviceIo = connection.ConfigureDeviceIo(this.PathOf(2));
            var messaging = connection.CreateMessaging();
            this.Phone.Replies.Add(new byte[] { 9, 8, 7 });

            messaging.Send(new byte[] { 1, 2, 3 }, Timeout);
            Assert.Equal(new byte[] { 9, 8, 7 }, messaging.Receive(Timeout));
            Assert.Equal(new byte[] { 1, 2, 3 }, this.Phone.Received.Single());
            // Receive with nothing queued times out.
            Assert.Throws<TimeoutException>(() => messaging.Receive(ShortTimeout));

            messaging.Release();
            deviceIo.Dispose();
            connection.Dispose();
        }
    }
}
