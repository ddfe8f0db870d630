/*
 * Exercises ActionContext, which executes queries, commands and activities. Each test builds a
 * context, often loads TestSupportModule, executes nested test actions and then checks results,
 * errors, events, the usage report or the trace log. TestSupportModule supplies the context's
 * EventPipe and the string "served" as dependencies and accepts only TestContractAttribute, so
 * actions marked [TestContract] can run only once it is loaded. CountingActivity runs ServedQuery
 * through its injected IActionContext, and AskCommand publishes an AnswerEvent so that a
 * subscriber can fill in the value the command returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Nokia.Antares;
using Nokia.Antares.Activity;
using Nokia.Antares.Command;
using Nokia.Antares.Query;
using Nokia.Antares.Tracing;
using Nokia.Antares.Untestable;
using Xunit;

namespace Nokia.Tests.Antares
{
    public class ActionContextTests
    {
        [Fact]
        public void LoadedModuleServesItsActionsWithDependenciesAndResults()
        {
            using (var context = new ActionContext())
            {
                // Loading comes first: without the module, the [TestContract] actions fail the
                // contract check, as the next test shows.
                context.Load<TestSupportModule>();
                var activity = new CountingActivity(3);

                context.Execute(activity, CancellationToken.None);

                Assert.Equal(3, activity.Result);
                // The module's constructor receives the context's own pipe, so the pipe injected
                // into the query is expected to be that same instance.
                Assert.Same(context.GetEventPipe(), activity.Query.Pipe);
                Assert.Equal("served", activity.Query.Result);
            }
        }

        [Fact]
        public void ContractsAreCheckedAgainstTheLoadedModules()
        {
            using (var context = new ActionContext())
            {
                // No module is loaded, so nothing accepts TestContractAttribute, and the error
                // message is expected to name that attribute type.
                var error = Assert.Throws<ContractMismatchException>(() => context.Execute(new ServedQuery(), CancellationToken.None));
                Assert.Contains(typeof(TestContractAttribute).FullName, error.Message);

                // The SDK's own actions need no module.
                context.Execute(new SleepCommand(1), CancellationToken.None);
            }
        }

        [Fact]
        public void EventsReachTheSubscriberBeforePublishReturns()
        {
            using (var context = new ActionContext())
            {
                context.Load<TestSupportModule>();
                // The handler writes straight into the event, and AskCommand reads Answer just
                // after Publish. The result is 42 only if the subscriber runs before Publish
                // returns.
                context.GetEventPipe().Subscribe(e => ((AnswerEvent)e).Answer = 42);
                var command = new AskCommand();

                context.Execute(command, CancellationToken.None);

                Assert.Equal(42, command.Result);
            }
        }

        [Fact]
        public void UsageReportOfExecutedActionsIsUploaded()
        {
            // The dropbox is a fresh random folder named through the environment variable before
            // the context exists. The report is read only after the using block ends, so Single
            // expects exactly one file there by then.
            var dropbox = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("ANTARES_DROPBOX", dropbox);
            using (var context = new ActionContext("TestApp", "TestCompany", "1.2"))
            {
                context.StartReporting();
                context.Execute(new SleepCommand(1), CancellationToken.None);
                // The fresh dropbox has no file "none", so opening it fails. This makes the second
                // recorded execution the one that must carry an Error element.
                Assert.ThrowsAny<IOException>(() => context.Execute(new GetFileStreamQuery(Path.Combine(dropbox, "none"), FileMode.Open, FileAccess.Read, FileShare.Read), CancellationToken.None));
            }

            var report = XDocument.Load(Directory.GetFiles(dropbox).Single()).Root;
            Assert.Equal("TestApp", report.Element("ApplicationInfo").Element("Name").Value);
            var executions = report.Elements("Execute").ToList();
            Assert.Equal(new[] { "SleepCommand", "GetFileStreamQuery" }, executions.Select(e => e.Element("Action").Value));
            Assert.Null(executions[0].Element("Error"));
            Assert.NotNull(executions[1].Element("Error"));
        }

        [Fact]
        public void ExecutionsAreTracedWhenConfigurationSwitchesTheSourceOn()
        {
            // A new GUID path that does not exist, so the query throws and the expected trace
            // lines can be found by this path.
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            using (var context = new ActionContext())
            {
                Assert.ThrowsAny<IOException>(() => context.Execute(new GetFileStreamQuery(missing, FileMode.Open, FileAccess.Read, FileShare.Read), CancellationToken.None));
            }

            Tracer<ActionContextTests>.WriteInformation("traced {0}", missing);

            var log = TraceLog.Text;
            // Line endings are normalized to \n so that the expected text, ending right after the
            // query type name, matches whatever Environment.NewLine is.
            Assert.Contains(", Execute query: Nokia.Antares.Untestable.GetFileStreamQuery, \n", log.Replace(Environment.NewLine, "\n"));
            Assert.Contains(missing + "\", Error occur during query Nokia.Antares.Untestable.GetFileStreamQuery execution!", log);
            // The message traced through Tracer<ActionContextTests> is expected to appear prefixed
            // with the type name.
            Assert.Contains("ActionContextTests: traced " + missing, log);
        }

        [Fact]
        public void CancelledTokenStopsQueriesButNotCleanUpCommands()
        {
            using (var context = new ActionContext())
            using (var cancellation = new CancellationTokenSource())
            {
                context.Load<TestSupportModule>();
                // Cancels after 100 ms, while the 10000 ms SleepCommand is still running, so that
                // command is expected to end early with OperationCanceledException.
                var thread = new Thread(() => { Thread.Sleep(100); cancellation.Cancel(); });
                thread.Start();
                Assert.Throws<OperationCanceledException>(() => context.Execute(new SleepCommand(10000), cancellation.Token));

                // The token is now already cancelled: a query is expected to be refused, while
                // AskCommand is expected to run to completion under the same token.
                Assert.Throws<OperationCanceledException>(() => context.Execute(new ServedQuery(), cancellation.Token));
                context.Execute(new AskCommand(), cancellation.Token);
            }
        }

        [Fact]
        public void ResultsThatReferToThemselvesOrHaveIndexersAreWritten()
        {
            using (var context = new ActionContext())
            {
                context.Load<TestSupportModule>();
                // XElement nodes refer back to their parent, and StringBuilder has an indexer. The
                // test passes as long as executing and writing such results throws nothing.
                context.Execute(new ResultQuery(new XElement("a", new XElement("b"))), CancellationToken.None);
                context.Execute(new ResultQuery(new StringBuilder("text")), CancellationToken.None);
            }
        }

        public sealed class TestContractAttribute : ContractAttribute
        {
        }

        public sealed class TestSupportModule : SupportModule
        {
            public TestSupportModule(EventPipe events)
            {
                // Dependencies are keyed by type: [Dependency] fields of type EventPipe get
                // events, and string fields get "served".
                this.AddDependency(typeof(EventPipe), events);
                this.AddDependency(typeof(string), "served");
            }

            public override bool VerifyContract(ContractAttribute contractAttribute)
            {
                return contractAttribute is TestContractAttribute;
            }
        }

        [TestContract]
        public sealed class ServedQuery : Query<string>
        {
            [Dependency]
            internal EventPipe Pipe;

            /// <summary>
            /// This field is set only by injection. Without the module's string dependency, the
            /// query returns null.
            /// </summary>
            [Dependency]
            private string text = null;

            protected override string ExecuteCore()
            {
                return this.text;
            }
        }

        [TestContract]
        public sealed class ResultQuery : Query<object>
        {
            private readonly object result;

            public ResultQuery(object result)
            {
                this.result = result;
            }

            protected override object ExecuteCore()
            {
                return this.result;
            }
        }

        [TestContract]
        public sealed class CountingActivity : Activity<int>
        {
            [Dependency]
            internal IActionContext ActionContext;

            private readonly int count;

            public CountingActivity(int count)
            {
                this.count = count;
            }

            public ServedQuery Query { get; private set; }

            protected override int ExecuteCore()
            {
                this.Query = new ServedQuery();
                for (int i = 0; i < this.count; i++)
                {
                    // The same ServedQuery instance runs count times through the injected context.
                    // With count 3 the result is 3, and Query keeps the state from the last run.
                    this.ActionContext.Execute(this.Query, this.CancellationToken);
                }

                return this.count;
            }
        }

        public sealed class AnswerEvent : ActionEvent
        {
            public AnswerEvent(CancellationToken token)
                : base(token)
            {
            }

            public int Answer { get; set; }
        }

        [TestContract]
        public sealed class AskCommand : Command<int>
        {
            [Dependency]
            internal EventPipe EventPipe;

            protected override int ExecuteCore()
            {
                // The event carries this command's token, so subscribers see the same cancellation
                // as the command.
                var question = new AnswerEvent(this.CancellationToken);
                this.EventPipe.Publish(question);
                return question.Answer;
            }
        }
    }
}
