/*
 * Checks that the Lucid start-up, created and initialized inside the one test, finds the attached
 * phone from an empty port string and the UNKNOWN type. It opens the ISI, JSON and diagnostic
 * connections on the interface paths the phone exposes and lists one device per interface. PSN
 * reads and existing-connection lookups fail with plain exceptions. Releasing the connections
 * clears a connection's Lucid device IO, and the start-up itself is released last.
 */
using System;
using System.Linq;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Product.DeviceStartupLucid;
using Nokia.Tests.Connectivity;
using Xunit;

namespace Nokia.Tests.Fuse
{
    /// <summary>
    /// Lucid device start-up (Nokia.Chi.Product.DeviceStartupLucid) on the stand-in phone.
    /// </summary>
    [Collection("Phone")]
    public sealed class DeviceStartupLucidTests : PhoneTests
    {
        [Fact]
        public void WaitDeviceReadyOpensTheLucidConnectionsOfTheInterfaces()
        {
            var startup = ChiDeviceStartupLucid.CreateInstance();
            startup.Initialize();

            // With no port string and no connection type given, the start-up still picks the
            // phone, and it reports the JSON interface as the NCSD type.
            var connections = startup.WaitDeviceReady(string.Empty, ConnectionIdEnum.UNKNOWN, Timeout);
            Assert.Equal(this.PathOf(5), connections.ChiIsiConnection.GetConnectionId());
            Assert.Equal(this.PathOf(2), connections.ChiJsonConnection.GetConnectionId());
            Assert.Equal(ConnectionIdEnum.NCSD, connections.JsonConnectionType);
            Assert.Equal(this.PathOf(6), connections.ChiDiagConnection.GetConnectionId());

            // Lucid device paths end with the interface class GUID, so each interface is a device of its own.
            var devices = startup.GetDeviceConnections().Where(d => d.PortString.Contains(this.Phone.Serial)).ToList();
            // The devices must come in this order, NCSD, JSON, ISI, DIAG, and each must carry
            // exactly one connection, because Single throws otherwise.
            Assert.Equal(new[] { ConnectionIdEnum.NCSD, ConnectionIdEnum.JSON, ConnectionIdEnum.ISI, ConnectionIdEnum.DIAG }, devices.Select(d => d.ConnectionList.Single().ConnectionType).ToArray());
            Assert.All(devices, d => Assert.Equal("RM-914 | Lumia 520", d.ConnectionList[0].DeviceDescription));

            // Both calls must throw exactly Exception, not a subclass, and the check is on part of
            // the message text only.
            Assert.Contains("NOT IMPELEMENTED", Assert.Throws<Exception>(() => startup.ReadPSN(connections, ConnectionIdEnum.ISI)).Message);
            Assert.Contains("NOT YET IMPLEMENTED", Assert.Throws<Exception>(() => startup.GetExistingConnection("x", ConnectionIdEnum.ISI)).Message);

            startup.ReleaseLucidConnection(ref connections);
            // The cast reaches the Lucid-only LucidDeviceIo, which the ref release has set to null
            // while the connection object stays reachable.
            Assert.Null(((IChiLucidConnection)connections.ChiDiagConnection).LucidDeviceIo);
            startup.Release();
        }
    }
}
