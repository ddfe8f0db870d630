/*
 * Checks the connection lifecycle: the connected event on module load, selection, release, unplug
 * and replug, lock counting, and the mode reported for each USB mode the phone is in. EventsOf is
 * used as a running record for the whole test, so a count such as two DeviceSelectedEvent includes
 * the earlier one. Select, Phone and PortId come from Wp8Tests.
 */
using System;
using System.Linq;
using Nokia.Antares;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.Adaptation;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Antares.Wp8.Connectivity.Exceptions;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class ConnectivityTests : Wp8Tests
    {
        [Fact]
        public void LoadingTheModuleTellsThePhoneAndTheSelectionFollowsIt()
        {
            // Loading the module has already reported the device before any command runs.
            // Connected does not mean selected.
            Assert.Contains(this.EventsOf<DeviceConnectedEvent>(), e => e.ConnectionId == this.PortId);
            Assert.Contains(this.PortId, this.Execute(new GetAllConnectionsCommand()).Result);
            Assert.False(this.Execute(new IsDeviceSelectedQuery()).Result);

            this.Select();
            Assert.Equal(this.PortId, this.EventsOf<DeviceSelectedEvent>().Single().ConnectionId);
            Assert.True(this.Execute(new IsDeviceSelectedQuery()).Result);
            // A second selection is refused while one is active. Only the start of the message is
            // fixed.
            var again = Assert.Throws<InvalidOperationException>(() => this.Execute(new SelectFirstConnectionCommand()));
            Assert.StartsWith("Connection already selected.", again.Message);

            // Unplugging raises both a disconnect and a release, and drops the port from the
            // connection list.
            this.Phone.Unplug();
            Assert.Single(this.EventsOf<DeviceDisconnectedEvent>(), e => e.ConnectionId == this.PortId);
            Assert.Single(this.EventsOf<SelectedConnectionReleasedEvent>());
            Assert.DoesNotContain(this.PortId, this.Execute(new GetAllConnectionsCommand()).Result);
            this.Phone.PlugIn();
            // Plugging the phone back in selects it again with no command, which adds a second
            // DeviceSelectedEvent.
            Assert.Equal(2, this.EventsOf<DeviceSelectedEvent>().Count);

            this.Execute(new ReleaseSelectedConnectionCommand());
            Assert.Equal(2, this.EventsOf<SelectedConnectionReleasedEvent>().Count);
            Assert.False(this.Execute(new IsDeviceSelectedQuery()).Result);
        }

        [Fact]
        public void LockedSelectionTellsNoChangeUntilAsManyUnlocks()
        {
            // Locks are counted. After two locks, one unlock still lets a refresh pass without
            // raising a selection event. Only the second unlock lets the next refresh raise one.
            this.Select();
            this.Execute(new LockSelectedConnectionCommand());
            this.Execute(new LockSelectedConnectionCommand());
            this.Execute(new RefreshSelectedConnectionCommand());
            this.Execute(new UnLockSelectedConnectionCommand());
            this.Execute(new RefreshSelectedConnectionCommand());
            Assert.Single(this.EventsOf<DeviceSelectedEvent>());

            this.Execute(new UnLockSelectedConnectionCommand());
            this.Execute(new RefreshSelectedConnectionCommand());
            Assert.Equal(2, this.EventsOf<DeviceSelectedEvent>().Count);
        }

        [Fact]
        public void ReadinessAndCurrentModeFollowThePhonesUsbMode()
        {
            // Before selection the mode is Unknown. The default mode, once selected, reads as
            // PNSMode and only NCSD counts as ready.
            Assert.Equal(PhoneMode.Unknown, this.Execute(new CurrentModeQuery()).Result);
            this.Select();
            Assert.Equal(PhoneMode.PNSMode, this.Execute(new CurrentModeQuery()).Result);
            this.Execute(new VerifyNcsdReadyCommand());
            Assert.Equal("Adaptation not ready.", Assert.Throws<InvalidOperationException>(() => this.Execute(new VerifyChiReadyCommand())).Message);

            // In "Test" the mode is ChiMode: CHI and Label are ready and UEFI is not.
            this.Phone.SetMode("Test");
            Assert.Equal(PhoneMode.ChiMode, this.Execute(new CurrentModeQuery()).Result);
            this.Execute(new VerifyChiReadyCommand());
            this.Execute(new VerifyLabelReadyCommand());
            Assert.Throws<InvalidOperationException>(() => this.Execute(new VerifyUefiReadyCommand()));

            this.Phone.SetMode("Uefi");
            Assert.Equal(PhoneMode.BOTMode, this.Execute(new CurrentModeQuery()).Result);
            this.Execute(new VerifyUefiReadyCommand());

            // Emergency mode and an unplugged phone fail with different exception types.
            this.Phone.SetMode("Emergency");
            Assert.Throws<DeviceNotReadyException>(() => this.Execute(new CurrentModeQuery()));
            this.Phone.Unplug();
            Assert.Throws<DeviceNotConnectedException>(() => this.Execute(new CurrentModeQuery()));
        }
    }
}
