/*
 * Feeds Program.Main a script of typed actions through a redirected console and checks its output
 * line by line. A command prints Done, a query prints its result type, and each failure prints an
 * Error line while the run goes on. The console reader and writer are restored in finally, even
 * when Main throws.
 */
using System;
using System.IO;
using Nokia.Antares.Start;
using Xunit;

namespace Nokia.Tests.Antares
{
    /// <summary>
    /// Runs alone: it takes over the console, where other parts of the program write too.
    /// </summary>
    [CollectionDefinition("Console", DisableParallelization = true)]
    [Collection("Console")]
    public class StartTests
    {
        [Fact]
        public void StartRunsTypedActionsAndReportsMistakes()
        {
            // GetTempFileName creates the file, so the quoted query can open it while the .none
            // variant cannot.
            var file = Path.GetTempFileName();
            var input = string.Join(
                Environment.NewLine,
                "SleepCommand 5",
                "GetFileStreamQuery \"" + file + "\" Open Read Read",
                "GetFileStreamQuery " + file + ".none Open Read Read",
                "SleepCommand five",
                "WakeCommand");
            var output = new StringWriter();
            var stdin = Console.In;
            var stdout = Console.Out;
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                Program.Main();
            }
            finally
            {
                Console.SetIn(stdin);
                Console.SetOut(stdout);
            }

            // lines[0] is not checked; from lines[1] on, each output line answers one input line
            // in order.
            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal("Done", lines[1]);
            Assert.Equal("Result: System.IO.FileStream", lines[2]);
            Assert.StartsWith("Error: Could not find file", lines[3]);
            Assert.Equal("Error: SleepCommand has no constructor that takes these 1 argument(s).", lines[4]);
            Assert.Equal("Error: Unknown action 'WakeCommand'.", lines[5]);
        }
    }
}
