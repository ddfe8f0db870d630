/*
 * Runs warranty commands through an ActionContext that has WarrantySupportModule loaded, against a
 * local SupplyChainServer. The constructor finds a free loopback port: it starts a TcpListener on
 * port 0, reads the port it was assigned and stops it. It then starts the server on that port,
 * with data read from SupplyChainData.xml next to the test binaries. Each test points the module
 * at the service with SetSupplyChainServiceDataCommand, and can also route it through a proxy.
 * Dispose releases the context before the server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using Nokia.Antares;
using Nokia.Antares.Warranty;
using Nokia.Antares.Warranty.Connection;
using Nokia.Antares.Warranty.WarrantyCheck;
using SupplyChainService;
using Xunit;

namespace Nokia.Tests.Warranty
{
    public sealed class WarrantyTests : IDisposable
    {
        private readonly int port;
        private readonly SupplyChainServer server;
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own context, server
        /// and port.
        /// </summary>
        private readonly ActionContext context = new ActionContext();

        public WarrantyTests()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            this.port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            this.server = new SupplyChainServer(this.port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupplyChainData.xml"));
            this.context.Load<WarrantySupportModule>();
            // The proxy starts off, so a test that sets none goes straight to the configured
            // address.
            this.Execute(new SetProxyCommand(false));
        }

        public void Dispose()
        {
            this.context.Dispose();
            this.server.Dispose();
        }

        [Fact]
        public void TiaChallengeComesFromTheConfiguredServerThroughTheConfiguredProxy()
        {
            // The service address is a host under the reserved .invalid domain, which never
            // resolves. The first challenge can only succeed because the proxy points at the local
            // server.
            this.Execute(new SetSupplyChainServiceDataCommand("http://supplychain.invalid/", "antares", "antares"));
            this.Execute(new SetProxyCommand("http://127.0.0.1:" + this.port + "/", "proxyuser", "proxypassword"));
            var first = new GenerateTiaChallengeCommand();
            this.Execute(first);

            this.Execute(new SetSupplyChainServiceDataCommand("http://127.0.0.1:" + this.port + "/", "antares", "antares"));
            this.Execute(new SetProxyCommand(false));
            var second = new GenerateTiaChallengeCommand();
            this.Execute(second);

            // The challenge is Base64 text that decodes to 16 bytes. The second call must return a
            // different value.
            Assert.Equal(16, Convert.FromBase64String(first.Result).Length);
            Assert.NotEqual(first.Result, second.Result);
        }

        [Fact]
        public void WarrantyCheckAnswersTheDeviceThatTheTiaNames()
        {
            this.Execute(new SetSupplyChainServiceDataCommand("http://127.0.0.1:" + this.port + "/", "antares", "antares"));
            var check = new WarrantyCheckRequestCommand("<DeviceInfo><serialNumber>356000000000025</serialNumber></DeviceInfo>");
            this.Execute(check);

            // The command's Result is XML that XmlSerializer turns back into a DeviceWarranty.
            var warranty = (DeviceWarranty)new XmlSerializer(typeof(DeviceWarranty)).Deserialize(new StringReader(check.Result));
            Assert.Equal("Lumia 920", warranty.ModelName);
            Assert.Equal("DE", warranty.SoldToCustomer.CountryCode);
            Assert.Equal("Out of warranty", warranty.WarrantyInfo.EstimatedStatus);

            // An unknown serial fails as an InvalidOperationException. Its inner WebException
            // carries the server's HTTP 404 response.
            var unknown = Assert.Throws<InvalidOperationException>(() => this.Execute(new WarrantyCheckRequestCommand("<DeviceInfo><serialNumber>1</serialNumber></DeviceInfo>", true)));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)((WebException)unknown.InnerException).Response).StatusCode);

            // The same user with a wrong password makes the server answer 401.
            this.Execute(new SetSupplyChainServiceDataCommand("http://127.0.0.1:" + this.port + "/", "antares", "wrong"));
            var refused = Assert.Throws<InvalidOperationException>(() => this.Execute(new WarrantyCheckRequestCommand("<DeviceInfo><serialNumber>356000000000025</serialNumber></DeviceInfo>")));
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)((WebException)refused.InnerException).Response).StatusCode);
        }

        [Fact]
        public void WarrantyPageStatusIsReadForTheImei()
        {
            // This query is routed to the local server through the process-wide DefaultWebProxy.
            // The finally block restores the previous proxy, so that later code is not sent
            // through a closed server.
            var proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + this.port + "/");
            try
            {
                var query = new WarrantyCheckFromNokiaPageQuery("356000000000017");
                this.context.Execute(query, CancellationToken.None);
                Assert.Equal("In warranty", query.Result);

                Assert.Throws<InvalidOperationException>(() => this.context.Execute(new WarrantyCheckFromNokiaPageQuery("1"), CancellationToken.None));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        /// <summary>
        /// Runs a command on the shared context with no cancellation.
        /// </summary>
        private void Execute(Nokia.Antares.Command.ICommand command)
        {
            this.context.Execute(command, CancellationToken.None);
        }
    }
}
