using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Nokia.Antares.Activity;
using Nokia.Antares.Command;
using Nokia.Antares.FiRe;
using Nokia.Antares.Query;
using Nokia.Antares.Warranty;
using Nokia.Antares.Wp8;
using Nokia.Antares.Wp8.DisplayTest;
using StandIn;

namespace Nokia.Antares.Start
{
    /// <summary>
    /// The client program: hosts the support modules in an <see cref="ActionContext"/> and executes the actions
    /// typed on standard input, one a line: "ActionClassName [arg ...]". Ctrl+C cancels the running action.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Cancellation of the running action.
        /// </summary>
        private static CancellationTokenSource cancellation = new CancellationTokenSource();

        /// <summary>
        /// Runs the program until the input ends.
        /// </summary>
        public static void Main()
        {
            // With ANTARES_PHONE unset or empty, no phone is loaded. A load failure here ends the
            // program, since it is outside the loop's try.
            var phoneFile = Environment.GetEnvironmentVariable("ANTARES_PHONE");
            if (!string.IsNullOrEmpty(phoneFile))
            {
                var phone = Phone.Load(phoneFile);
                Console.WriteLine("Phone {0} ({1} mode): {2}", phone.Description, phone.Mode, string.Join(" ", phone.DevicePaths));
            }

            using (var context = new ActionContext())
            {
                context.Load<WarrantySupportModule>();
                context.Load<FiReSupportModule>();
                context.GetEventPipe().Subscribe(e => Console.WriteLine("Event {0}: {1}", e.GetType().Name, DescribeProperties(e)));
                // Every event arrives here; non-questions become null and are skipped. A question
                // takes the next input line, so the command loop never sees that line.
                context.GetEventPipe().Subscribe(e => Answer(e as UserInteractionEvent));
                // This module is loaded after subscribing, so events published while it loads
                // reach both handlers.
                context.Load<Wp8SupportModule>();
                // Setting Cancel keeps the process running. The handler cancels whichever source
                // the field holds at that moment.
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; cancellation.Cancel(); };
                Console.WriteLine("Antares: type <ActionClassName> [arg ...], one a line; end of input quits.");

                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    // A quoted run is one word with its quotes dropped: Foo "a b" 3 gives Foo, a
                    // b, 3.
                    var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
                    if (words.Length == 0)
                    {
                        continue;
                    }

                    // A new source for each line, so a Ctrl+C pressed earlier or between actions
                    // does not cancel this one.
                    cancellation = new CancellationTokenSource();
                    try
                    {
                        var action = CreateAction(words[0], words.Skip(1).ToArray());
                        Execute(context, action, cancellation.Token);
                        var resultProperty = action.GetType().GetProperty("Result");
                        Console.WriteLine(resultProperty == null ? "Done" : "Result: " + Describe(resultProperty.GetValue(action, null)));
                    }
                    catch (Exception ex)
                    {
                        var error = "Error:";
                        // Constructor failures arrive wrapped in TargetInvocationException.
                        // Skipping that wrapper shows the action's own message, then each inner
                        // cause's.
                        for (var cause = ex is TargetInvocationException ? ex.InnerException : ex; cause != null; cause = cause.InnerException)
                        {
                            error += " " + cause.Message;
                        }

                        Console.WriteLine(error);
                    }
                }
            }
        }

        /// <summary>
        /// Answers a question of an action from the next input line: "y", "yes" or "true" is yes.
        /// </summary>
        /// <param name="question">The question, or null.</param>
        private static void Answer(UserInteractionEvent question)
        {
            if (question != null)
            {
                // Anything else, including end of input, counts as no.
                question.Succeeded = new[] { "y", "yes", "true" }.Contains((Console.ReadLine() ?? string.Empty).Trim().ToLowerInvariant());
            }
        }

        /// <summary>
        /// Creates the named action with the constructor that takes the given arguments.
        /// </summary>
        /// <param name="name">The action's class name, or its full name.</param>
        /// <param name="arguments">The constructor arguments as text.</param>
        /// <returns>The action.</returns>
        private static IAction CreateAction(string name, string[] arguments)
        {
            // Only assemblies already loaded whose name starts with "Nokia." are searched. Names
            // match case-sensitively.
            var types = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.GetName().Name.StartsWith("Nokia.", StringComparison.Ordinal))
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => typeof(IAction).IsAssignableFrom(type) && !type.IsAbstract && (type.Name == name || type.FullName == name))
                .ToList();
            if (types.Count != 1)
            {
                throw new ArgumentException(string.Format(types.Count == 0 ? "Unknown action '{0}'." : "Action '{0}' is ambiguous: type its full name.", name));
            }

            // GetConstructors gives no fixed order, so when the text fits several constructors,
            // which one wins is not defined.
            foreach (var constructor in types[0].GetConstructors().Where(c => c.GetParameters().Count(p => !p.IsOptional) <= arguments.Length && arguments.Length <= c.GetParameters().Length))
            {
                try
                {
                    var values = constructor.GetParameters().Select((p, i) => i < arguments.Length ? ConvertArgument(arguments[i], p.ParameterType) : p.DefaultValue).ToArray();
                    // Invoke wraps an exception thrown inside the constructor in
                    // TargetInvocationException. The filter below lets that through instead of
                    // trying another constructor.
                    return (IAction)constructor.Invoke(values);
                }
                catch (Exception ex) when (!(ex is TargetInvocationException))
                {
                    // The text does not fit this constructor's parameter types: try the next one.
                }
            }

            throw new ArgumentException(string.Format("{0} has no constructor that takes these {1} argument(s).", name, arguments.Length));
        }

        /// <summary>
        /// Converts an argument's text to a parameter's type: an array or list takes comma-separated items, each
        /// converted as its element type.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="type">The parameter's type.</param>
        /// <returns>The value.</returns>
        /// <exception cref="FormatException">The text gives no value of the type.</exception>
        private static object ConvertArgument(string text, Type type)
        {
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericArguments().Length == 1 ? type.GetGenericArguments()[0] : null;
            // True for T[] and for interfaces an array implements, such as IList<T>. A List<T> or
            // Nullable<T> parameter fails here and goes to the converter.
            if (element != null && type.IsAssignableFrom(element.MakeArrayType()))
            {
                var items = text.Split(',');
                var array = Array.CreateInstance(element, items.Length);
                for (var i = 0; i < items.Length; i++)
                {
                    array.SetValue(ConvertArgument(items[i], element), i);
                }

                return array;
            }

            var value = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
            // A null result passes only for empty text. Converter exceptions and this one both
            // make CreateAction try its next constructor.
            if (value == null && text.Length > 0)
            {
                throw new FormatException(string.Format("'{0}' is no {1}.", text, type.Name));
            }

            return value;
        }

        /// <summary>
        /// Executes the action through the context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="action">The action.</param>
        /// <param name="token">The cancellation token.</param>
        private static void Execute(ActionContext context, IAction action, CancellationToken token)
        {
            // An action implementing several interfaces runs as IActivity first, then ICommand.
            // Any other is cast to IQuery, which throws if it is none.
            if (action is IActivity)
            {
                context.Execute((IActivity)action, token);
            }
            else if (action is ICommand)
            {
                context.Execute((ICommand)action, token);
            }
            else
            {
                context.Execute((IQuery)action, token);
            }
        }

        /// <summary>
        /// Describes a value: a collection item by item, a structure or a class of the program's own without a text of
        /// its own by its properties, anything else as its text.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The description.</returns>
        private static string Describe(object value)
        {
            if (value == null)
            {
                return "null";
            }

            var items = value as IEnumerable;
            // Strings are excluded, otherwise they would print character by character.
            if (items != null && !(value is string))
            {
                return string.Join(", ", items.Cast<object>().Select(Describe));
            }

            // DeclaringType is object when ToString is not overridden. For a structure it is
            // ValueType, giving "{X=1, Y=2}"; for an enum it is Enum, so enums print by name.
            var toStringOwner = value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType;
            var own = toStringOwner == typeof(object) && value.GetType().Assembly.GetName().Name.StartsWith("Nokia.", StringComparison.Ordinal);
            return toStringOwner == typeof(ValueType) || own ? "{" + DescribeProperties(value) + "}" : value.ToString();
        }

        /// <summary>
        /// Describes an object's public properties.
        /// </summary>
        /// <param name="value">The object.</param>
        /// <returns>The description.</returns>
        private static string DescribeProperties(object value)
        {
            return string.Join(", ", value.GetType().GetProperties().Select(p => p.Name + "=" + Describe(p.GetValue(value, null))));
        }
    }
}
