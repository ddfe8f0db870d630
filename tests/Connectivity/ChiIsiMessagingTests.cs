/*
 * Tests the ISI messaging layer on a Chi connection over interface 5. A request built with += is
 * framed and sent, and the next queued reply comes back as an IsiMessage. Common replies come back
 * as plain messages that HelperFunctions tells apart, while silence and an unsuitable connection
 * throw.
 */
using System;
using System.Linq;
using Nokia.Chi;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.Chi.Connectivity.Messaging;
using Nokia.Connectivity.Messaging.Messages;
using Xunit;

namespace Nokia.Tests.Connectivity
{
    [Collection("Phone")]
    public sealed class ChiIsiMessagingTests : PhoneTests
    {
        [Fact]
        public void IsiRequestGoesOutAndItsResponseComesBack()
        {
            var connection = ChiLucidConnection.CreateInstance(this.PathOf(5));
            connection.Initialize();
            var messaging = ChiIsiMessaging.CreateInstance(connection);
            // CreateInstance returns the same object for the same connection.
            Assert.Same(messaging, ChiIsiMessaging.CreateInstance(connection));
            messaging.Initialize();
            this.Phone.Replies.Add(Isi(0x15, 0x8B, 0x00, 0x58));

            var request = new IsiMessage { Resource = 0x15, MessageId = 138 };
            // Each += appends one data byte after the message id.
            request += 50;
            request += 88;
            var response = messaging.SendAndReceive(request, Timeout);

            // In the sent frame, byte 3 holds the resource, byte 9 the message id, and data starts
            // at byte 10.
            var sent = this.Phone.Received.Single();
            Assert.Equal(0x15, sent[3]);
            Assert.Equal(138, sent[9]);
            Assert.Equal(new byte[] { 50, 88 }, sent.Skip(10));
            Assert.Equal(0x8B, response.MessageId);
            Assert.Equal(new byte[] { 0x00, 0x58 }, response.IsiData);
            Assert.False(HelperFunctions.IsThisCommonMsg(response));

            messaging.Release();
            // A second Release does not throw.
            messaging.Release();
            connection.Release();
        }

        [Fact]
        public void CommonRepliesSilenceAndWrongConnectionsAreTold()
        {
            var connection = ChiLucidConnection.CreateInstance(this.PathOf(5));
            connection.Initialize();
            var messaging = ChiIsiMessaging.CreateInstance(connection);
            messaging.Initialize();
            // Common replies carry sub-id 0x01 or 0x17, followed by the id of the request they
            // answer.
            this.Phone.Replies.Add(Isi(0x15, 0xF0, 0x01, 138));
            this.Phone.Replies.Add(Isi(0x15, 0xF0, 0x17, 138));
            var request = new IsiMessage { Resource = 0x15, MessageId = 138 };

            var notSupported = messaging.SendAndReceive(request, Timeout);
            Assert.True(HelperFunctions.IsThisCommonMsg(notSupported));
            Assert.False(HelperFunctions.IsThisCommonAuthMsg(notSupported));
            var needsAuthentication = messaging.SendAndReceive(request, Timeout);
            Assert.True(HelperFunctions.IsThisCommonMsg(needsAuthentication));
            Assert.True(HelperFunctions.IsThisCommonAuthMsg(needsAuthentication));
            // Both replies are used, so with nothing queued the short wait runs out.
            Assert.Throws<TimeoutException>(() => messaging.SendAndReceive(request, ShortTimeout));
            Assert.Throws<WrongConnectionTypeException>(() => ChiIsiMessaging.CreateInstance(new OtherConnection()));

            messaging.Release();
            connection.Release();
        }
    }
}
