/*
 * Checks the warranty activities against a local supply chain server that serves
 * SupplyChainData.xml. The constructor starts the server on a free port and points the supply
 * chain settings at it without a proxy. Dispose stops the server before the base cleanup.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Nokia.Antares.Warranty.Connection;
using Nokia.Antares.Wp8.Warranty;
using SupplyChainService;
using Xunit;

namespace Nokia.Tests.Wp8
{
    [Collection("Phone")]
    public sealed class WarrantyTests : Wp8Tests
    {
        private readonly SupplyChainServer server;

        public WarrantyTests()
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the server.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            this.server = new SupplyChainServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SupplyChainData.xml"));
            this.Execute(new SetSupplyChainServiceDataCommand("http://127.0.0.1:" + port + "/", "antares", "antares"));
            this.Execute(new SetProxyCommand(false));
            this.Select();
        }

        public override void Dispose()
        {
            this.server.Dispose();
            base.Dispose();
        }

        [Fact]
        public void WarrantyDetailsAndVidAreAskedWithThePhonesData()
        {
            this.AnswerPhoneInfo();
            var warranty = this.Execute(new GetWarrantyDetailsActivity()).Result;
            Assert.Equal("Lumia 920", warranty.ModelName);
            Assert.Equal("Out of warranty", warranty.WarrantyInfo.EstimatedStatus);
            // The seventh request, index 6, is the service tag request, and its challenge is 16
            // bytes long.
            var challenge = (string)JObject.Parse(this.Requests()[6])["params"]["TerminalChallenge"];
            Assert.Equal(16, Convert.FromBase64String(challenge).Length);

            // The answers are queued again because the first activity used them all.
            this.AnswerPhoneInfo();
            Assert.Equal(32, this.Execute(new GetVidActivity()).Result.Length);
        }

        private void AnswerPhoneInfo()
        {
            this.Answer("\"SerialNumber\":\"356000000000025\"");
            this.Answer("\"ProductCode\":\"059R8K8\"");
            this.Answer("\"SwVersion\":\"3051.40000.1349.0001\"");
            this.Answer("\"HWVersion\":\"1.0\"");
            this.Answer("\"PublicId\":\"00A1B2\"");
            this.Answer("\"Psn\":\"08-49146-025\"");
            this.Answer("\"ServiceTag\":\"AQID\"");
        }
    }
}
