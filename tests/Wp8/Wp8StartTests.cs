/*
 * Checks the console program Start against a phone described in a file. RunStart writes the file,
 * names it in the ANTARES_PHONE variable, feeds action lines to Program.Main through standard
 * input and returns the printed lines. The console and that variable are shared by the whole
 * process, so the class runs in the Console collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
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
                // With no phone plugged in, SelectFirstConnectionCommand throws this message.
                context.Load<Wp8SupportModule>();
                var error = Assert.Throws<InvalidOperationException>(() => context.Execute(new SelectFirstConnectionCommand(), CancellationToken.None));
                Assert.Equal("No connection found. Verify if device is connected and drivers loaded correctly.", error.Message);
            }
        }

        [Fact]
        public void StartRunsWp8ActionsOnThePhoneOfItsFile()
        {
            Phone phone;
            // The phone file gives the description, the mode, the interfaces, three JSON answers
            // and the mode to switch to.
            var lines = RunStart(
                "6&5a7b9c1d&0",
                new[]
                {
                    "description RM-914 | Lumia 520",
                    "mode Normal",
                    "interfaces 2 4 5 6",
                    "text {\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"Psn\":\"08-49146-025\"}}",
                    "text {\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{\"ServiceTag\":\"AQID\"}}",
                    "text {\"jsonrpc\":\"2.0\",\"id\":2,\"result\":{}}",
                    "then Uefi"
                },
                new[]
                {
                    "SelectConnectionCommand 6&5A7B9C1D&1",
                    "SelectFirstConnectionCommand",
                    "ReadPsnQuery",
                    "ReadServiceTagCommand 0x09,0x08",
                    "ReadServiceTagCommand 0x09,x",
                    "SwitchFromNcsdToUefiModeCommand",
                    "CurrentModeQuery"
                },
                out phone);

            // The connection id shows the serial's letters in upper case.
            Assert.Contains("Event DeviceConnectedEvent: ConnectionId=6&5A7B9C1D&0", lines);
            // The id ending in &1 matches no connection, so the first line is an error. The
            // argument "0x09,x" matches no constructor of the command. The switch to UEFI prints
            // only Done, and the mode query then gives BOTMode.
            Assert.Equal(
                new[]
                {
                    "Error: Sequence contains no matching element", "Result: 6&5A7B9C1D&0", "Result: 08-49146-025", "Result: 1, 2, 3",
                    "Error: ReadServiceTagCommand has no constructor that takes these 1 argument(s).", "Done", "Result: BOTMode"
                },
                lines.Where(l => l.StartsWith("Error: ") || l.StartsWith("Result: ") || l == "Done"));
            // The challenge bytes 9, 8 reached the phone Base64-encoded as "CQg=".
            Assert.Contains(phone.Received.Select(Encoding.ASCII.GetString), r => r.Contains("\"TerminalChallenge\":\"CQg=\""));
        }

        [Fact]
        public void StartShowsAnObjectResultThatThePhoneOfItsFileSendsAfterItsReply()
        {
            Phone phone;
            // The phone answers the request with the reply line and then sends the send line on
            // its own, which carries the query's results.
            var lines = RunStart(
                "6&6b8c0d2e&0",
                new[]
                {
                    "mode Test",
                    "reply 00 00 00 91 00 0A 00 00 00 83 00 5F 00 00 00 00",
                    "send 00 00 00 91 00 1E 00 00 00 84 00 00 00 00 00 01 20 04 00 14 00 00 00 00 00 00 00 0A FF FF FF EC 00 00 03 D4"
                },
                new[] { "SelectFirstConnectionCommand", "ReadGravityCoordinatesQuery" },
                out phone);

            // An object result is printed as its properties inside braces.
            Assert.Contains("Result: {GravityX=10, GravityY=-20, GravityZ=980}", lines);
        }

        /// <summary>
        /// Runs Start with the phone of a file (the serial, then the other lines) on the input lines, and unplugs the phone again.
        /// </summary>
        private static string[] RunStart(string serial, string[] phoneFile, string[] input, out Phone phone)
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "serial " + serial }.Concat(phoneFile));
            var output = new StringWriter();
            // The console streams are saved so that the finally block can restore them even when
            // Main throws.
            var stdin = Console.In;
            var stdout = Console.Out;
            try
            {
                Environment.SetEnvironmentVariable("ANTARES_PHONE", file);
                Console.SetIn(new StringReader(string.Join(Environment.NewLine, input)));
                Console.SetOut(output);
                Program.Main();
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
                Environment.SetEnvironmentVariable("ANTARES_PHONE", null);
                // The phone is looked up before it is unplugged, so the caller can still read the
                // messages it received.
                phone = Phone.Present.FirstOrDefault(p => p.Serial == serial);
                // Unplugging every phone with this serial keeps it out of later tests.
                Phone.Present.Where(p => p.Serial == serial).ToList().ForEach(p => p.Unplug());
                File.Delete(file);
            }

            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        }
    }
}
