/*
 * Runs activities, commands and queries for a client application: each action's contract
 * attributes are checked against the loaded support modules, dependencies are injected, and then
 * the action is executed and traced. Every execution adds an entry to an in-memory XML usage
 * report. Support modules are built by reflection in Load<T> from the context's shared event pipe,
 * trace manager and web proxy, so Load must run before executing actions whose contracts those
 * modules fulfil. Report entries collect under a root element guarded by rootlockObject and
 * created lazily. A timer started by StartReporting, or a final send in Dispose, writes that root
 * to a temp XML file and hands it to UploadFile, then resets it. Typed results are turned into
 * text by a recursive, reflection-based formatter.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Nokia.Antares.Activity;
using Nokia.Antares.Command;
using Nokia.Antares.Language;
using Nokia.Antares.Query;
using Nokia.Antares.Tracing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Resources;
using System.Timers;

namespace Nokia.Antares
{
    /// <summary>
    /// Antares application context.
    /// Shall be disposed when no longer required.
    /// </summary>
    public sealed class ActionContext : IActionContext, IActivityContext, ICommandContext, IQueryContext, IDisposable
    {
        /// <summary>
        /// Supported modules list.
        /// </summary>
        private readonly List<ISupportModule> modules;

        /// <summary>
        /// Pipe to exchange events between app and antares.
        /// </summary>
        private readonly EventPipe eventPipe;

        /// <summary>
        /// Trace writer to be used for logging and traceing both asynchronously and synchoronously by antares.
        /// </summary>
        private AntaresTraceManager antaresTraceManager;

        /// <summary>
        /// Trace source for all logging in the context.
        /// </summary>
        /// <remarks>
        /// Read-only.
        /// </remarks>
        public TraceSource TraceSource { get; private set; }

        /// <summary>
        /// The report trace xml.
        /// </summary>
        private XElement reportElement;

        /// <summary>
        /// Sync object for this instance.
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// Sync object for lazy init root element.
        /// </summary>
        private readonly object rootlockObject = new object();

        /// <summary>
        /// Is usage report sending and tracing to the Antares Service disabled.
        /// </summary>
        private readonly bool internalUsage = true;

        /// <summary>
        /// Is disposed already flag.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Application name for embedded application.
        /// </summary>
        private string applicationName;

        /// <summary>
        /// Company name for embedded application.
        /// </summary>
        private string companyName;

        /// <summary>
        /// App version for embedded application.
        /// </summary>
        private string appVersion;
        
        /// <summary>
        /// Proxy web configuration.
        /// </summary>
        private IWebProxy webProxy;

        /// <summary>
        /// Timer for periodic report sending.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Gets the report element.
        /// </summary>
        /// <value>
        /// The report element.
        /// </value>
        private XElement ReportElement
        {
            get
            {
                // SendReportToDropbox uses this as its null test, read under the same lock that
                // WriteReportElement and SendReportToDropbox hold when they change the root.
                lock (rootlockObject)
                {
                    return reportElement;
                }
            }
        }

        /// <summary>
        /// The client application should cal this constructor.
        /// Report sending to the Antares Service is disabled 
        /// until use of StartReporting()/StopReporting() methods.
        /// </summary>
        public ActionContext() : this(new EventPipe(), null)
        {
            // The public constructors clear the internal-usage flag, which the internal
            // constructor leaves true; while it is true, SendReportToDropbox never writes or sends
            // a report.
            internalUsage = false;
        }

        /// <summary>
        /// The client application should cal this constructor.
        /// Report sending to the Antares Service is disabled 
        /// until use of StartReporting()/StopReporting() methods.
        /// </summary>
        /// <param name="appName">Application name.</param>
        /// <param name="companyName">Application company name.</param>
        /// <param name="appVersion">Aplication version.</param>
        /// <param name="webProxy">Optional IWebProxy for internet connection.</param>
        public ActionContext(string appName, string companyName, string appVersion, IWebProxy webProxy = null)
            : this(new EventPipe(), webProxy)
        {
            internalUsage = false;
            // When appName is null or empty, company and version are ignored as well, so
            // appVersion stays null and WriteReportAppInfoElement later takes all three values
            // from the entry assembly.
            if (!string.IsNullOrEmpty(appName))
            {
                applicationName = appName;
                this.companyName = companyName;
                this.appVersion = appVersion;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionContext"/> class.
        /// </summary>
        internal ActionContext(EventPipe eventPipe, IWebProxy webProxy)
        {
            // Every constructor path ends here, so each context owns its own trace source, module
            // list and trace manager, which Load hands on to modules together with the event pipe
            // and proxy.
            this.TraceSource = new TraceSource("AntaresTraceSource");
            modules = new List<ISupportModule>();
            this.eventPipe = eventPipe;
            antaresTraceManager = new AntaresTraceManager();
            // Without an explicit proxy, the value from WebRequest.GetSystemWebProxy() is stored
            // and later given to modules and to the report upload.
            this.webProxy = webProxy ?? WebRequest.GetSystemWebProxy();
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~ActionContext()
        {
            // The finalizer calls Dispose only if it has not run yet; Dispose sets the flag as its
            // last step.
            if (!disposed)
            {
                Dispose();
            }
        }

        /// <summary>
        /// Loads support module instance satisfying provided type parameter.
        /// May throw an exception in case of planned use of unsupported module.
        /// </summary>
        /// <typeparam name="T">A module type which is to be satisfied. It must derive from <see cref="ISupportModule"/>.</typeparam>
        public void Load<T>()
            where T : ISupportModule
        {
            // Single() throws unless T has exactly one public constructor. Each parameter is
            // filled by the first check that matches, so a parameter of type object receives the
            // event pipe.
            var ctor = typeof(T).GetConstructors().Single();
            var parameters = ctor.GetParameters();

            var ctorParameters = new List<object>();

            foreach (var parameter in parameters)
            {
                if (parameter.ParameterType.IsAssignableFrom(typeof(EventPipe)))
                {
                    ctorParameters.Add(eventPipe);
                }
                else if (parameter.ParameterType.IsAssignableFrom(typeof(AntaresTraceManager)))
                {
                    ctorParameters.Add(antaresTraceManager);
                }
                else if (parameter.ParameterType.IsAssignableFrom(typeof(IWebProxy)))
                {
                    ctorParameters.Add(webProxy);
                }
                else
                {
                    // A parameter type that can hold none of the three shared services is passed
                    // null.
                    ctorParameters.Add(null);
                }
            }

            // The module is kept for the context's lifetime and is consulted in load order by
            // VerifyContract and SatisfyDependencies. Dispose disposes it if it implements
            // IDisposable.
            var module = (T)ctor.Invoke(ctorParameters.ToArray());
            modules.Add(module);
        }

        /// <summary>
        /// Executes the provided activity.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <param name="token">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">activity</exception>
        public void Execute(IActivity activity, CancellationToken token)
        {
            if (activity == null)
            {
                throw new ArgumentNullException("activity");
            }

            // Contract checking and injection run before the try block, so a missing module throws
            // ContractMismatchException and no Execute entry is added to the report.
            VerifyContract(activity);

            SatisfyDependencies(activity);

            // The result stays "N/A" unless the activity's direct base type is a constructed
            // Activity<T>; a class two levels below Activity<T> still reports N/A.
            string result = "N/A";
            string error = string.Empty;
            WriteEvent(TraceEventType.Information, null, string.Format("Execute activity: {0}", activity.GetType()));
            try
            {
                activity.Execute(token);

                var activityType = activity.GetType().BaseType;

                if (activityType != null && activityType.IsGenericType && activityType.GetGenericTypeDefinition() == typeof(Activity<>))
                {
                    // Result is read by name through reflection and formatted by
                    // MakeWritableValue; for example, an Activity<int> whose Result is 5 is traced
                    // and reported as "5".
                    result = MakeWritableValue(activity.GetType().GetProperty("Result").GetValue(activity, null));
                    WriteEvent(TraceEventType.Information, null, string.Format("{0} result: {1}", activity.GetType().Name, result));
                }
            }
            catch (Exception ex)
            {
                // The message is kept for the report, and the original exception is rethrown to
                // the caller.
                error = ex.Message;
                WriteEvent(TraceEventType.Error, string.Format("Error occur during activity {0} execution!", activity.GetType()), error);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so every execution that passed the contract
                // check adds exactly one Execute element.
                WriteReportElement(activity, error, result);
            }
        }

        /// <summary>
        /// Executes the provided command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="token">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">command</exception>
        public void Execute(ICommand command, CancellationToken token)
        {
            if (command == null)
            {
                // Unlike the activity and query overloads, a null command is traced as an error
                // before the exception is thrown.
                WriteEvent(TraceEventType.Error, "ArgumentNullException", "command");
                throw new ArgumentNullException("command");
            }

            VerifyContract(command);

            SatisfyDependencies(command);

            var result = "N/A";
            string error = string.Empty;
            WriteEvent(TraceEventType.Information, null, string.Format("Execute command: {0}", command.GetType()));
            try
            {
                command.Execute(token);

                var commandType = command.GetType().BaseType;

                // Same rule as for activities: only a direct Command<T> base type causes the
                // Result property to be read and formatted.
                if (commandType != null && commandType.IsGenericType && commandType.GetGenericTypeDefinition() == typeof(Command<>))
                {
                    result = MakeWritableValue(command.GetType().GetProperty("Result").GetValue(command, null));
                    WriteEvent(TraceEventType.Information, null, string.Format("{0} result: {1}", command.GetType().Name, result));
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                WriteEvent(TraceEventType.Error, string.Format("Error occur during command {0} execution!", command.GetType().FullName), error);
                throw;
            }
            finally
            {
                WriteReportElement(command, error, result);
            }
        }

        /// <summary>
        /// Executes the provided query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="token">The cancellation token.</param>
        /// <exception cref="System.ArgumentNullException">query</exception>
        public void Execute(IQuery query, CancellationToken token)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            VerifyContract(query);

            SatisfyDependencies(query);

            var result = "N/A";
            string error = string.Empty;
            WriteEvent(TraceEventType.Information, null, string.Format("Execute query: {0}", query.GetType().FullName));
            try
            {
                // For subclasses of Query, this call stores the token and throws
                // OperationCanceledException before ExecuteCore if cancellation was already
                // requested; the catch below records and rethrows it.
                query.Execute(token);

                var queryType = query.GetType().BaseType;

                // A class deriving straight from the non-generic Query base keeps "N/A", because
                // only Query<T> as the direct base is recognised.
                if (queryType != null && queryType.IsGenericType && queryType.GetGenericTypeDefinition() == typeof(Query<>))
                {
                    result = MakeWritableValue(query.GetType().GetProperty("Result").GetValue(query, null));
                    WriteEvent(TraceEventType.Information, null, string.Format("{0} result: {1}", query.GetType().Name, result));
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                WriteEvent(TraceEventType.Error, string.Format("Error occur during query {0} execution!", query.GetType().FullName), error);
                throw;
            }
            finally
            {
                WriteReportElement(query, error, result);
            }
        }

        /// <summary>
        /// Starts the xml repoting.
        /// </summary>
        public void StartReporting()
        {
            // The interval is 10000 ms (10 seconds). Elapsed is raised on a thread-pool thread,
            // which is why the handler takes lockObject.
            timer = new System.Timers.Timer(10000);
            timer.Elapsed += TimerOnElapsed;
            timer.Enabled = true;
            timer.Start();
        }

        /// <summary>
        /// Stops the repoting.
        /// </summary>
        public void StopReporting()
        {
            // The handler is detached before stopping so this timer starts no further send;
            // StartReporting must have run first, otherwise timer is null.
            timer.Elapsed -= TimerOnElapsed;
            timer.Stop();
            timer.Dispose();
        }

        /// <summary>
        /// Executes the report sending and dispose all modules and resouces if possible.
        /// </summary>
        public void Dispose()
        {
            // A final report is sent only while the timer is enabled, that is, after
            // StartReporting and before StopReporting; otherwise entries still in memory are not
            // written.
            if (timer != null && timer.Enabled)
            {
                SendReportToDropbox();
                StopReporting();
            }

            // Disposable modules are disposed in load order and the list is then cleared, so a
            // later Execute fails the contract check for every non-SDK contract.
            foreach (IDisposable disposable in modules.OfType<IDisposable>())
            {
                disposable.Dispose();
            }

            if (modules != null)
            {
                modules.Clear();
            }

            // The flag only stops the finalizer from repeating this work; Dispose itself does not
            // check it.
            disposed = true;
        }

        /// <summary>
        /// Gets eventPipe for app side.
        /// </summary>
        public EventPipe GetEventPipe()
        {
            // Returns the same instance that Load gives to modules, so the application and the
            // modules exchange events through one pipe.
            return eventPipe;
        }

        /// <summary>
        /// Writes the report app information element.
        /// </summary>
        internal void WriteReportAppInfoElement()
        {
            // Entry-assembly values replace the stored ones only when no version was supplied. The
            // name is the manifest module's file name, and the company changes only if the
            // assembly carries a company attribute.
            if (string.IsNullOrEmpty(appVersion) && Assembly.GetEntryAssembly() != null)
            {
                var companyAttribute = Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute), false) as AssemblyCompanyAttribute;
                if (companyAttribute != null)
                {
                    companyName = companyAttribute.Company;
                }

                applicationName = Assembly.GetEntryAssembly().ManifestModule.Name;
                appVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            }

            // reportElement must already exist; WriteReportElement calls this right after creating
            // the root, while holding rootlockObject.
            var applicationInfoElement = reportElement.Element("ApplicationInfo");

            if (applicationInfoElement == null)
            {
                applicationInfoElement = new XElement("ApplicationInfo");
                reportElement.Add(applicationInfoElement);
            }

            // Name, Version and Company are each updated in place when present and appended
            // otherwise, so repeated calls keep one child of each.
            var nameElement = applicationInfoElement.Element("Name");

            if (nameElement != null)
            {
                nameElement.Value = applicationName;
            }
            else
            {
                applicationInfoElement.Add(new XElement("Name", applicationName));
            }

            var versionElement = applicationInfoElement.Element("Version");

            if (versionElement != null)
            {
                versionElement.Value = appVersion;
            }
            else
            {
                applicationInfoElement.Add(new XElement("Version", appVersion));
            }

            var companyElement = applicationInfoElement.Element("Company");

            if (companyElement != null)
            {
                companyElement.Value = companyName;
            }
            else
            {
                applicationInfoElement.Add(new XElement("Company", companyName));
            }
        }

        /// <summary>
        /// Objects whose properties are currently being written on this thread.
        /// </summary>
        [ThreadStatic]
        private static List<object> writableValueStack;

        /// <summary>
        /// Makes the writable value.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns>string representation</returns>
        private static string MakeWritableValue(object o)
        {
            // Checks run in order: null, DateTime, other value types and strings, collections,
            // then public non-indexed properties. A collection is therefore listed by its items
            // rather than by its properties.
            string output = string.Empty;

            try
            {
                if (o == null)
                {
                    output = "null";
                    return output;
                }

                if (o is DateTime)
                {
                    // Uses the current culture's short date, so the time of day is dropped.
                    output = ((DateTime)o).ToShortDateString();
                    return output;
                }

                if (o is ValueType || o is string)
                {
                    output = o.ToString();
                    return output;
                }

                // Items are formatted recursively and joined with ", "; a List<int> holding 1, 2
                // and 3 gives "1, 2, 3", and an empty collection gives an empty string.
                if (o is ICollection)
                {
                    var collection = o as ICollection;
                    int count = 0;
                    int max = collection.Count;

                    foreach (var item in collection)
                    {
                        output += MakeWritableValue(item);
                        if (++count != max)
                        {
                            output += ", ";
                        }
                    }

                    return output;
                }

                // Indexers are excluded because GetValue is called without index arguments. An
                // object whose two properties hold "a" and 2 gives "[a], [2]".
                var properties = o.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).ToArray();
                if (properties.Length > 0)
                {
                    // The stack is ThreadStatic, so it is created lazily on each thread that first
                    // formats an object with properties.
                    if (writableValueStack == null)
                    {
                        writableValueStack = new List<object>();
                    }

                    // An object already being formatted further up this thread's call chain is
                    // written as "..." instead of being formatted again, which stops reference
                    // cycles such as a parent and child pointing at each other.
                    if (writableValueStack.Any(v => ReferenceEquals(v, o)))
                    {
                        output = "...";
                        return output;
                    }

                    writableValueStack.Add(o);
                    try
                    {
                        int count = 0;
                        int max = properties.Length;
                        foreach (var prop in properties)
                        {
                            output += "[" + MakeWritableValue(prop.GetValue(o, null)) + "]";
                            if (++count != max)
                            {
                                output += ", ";
                            }
                        }
                    }
                    finally
                    {
                        // Popping in finally keeps the stack balanced when a getter throws, so
                        // later calls on this thread do not see stale entries.
                        writableValueStack.RemoveAt(writableValueStack.Count - 1);
                    }
                }
                else
                {
                    // An object with no readable properties is written as "{ }".
                    output = "{ }";
                }
            }
            catch (TargetInvocationException)
            {
            }

            // A throwing getter surfaces as TargetInvocationException and is swallowed at the
            // level that read it, which returns the text built before the failing property.
            return output;
        }

        /// <summary>
        /// Hendler for the timers elapsed event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="elapsedEventArgs">Event</param>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Timer-driven sends are serialized with each other through lockObject; the root
            // itself is guarded separately by rootlockObject.
            lock (lockObject)
            {
                SendReportToDropbox();
            }
        }

        /// <summary>
        /// Sends the actual report to the dropbox and resets the report object.
        /// </summary>
        private void SendReportToDropbox()
        {
            // Contexts created through the internal constructor skip this entirely, while
            // WriteReportElement keeps adding entries to their in-memory root.
            if (!internalUsage)
            {
                if (ReportElement != null)
                {
                    try
                    {
                        // The file goes into the temp folder and is named from the process name,
                        // the current date and hour-minute, and a random file name for uniqueness,
                        // for example app_<yyyy-MM-dd>_<HH mm>_<random>.xml for a process called
                        // app.
                        string reportPath = string.Format(
                            CultureInfo.CurrentCulture, 
                            "{0}{1}_{2:yyyy-MM-dd}_{2:HH mm}_{3}.xml",
                            Path.GetTempPath(), 
                            System.Diagnostics.Process.GetCurrentProcess().ProcessName, 
                            DateTime.Now, 
                            Path.GetRandomFileName());

                        using (XmlWriter writer = XmlWriter.Create(reportPath))
                        {
                            var document = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XComment("Antares action usage report"));
                            // Writing and resetting happen under rootlockObject, so an execution
                            // finishing at the same time lands either in this report or in a fresh
                            // root. Nulling the field makes the next WriteReportElement start a
                            // new AntaresReport with its ApplicationInfo.
                            lock (rootlockObject)
                            {
                                document.Add(reportElement);
                                document.WriteTo(writer);
                                writer.Close();
                                reportElement.RemoveAll();
                                reportElement = null;
                            }

                            // The written file's path is passed to UploadFile on a Dropbox built
                            // with the same proxy the modules receive.
                            var dropbox = new Dropbox(webProxy);
                            dropbox.UploadFile(reportPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while writing or handing off the report is traced and not
                        // rethrown, so it does not escape Dispose or the timer handler.
                        WriteEvent(TraceEventType.Error, "We have to catch all exceptions in dispose, so the app qon't crash.", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="errorText">The error text.</param>
        /// <param name="messageText">The message text.</param>
        private void WriteEvent(TraceEventType eventType, string errorText, string messageText)
        {
            // Each event carries a seven-item data array in a fixed order: process id, app domain
            // name, managed thread id, thread name, this assembly's file name, message and error
            // text. The process id also serves as the event id.
            string sourceName = Path.GetFileName(typeof(ActionContext).Assembly.Location);
            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
            System.Threading.Thread currentThread = System.Threading.Thread.CurrentThread;
            string appDomainName = AppDomain.CurrentDomain.FriendlyName;

            TraceSource.TraceData(eventType, currentProcess.Id, new object[] { currentProcess.Id, appDomainName, currentThread.ManagedThreadId, currentThread.Name, sourceName, messageText, errorText });
            // Flushing after each event passes it to the listeners at once instead of leaving it
            // buffered.
            TraceSource.Flush();
        }

        /// <summary>
        /// Writes the report element.
        /// </summary>
        /// <param name="action">Executed action.</param>
        /// <param name="error">Error information.</param>
        /// <param name="result">Execution result.</param>
        private void WriteReportElement(IAction action, string error, string result)
        {
            lock (rootlockObject)
            {
                // The root is created lazily on the first execution after construction or after a
                // send, and the application info is written into it at that point.
                if (reportElement == null)
                {
                    reportElement = new XElement("AntaresReport");
                    WriteReportAppInfoElement();
                }

                // Each execution adds an Execute element containing: DateTime in the current
                // culture's general format, the action's short type name, an Error child only when
                // the message is non-empty, and Result.
                var eventReportElement = new XElement("Execute", new XElement("DateTime", DateTime.Now.ToString("G")));
                reportElement.Add(eventReportElement);
                eventReportElement.Add(new XElement("Action", action.GetType().Name));
                if (!string.IsNullOrEmpty(error))
                {
                    eventReportElement.Add(new XElement("Error", error));
                }

                eventReportElement.Add(new XElement("Result", result));
            }
        }

        /// <summary>
        /// Verifies the action's contract.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <exception cref="Nokia.Antares.ContractMismatchException"></exception>
        private void VerifyContract(IAction action)
        {
            Type actionType = action.GetType();
            var attributes = Attribute.GetCustomAttributes(actionType);

            // A contract counts as fulfilled when it is an SDKContractAttribute or when at least
            // one loaded module's VerifyContract accepts it; an action with no ContractAttribute
            // passes.
            var unfulfilledDependencies = attributes.OfType<ContractAttribute>().Where(attribute => !(attribute is SDKContractAttribute || modules.Any(supportModule => supportModule.VerifyContract(attribute)))).ToList();

            if (unfulfilledDependencies.Any())
            {
                // Lists the full type names of all unfulfilled contract attributes, joined with ",
                // "; the message is traced before the exception is thrown.
                var message = string.Format("Contracts not registered : '{0}'. Consider loading appropriate support module with ActionContext.Load<SupportModuleType>() method.", string.Join(", ", unfulfilledDependencies.Select(a => a.GetType().FullName)));
                WriteEvent(TraceEventType.Error, message, null);
                throw new ContractMismatchException(message);
            }
        }

        /// <summary>
        /// Satisfies the dependencies of the specified module.
        /// </summary>
        /// <param name="action">The module.</param>
        private void SatisfyDependencies(IAction action)
        {
            Type actionType = action.GetType();
            var attributes = Attribute.GetCustomAttributes(actionType);

            foreach (var supportModule in modules)
            {
                // A module is asked to satisfy the action when it accepts any of the action's
                // contracts. If the action carries any SDKContractAttribute, every loaded module
                // is asked, in load order.
                if (attributes.OfType<ContractAttribute>().Any(attribute => supportModule.VerifyContract(attribute) || attribute is SDKContractAttribute))
                {
                    supportModule.SatisfyDependencies(action);
                }
            }

            // After the modules have run, non-public instance fields marked with
            // DependencyAttribute receive this context when their type can hold an IActionContext
            // or an ActionContext; public fields are not examined.
            var fields = actionType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var field in fields)
            {
                if (Attribute.IsDefined(field, typeof(DependencyAttribute)))
                {
                    if (field.FieldType.IsAssignableFrom(typeof(IActionContext)) || field.FieldType.IsAssignableFrom(typeof(ActionContext)))
                    {
                        field.SetValue(action, this);
                    }
                }
            }
        }
    }
}
