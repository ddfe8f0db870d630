using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Nokia.Antares;
using Nokia.Antares.Activity;
using Nokia.Antares.Command;
using Nokia.Antares.Query;
using Nokia.Antares.Warranty;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.Connectivity;
using Nokia.Tests.Connectivity;

namespace Nokia.Tests.Wp8
{
    /// <summary>
    /// Base of the Wp8 support module tests: a stand-in phone of their own (in the given mode), and an ActionContext
    /// with the Warranty and Wp8 modules loaded that records the events published.
    /// </summary>
    public abstract class Wp8Tests : PhoneTests
    {
        protected readonly ActionContext Context = new ActionContext();

        protected readonly List<IEvent> Events = new List<IEvent>();

        protected Wp8Tests(string mode = "Normal")
        {
            // The mode is set before the modules load, so they find the phone already in it.
            this.Phone.SetMode(mode);
            // Subscribed before loading, so events published while the modules load are recorded
            // too. The lock pairs with the one in EventsOf, since events may arrive on other
            // threads.
            this.Context.GetEventPipe().Subscribe(e => { lock (this.Events) { this.Events.Add(e); } });
            this.Context.Load<WarrantySupportModule>();
            this.Context.Load<Wp8SupportModule>();
        }

        /// <summary>
        /// Gets the phone's port id: the instance part of its device paths.
        /// </summary>
        protected string PortId
        {
            get { return this.Phone.Serial.ToUpperInvariant(); }
        }

        public override void Dispose()
        {
            // The context goes first, while the base's state it may still use is intact.
            this.Context.Dispose();
            base.Dispose();
        }

        protected void Select()
        {
            this.Execute(new SelectConnectionCommand(this.PortId));
        }

        protected T Execute<T>(T action)
            where T : IAction
        {
            // Checked in this order: an action that is both an activity and a command runs as an
            // activity. Anything that is neither is cast to IQuery.
            if (action is IActivity)
            {
                this.Context.Execute((IActivity)action, CancellationToken.None);
            }
            else if (action is ICommand)
            {
                this.Context.Execute((ICommand)action, CancellationToken.None);
            }
            else
            {
                this.Context.Execute((IQuery)action, CancellationToken.None);
            }

            // Returned so a test can read the results the action holds.
            return action;
        }

        /// <summary>
        /// Gives the phone's next answer to a JSON-RPC request: the result object's members, e.g. "\"Psn\":\"x\"".
        /// </summary>
        protected void Answer(string members)
        {
            // The id is always 1.
            this.Reply("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{" + members + "}}");
        }

        /// <summary>
        /// Gives the phone's answer to a mode change request, after which it restarts in the mode.
        /// </summary>
        protected void AnswerThenSetMode(string mode)
        {
            this.Phone.ReplyThenSetMode(Encoding.ASCII.GetBytes("{\"jsonrpc\":\"2.0\",\"id\":1,\"result\":{}}"), mode);
        }

        /// <summary>
        /// Gets the text requests the phone received, in order.
        /// </summary>
        protected List<string> Requests()
        {
            // Only messages starting with "{" are kept, which leaves out the binary ones.
            return this.Phone.Received.Select(m => Encoding.ASCII.GetString(m)).Where(m => m.StartsWith("{")).ToList();
        }

        protected List<T> EventsOf<T>()
        {
            lock (this.Events)
            {
                return this.Events.OfType<T>().ToList();
            }
        }
    }
}
