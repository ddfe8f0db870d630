/*
 * Runs the Murzim and test-server wrappers over the connections that a FUSE start-up opens in the
 * constructor with an ISI request. Dispose releases those connections, then the start-up, then the
 * base class. The Murzim test covers a raw exchange, traces, reservation against a second
 * messaging on the same ISI connection, product identity, and behaviour after an unplug. The
 * test-server test covers one request and reply, a missing reply, and use after release.
 */
using System;
using System.Linq;
using Nokia.Chi.Connectivity.FuseAdaptation.TestServer;
using Nokia.Chi.Product.DeviceStartup;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Murzim;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.FuseAdaptation;
using Nokia.Tests.Connectivity;
using Xunit;

namespace Nokia.Tests.Fuse
{
    /// <summary>
    /// The Murzim and test-server connections over the FUSE connections that the device start-up opens.
    /// </summary>
    [Collection("Phone")]
    public sealed class FuseConnectionTests : PhoneTests
    {
        private readonly IChiDeviceStartup startup = ChiDeviceStartup.CreateInstance();

        /// <summary>
        /// The field is not readonly because ReleaseFuseConnection takes it by ref.
        /// </summary>
        private DeviceConnections connections;

        public FuseConnectionTests()
        {
            this.startup.Initialize();
            this.connections = this.startup.WaitDeviceReady(65535, ConnectionIdEnum.ISI, Timeout);
        }

        public override void Dispose()
        {
            this.startup.ReleaseFuseConnection(ref this.connections);
            this.startup.Release();
            base.Dispose();
        }

        [Fact]
        public void MurzimFuseConnectionExchangesReservesAndIdentifies()
        {
            var connection = MurzimFuseConnection.CreateInstance(this.connections.dtlConnectionIsi);
            connection.Initialize();
            Assert.Throws<InvalidOperationException>(() => connection.Initialize());
            var messaging = ((IMurzimConnection)connection).CreateMessaging();
            var identity = ((IMurzimConnection)connection).CreateProductIdentity();

            this.Phone.Replies.Add(new byte[] { 9, 8 });
            messaging.Send(new byte[] { 1, 2 }, Timeout);
            Assert.Equal(new byte[] { 9, 8 }, messaging.Receive(Timeout));
            // Only one reply was queued, so a second Receive fails after ShortTimeout.
            Assert.Throws<TimeoutException>(() => messaging.Receive(ShortTimeout));
            // The traces hold both directions in order: the sent bytes first, then the received
            // bytes.
            Assert.Equal(new[] { new byte[] { 1, 2 }, new byte[] { 9, 8 } }, messaging.GetTraces().ToArray());

            messaging.ReserveConnection("murzim");
            var chi = this.connections.ChiIsiConnection as Nokia.Chi.Connectivity.IChiFuseConnection;
            var other = chi.CreateMessaging();
            other.Initialize();
            // While the Murzim messaging holds the reservation, another messaging on the same ISI
            // connection can't send and times out; after ReleaseReservation the same send goes
            // through.
            Assert.Throws<TimeoutException>(() => other.Send(new RawMessage(new byte[] { 3 }, false), Timeout));
            messaging.ReleaseReservation();
            other.Send(new RawMessage(new byte[] { 3 }, false), Timeout);
            other.Release();

            Assert.Equal("RM-914", identity.ProductType());
            Assert.Equal("Lumia 520", identity.ProductName());
            Assert.Equal("0421 0661", identity.VipPid());
            this.Phone.Unplug();
            // After the unplug, ProductType gives an empty string instead of throwing, while Send
            // throws MessagingException.
            Assert.Equal(string.Empty, identity.ProductType());
            Assert.Throws<Nokia.Connectivity.Messaging.MessagingException>(() => messaging.Send(new byte[] { 1 }, Timeout));
            connection.Release();
        }

        [Fact]
        public void TestServerConnectionWaitsForTheStateIndicationAndExchangesMessages()
        {
            var testServer = ChiFuseTestServerConnection.CreateInstance(this.connections.ChiIsiConnection);
            testServer.Initialize();
            var messaging = ((Nokia.Chi.Connectivity.IChiFuseConnection)testServer).CreateMessaging();
            // Creating, initializing and opening messaging send nothing to the phone.
            Assert.Empty(this.Phone.Received);

            var reply = Isi(0x15, 0x83, 1);
            this.Phone.Replies.Add(reply);
            var request = new IsiMessage { Resource = 0x15, MessageId = 0x82 };
            // SendAndReceive returns the queued reply, and the phone gets exactly the request's
            // Contents once.
            Assert.Equal(reply, messaging.SendAndReceive(request, Timeout));
            Assert.Equal(request.Contents, this.Phone.Received.Single());
            // With no reply queued the call fails; Assert.Throws demands exactly Exception, not
            // TimeoutException or another subclass.
            Assert.Throws<Exception>(() => messaging.SendAndReceive(request, ShortTimeout));

            testServer.Release();
            // After Release the messaging refuses to send with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => messaging.Send(request, Timeout));
        }
    }
}
