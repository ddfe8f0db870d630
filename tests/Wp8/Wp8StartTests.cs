using System;
using System.IO;
using System.Linq;
using System.Threading;
using Nokia.Antares;
using Nokia.Antares.Start;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.Connectivity;
using StandIn;
using Xunit;

namespace Nokia.Tests.Wp8
{
    /// <summary>
    /// Runs alone (with Start's other test): no other test's phone may be plugged in.
    /// </summary>
    [Collection("Console")]
    public class Wp8StartTests
    {
        [Fact]
        public void SelectFirstConnectionFindsNoPhoneWhenNoneIsPluggedIn()
        {
            using (var context = new ActionContext())
            {
                context.Load<Wp8SupportModule>();
                var error = Assert.Throws<InvalidOperationException>(() => context.Execute(new SelectFirstConnectionCommand(), CancellationToken.None));
                Assert.Equal("No connection found. Verify if device is connected and drivers loaded correctly.", error.Message);
            }
        }

        [Fact]
        public void StartRunsWp8ActionsOnThePhoneOfItsFile()
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "description RM-914 | Lumia 520",
                "mode Normal",
                "serial 6&5a7b9c1d&0",
                "interfaces 2 4 5 6",
                "text {\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"Psn\":\"08-49146-025\"}}",
                "text {\"jsonrpc\":\"2.0\",\"id\":2,\"result\":{}}",
                "then Uefi"
            });
            var input = string.Join(
                Environment.NewLine,
                "SelectConnectionCommand 6&5A7B9C1D&1",
                "SelectFirstConnectionCommand",
                "ReadPsnQuery",
                "SwitchFromNcsdToUefiModeCommand",
                "CurrentModeQuery");
            var output = new StringWriter();
            var stdin = Console.In;
            var stdout = Console.Out;
            try
            {
                Environment.SetEnvironmentVariable("ANTARES_PHONE", file);
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                Program.Main();
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
                Environment.SetEnvironmentVariable("ANTARES_PHONE", null);
                Phone.Present.Where(p => p.Serial == "6&5a7b9c1d&0").ToList().ForEach(p => p.Unplug());
                File.Delete(file);
            }

            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Contains("Event DeviceConnectedEvent: ConnectionId=6&5A7B9C1D&0", lines);
            Assert.Equal(
                new[] { "Error: Sequence contains no matching element", "Result: 6&5A7B9C1D&0", "Result: 08-49146-025", "Done", "Result: BOTMode" },
                lines.Where(l => l.StartsWith("Error: ") || l.StartsWith("Result: ") || l == "Done"));
        }
    }
}
