/*
 * Covers the Marvin utilities that need no form. Tracing goes through MarvinTraceSource into the
 * listener of the process-wide TraceManager. Objects go to UTF-8 XML strings and files and back.
 * MarvinProjectCollection types projects by name and averages their coverage, and MarvinInfo gives
 * the file filters. The tracing test changes TraceManager state for the whole process and switches
 * tracing off in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Nokia.Marvin.Utilities;
using Xunit;

namespace Nokia.Tests.Marvin
{
    [Collection("Marvin")]
    public class MarvinUtilitiesTests
    {
        [Fact]
        public void MarvinTraceSourceTracesCleanTextToTheMarvinListenerWhileTracingIsOn()
        {
            var log = new StringWriter();
            TraceManager.Instance.Listener = new TextWriterTraceListener(log);
            TraceManager.Instance.TracingEnabled = true;
            MarvinTraceSource trace;
            try
            {
                trace = new MarvinTraceSource("Nokia.Tests.Marvin");
                trace.TraceError("bad\u0001 value {0}", 5);
                trace.TraceWarning("careful\u0008");
                // Verbose is written as well, so the source passes every level used here while
                // tracing is on.
                trace.TraceVerbose("detail");
            }
            finally
            {
                // Mono has no Windows services: the Event Trace Service is not stopped, the listeners are removed.
                TraceManager.Instance.EnableTracing(false);
            }
            // This call comes after EnableTracing(false): nothing reaches the log, and the source
            // has no listeners left.
            trace.TraceError("after");

            Assert.Equal(
                "Nokia.Tests.Marvin Error: 0 : bad value 5\nNokia.Tests.Marvin Warning: 0 : careful\nNokia.Tests.Marvin Verbose: 0 : detail\n",
                log.ToString().Replace(Environment.NewLine, "\n"));
            Assert.Empty(trace.Listeners);
        }

        [Fact]
        public void ObjectsGoToUtf8XmlAndBack()
        {
            // The StartsWith check below requires a UTF-8 XML declaration at the start of this
            // string.
            var xml = SerializationHelper.SerializeToString(new ConfigKeyTableItem("Port", "COM3"));
            var file = Path.GetTempFileName();
            SerializationHelper.SerializeToFile(new ConfigKeyTableItem("Baud", "9600"), file);

            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
            Assert.Equal("COM3", ((ConfigKeyTableItem)SerializationHelper.SerializeFromString(xml, typeof(ConfigKeyTableItem))).ConfigValue);
            Assert.Equal("9600", ((ConfigKeyTableItem)SerializationHelper.SerializeFromFile(file, typeof(ConfigKeyTableItem))).ConfigValue);

            // This hand-written XML fails to load, and the InvalidOperationException message
            // starts with the file's path.
            File.WriteAllText(file, "<ConfigKeyTableItem><ConfigKey></ConfigKey></ConfigKeyTableItem>");
            var error = Assert.Throws<InvalidOperationException>(() => SerializationHelper.SerializeFromFile(file, typeof(ConfigKeyTableItem)));
            Assert.StartsWith("The file ('" + file + "') could not be loaded.", error.Message);
        }

        [Fact]
        public void ProjectsAreTypedByNameAndTheirCoverageAveraged()
        {
            var projects = new MarvinProjectCollection();
            var coverage = new Dictionary<string, float> { { "Nokia.Marvin.Data", 0.3f }, { "Nokia.Marvin.Utilities", 0.9f }, { "4TE", 0.3f }, { "EventViewer", 0.5f }, { "TpDemoActivity", 1f } };
            foreach (var project in coverage)
            {
                projects.Add(new MarvinProject(project.Key, projects.GetProjectType(project.Key), project.Value));
            }

            // The first two names are typed Core, 4TE Drivers, EventViewer UI, and TpDemoActivity
            // Default, in insertion order.
            Assert.Equal(new[] { MarvinProjectType.Core, MarvinProjectType.Core, MarvinProjectType.Drivers, MarvinProjectType.UI, MarvinProjectType.Default },
                projects.Select(p => p.ProjectType).ToArray());
            // Core average: (0.3 + 0.9) / 2 = 0.6, compared to three decimals.
            Assert.Equal(0.6f, projects.GetTestCodeCoverageByProjectType(MarvinProjectType.Core), 3);
            // The expected overall value is the mean of the Core average 0.6 and the Drivers value
            // 0.3, which is 0.45; the UI and Default projects do not enter it.
            Assert.Equal((0.6f + 0.3f) / 2, projects.GetOverallTestCodeCoverage(), 3);
            Assert.Equal("4TE", projects.GetProjectsByType(MarvinProjectType.Drivers)[0].Name);
            // The indexer takes a position or a name, and an unknown name throws
            // KeyNotFoundException.
            Assert.Same(projects[1], projects["Nokia.Marvin.Utilities"]);
            Assert.Throws<KeyNotFoundException>(() => projects["Nokia.Marvin.Executor"]);
        }

        [Fact]
        public void FileFiltersUseTheMarvinExtensions()
        {
            Assert.Equal("Marvin offline file (*.ofl)|*.ofl", MarvinInfo.OfflineFileFilter);
            Assert.Equal("Marvin testplan file (*.tp)|*.tp", MarvinInfo.TestplanFileFilter);
        }
    }
}
