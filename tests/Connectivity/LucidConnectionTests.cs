/*
 * Exercises the Lucid connection layer and device detection against the plugged-in phone.
 * ChiLucidConnection instances are pooled per device path and counted by Initialize and Release.
 * The messaging tests queue ISI replies and check that each send or receive variant takes exactly
 * one. When the phone is silent or the call is wrong, they check the exception each raises
 * instead. The last test matches the enumerated device data to the interfaces PhoneTests declares.
 * It also records the removal and arrival events raised while the phone changes mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nokia.Chi;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.Connectivity.Messaging.Messages;
using Nokia.Lucid.DeviceDetection;
using Nokia.Lucid.DeviceInformation;
using Nokia.Lucid.TcpServer;
using Xunit;

namespace Nokia.Tests.Connectivity
{
    [Collection("Phone")]
    public sealed class LucidConnectionTests : PhoneTests
    {
        [Fact]
        public void ChiLucidConnectionIsSharedPerPathUntilItsLastUserReleasesIt()
        {
            // Two CreateInstance calls with the same path return one object. Each Initialize adds
            // a user that a later Release must match.
            var first = ChiLucidConnection.CreateInstance(this.PathOf(5));
            var second = ChiLucidConnection.CreateInstance(this.PathOf(5));
            Assert.Same(first, second);
            first.Initialize();
            second.Initialize();
            Assert.Equal(this.PathOf(5), second.GetConnectionId());
            Assert.Equal(ConnectionType.Lucid, second.ConnectionTypeGet());
            // Port 0 lets the OS choose a free port. Setting and then clearing TracingServer
            // attaches and detaches a tracing server on the shared connection.
            using (var server = new TcpServerIo(0))
            {
                first.TracingServer = server;
                first.TracingServer = null;
            }

            first.LucidDeviceIo.Send(new byte[] { 1 }, 1);

            // After the first Release the device I/O stays, because the second user still holds
            // the connection. Only the last Release clears it.
            first.Release();
            Assert.NotNull(second.LucidDeviceIo);
            second.Release();
            Assert.Null(second.LucidDeviceIo);

            // Once fully released, the path leaves the pool and a new object is created. Releasing
            // that object without Initialize throws.
            var next = ChiLucidConnection.CreateInstance(this.PathOf(5));
            Assert.NotSame(first, next);
            Assert.Throws<InvalidOperationException>(() => next.Release());
            // An empty path is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ChiLucidConnection.CreateInstance(string.Empty));
        }

        [Fact]
        public void BaseMessagingReturnsThePhonesReplies()
        {
            var connection = ChiLucidConnection.CreateInstance(this.PathOf(5));
            connection.Initialize();
            var messaging = connection.CreateMessaging();
            messaging.Initialize(false, false);
            // Isi builds a message from a resource, a message id and payload bytes. Seven replies
            // with ids 0x83 to 0x89 are queued, one for each call below.
            var request = new RawMessage(Isi(0x15, 0x82, 1, 2), false);
            var replies = Enumerable.Range(0x83, 7).Select(id => Isi(0x15, (byte)id, 0)).ToArray();
            this.Phone.Replies.AddRange(replies);

            // Each call takes the next queued reply, so replies are indexed in the same order the
            // calls are made.
            Assert.Equal(replies[0], messaging.SendAndReceive(request, Timeout));
            Assert.Equal(replies[1], messaging.MsgIO(request, Timeout));
            messaging.Send(request, Timeout);
            Assert.Equal(replies[2], messaging.Wait(Timeout));
            messaging.Send(request, Timeout);
            Assert.Equal(replies[3], messaging.WaitInd(Timeout));
            Assert.Equal(replies[4], messaging.SendAndReceiveAsync(request, Timeout, false));
            messaging.Send(request, Timeout);
            Assert.Equal(replies[5], messaging.WaitAsync(Timeout, false));
            messaging.Send(request, Timeout);
            Assert.Equal(replies[6], messaging.WaitIndAsync(Timeout, false));
            Assert.Equal(7, this.Phone.Received.Count);
            // Only the bytes from offset 8 onward are compared with the request, so the first
            // eight bytes of each sent message may differ.
            Assert.All(this.Phone.Received, m => Assert.Equal(request.Contents.Skip(8), m.Skip(8)));

            messaging.Release();
            connection.Release();
        }

        [Fact]
        public void BaseMessagingRaisesItsErrorsWhenThePhoneIsSilentOrTheCallIsWrong()
        {
            var connection = ChiLucidConnection.CreateInstance(this.PathOf(5));
            connection.Initialize();
            var messaging = connection.CreateMessaging();
            var request = new RawMessage(Isi(0x15, 0x82), false);
            // Any call before Initialize throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => messaging.SendAndReceive(request, ShortTimeout));
            messaging.Initialize(false, false);

            Assert.Throws<TimeoutException>(() => messaging.SendAndReceive(request, ShortTimeout));
            Assert.Throws<TimeoutException>(() => messaging.MsgIO(request, ShortTimeout));
            Assert.Throws<TimeoutException>(() => messaging.Wait(ShortTimeout));
            // With nothing queued, WaitInd throws InvalidDataException, unlike the other waits,
            // which time out.
            Assert.Throws<InvalidDataException>(() => messaging.WaitInd(ShortTimeout));
            Assert.Throws<TimeoutException>(() => messaging.SendAndReceiveAsync(request, ShortTimeout, false));
            // BaseMessaging accepts a connection of unknown type at creation and rejects it only
            // at Initialize.
            Assert.Throws<WrongConnectionTypeException>(() => BaseMessaging.CreateInstance(new OtherConnection()).Initialize());

            messaging.Release();
            connection.Release();
        }

        [Fact]
        public void DeviceInfoSetAndDeviceWatcherShowThePhonesInterfaces()
        {
            // Enumeration returns every present device, so the list is narrowed to paths holding
            // this phone's random serial. That leaves its four interfaces in declared order.
            var devices = new DeviceInfoSet().EnumeratePresentDevices().Where(d => d.Path.Contains(this.Phone.Serial)).ToList();
            Assert.Equal(this.Phone.DevicePaths, devices.Select(d => d.Path));
            Assert.Equal(new[] { "mi_02", "mi_04", "mi_05", "mi_06" }, devices.Select(d => d.ReadMatchingDeviceId().Split('&').Last()));
            Assert.All(devices, d => Assert.Equal(DeviceType.Port, d.DeviceType));
            Assert.All(devices, d => Assert.Equal(DeviceStatus.Present, d.ReadStatus()));
            Assert.All(devices, d => Assert.Equal("RM-914 | Lumia 520", d.ReadBusReportedDeviceDescription()));
            Assert.StartsWith(@"USB\VID_0421&PID_0661&MI_02\", devices[0].InstanceId);

            var watcher = new DeviceWatcher();
            var changes = new List<DeviceChangedEventArgs>();
            EventHandler<DeviceChangedEventArgs> handler = (s, e) => changes.Add(e);
            // Only the events raised while the handler is attached are collected, that is, those
            // from switching to Uefi mode. The switch back to Normal happens after detaching.
            watcher.DeviceChanged += handler;
            this.Phone.SetMode("Uefi");
            watcher.DeviceChanged -= handler;
            this.Phone.SetMode("Normal");

            // The eight events are four removals in device order, followed by four arrivals whose
            // paths carry pid_066e.
            Assert.Equal(devices.Select(d => d.Path), changes.Take(4).Select(c => c.Path));
            Assert.All(changes.Take(4), c => Assert.Equal(DeviceChangeAction.Removal, c.Action));
            Assert.All(changes.Skip(4), c => Assert.Equal(DeviceChangeAction.Arrival, c.Action));
            Assert.All(changes.Skip(4), c => Assert.Contains("pid_066e", c.Path));
            Assert.Equal(8, changes.Count);
        }
    }
}
