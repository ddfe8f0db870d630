// Stand-in for the CoreProgrammer adaptation (Nokia.Murzim.EmergencyDownloader.CoreProgrammerAdaptation), which is not
// here: the emergency programmers that reflash a phone in emergency download mode (USB 05C6 9008) over a Murzim
// connection. It checks that the files it is given exist and that the phone shows the emergency download mode, sends
// each file to the phone over the connection's messaging (the phone records it), reports its progress and errors as
// diagnostic messages and returns a result code (0 on success). The real download protocol is not here.
using System;
using System.Globalization;
using System.IO;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Diagnostics;

namespace Nokia.Murzim.EmergencyDownloader.CoreProgrammerAdaptation
{
    /// <summary>
    /// A diagnostic message of an emergency programmer.
    /// </summary>
    public class DiagnosticMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticMessageEventArgs"/> class.
        /// </summary>
        /// <param name="data">The message text.</param>
        public DiagnosticMessageEventArgs(string data)
        {
            this.Data = data;
        }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        public string Data { get; private set; }
    }

    /// <summary>
    /// Base of the emergency programmers: their life cycle, their diagnostic messages and the download.
    /// </summary>
    public abstract class EmergencyProgrammerAdaptation
    {
        /// <summary>
        /// The result code of a download that succeeded.
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// The result code when a file does not exist.
        /// </summary>
        public const int FileNotFound = 2;

        /// <summary>
        /// The result code when the phone is not in emergency download mode.
        /// </summary>
        public const int NotInEmergencyMode = 3;

        /// <summary>
        /// The result code when the phone could not be reached.
        /// </summary>
        public const int CommunicationFailed = 4;

        /// <summary>
        /// The USB vendor and product id of a phone in emergency download mode.
        /// </summary>
        private const string EmergencyVidPid = "05C6 9008";

        /// <summary>
        /// How long sending one file may take.
        /// </summary>
        private static readonly TimeSpan SendTimeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// The connection to the phone.
        /// </summary>
        private readonly IMurzimConnection connection;

        /// <summary>
        /// The life-cycle state.
        /// </summary>
        private bool initialized, threadsStarted, eventHandlersAdded, released;

        /// <summary>
        /// Initializes a new instance of the <see cref="EmergencyProgrammerAdaptation"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        protected EmergencyProgrammerAdaptation(IMurzimConnection connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            this.connection = connection;
        }

        /// <summary>
        /// Occurs with each progress message, while the event handlers are added.
        /// </summary>
        public event EventHandler<DiagnosticMessageEventArgs> DiagnosticMessage;

        /// <summary>
        /// Occurs with each error message, while the event handlers are added.
        /// </summary>
        public event EventHandler<DiagnosticMessageEventArgs> DiagnosticErrorMessage;

        /// <summary>
        /// Initializes the programmer.
        /// </summary>
        public void Initialize()
        {
            this.VerifyNotReleased();
            this.initialized = true;
        }

        /// <summary>
        /// Starts the programmer's work.
        /// </summary>
        public void StartThreads()
        {
            this.VerifyNotReleased();
            if (!this.initialized)
            {
                throw new InvalidOperationException("Not initialized.");
            }

            this.threadsStarted = true;
        }

        /// <summary>
        /// Starts passing the diagnostic messages on as events.
        /// </summary>
        public void AddEventHandlers()
        {
            this.eventHandlersAdded = true;
        }

        /// <summary>
        /// Stops passing the diagnostic messages on as events.
        /// </summary>
        public void RemoveEventHandlers()
        {
            this.eventHandlersAdded = false;
        }

        /// <summary>
        /// Stops the programmer's work.
        /// </summary>
        public void StopThreads()
        {
            this.threadsStarted = false;
        }

        /// <summary>
        /// Releases the programmer.
        /// </summary>
        public void Release()
        {
            this.released = true;
        }

        /// <summary>
        /// Downloads files to the phone in emergency download mode.
        /// </summary>
        /// <param name="procedure">The procedure's name, for the messages.</param>
        /// <param name="partsAndPaths">Each file's part name (for the messages) followed by its path, in the order they are sent.</param>
        /// <returns>The result code: <see cref="Success"/> or the failure.</returns>
        protected int Download(string procedure, params string[] partsAndPaths)
        {
            this.VerifyNotReleased();
            if (!this.threadsStarted)
            {
                throw new InvalidOperationException("The programmer is not started.");
            }

            this.Report(procedure + " started.");
            for (var i = 1; i < partsAndPaths.Length; i += 2)
            {
                if (!File.Exists(partsAndPaths[i]))
                {
                    return this.Fail(FileNotFound, "The {0} file does not exist: {1}", partsAndPaths[i - 1], partsAndPaths[i]);
                }
            }

            IMurzimMessaging messaging = null;
            try
            {
                var identity = this.connection.CreateProductIdentity();
                var vidPid = identity.VipPid();
                ReleaseComponent(identity);
                if (!string.Equals(vidPid, EmergencyVidPid, StringComparison.OrdinalIgnoreCase))
                {
                    return this.Fail(NotInEmergencyMode, "The phone is not in emergency download mode (USB {0}).", vidPid);
                }

                messaging = this.connection.CreateMessaging();
                for (var i = 1; i < partsAndPaths.Length; i += 2)
                {
                    var data = File.ReadAllBytes(partsAndPaths[i]);
                    this.Report(string.Format(CultureInfo.InvariantCulture, "Sending the {0} {1} ({2} bytes).", partsAndPaths[i - 1], Path.GetFileName(partsAndPaths[i]), data.Length));
                    messaging.Send(data, SendTimeout);
                }
            }
            catch (IOException e)
            {
                return this.Fail(CommunicationFailed, "The download failed: {0}", e.Message);
            }
            finally
            {
                ReleaseComponent(messaging);
            }

            this.Report(procedure + " completed.");
            return Success;
        }

        /// <summary>
        /// Releases a component of the connection, if it is releasable.
        /// </summary>
        /// <param name="component">The component, or null.</param>
        private static void ReleaseComponent(object component)
        {
            var releasable = component as IReleasable;
            if (releasable != null)
            {
                releasable.Release();
            }
        }

        /// <summary>
        /// Traces a progress message and raises <see cref="DiagnosticMessage"/>.
        /// </summary>
        /// <param name="message">The message.</param>
        private void Report(string message)
        {
            Tracer<EmergencyProgrammerAdaptation>.WriteInformation(message);
            this.Raise(this.DiagnosticMessage, message);
        }

        /// <summary>
        /// Traces an error message and raises <see cref="DiagnosticErrorMessage"/>.
        /// </summary>
        /// <param name="result">The result code.</param>
        /// <param name="format">The message's format string.</param>
        /// <param name="args">The format arguments.</param>
        /// <returns>The result code.</returns>
        private int Fail(int result, string format, params object[] args)
        {
            var message = string.Format(CultureInfo.InvariantCulture, format, args) + " (result " + result + ")";
            Tracer<EmergencyProgrammerAdaptation>.WriteError("{0}", message);
            this.Raise(this.DiagnosticErrorMessage, message);
            return result;
        }

        /// <summary>
        /// Raises a diagnostic message event while the event handlers are added.
        /// </summary>
        /// <param name="handler">The event's handlers.</param>
        /// <param name="message">The message.</param>
        private void Raise(EventHandler<DiagnosticMessageEventArgs> handler, string message)
        {
            if (this.eventHandlersAdded && handler != null)
            {
                handler(this, new DiagnosticMessageEventArgs(message));
            }
        }

        /// <summary>
        /// Throws when the programmer is released.
        /// </summary>
        private void VerifyNotReleased()
        {
            if (this.released)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }
    }

    /// <summary>
    /// The version 1 emergency programmer: SW programmer (.MBN), ENPW (.HEX) and image (.FFU).
    /// </summary>
    public sealed class EmergencyProgrammerVersion1Adaptation : EmergencyProgrammerAdaptation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmergencyProgrammerVersion1Adaptation"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        public EmergencyProgrammerVersion1Adaptation(IMurzimConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Executes the emergency download.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <returns>The result code.</returns>
        public int ExecuteEmergencyDownload(string mbnFilePath, string hexFilePath, string ffuFilePath)
        {
            return this.Download("Emergency download", "SW programmer", mbnFilePath, "ENPW", hexFilePath, "FFU image", ffuFilePath);
        }

        /// <summary>
        /// Executes the emergency download of a phone whose battery is missing.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <returns>The result code.</returns>
        public int ExecuteEmergencyDownload1(string mbnFilePath, string hexFilePath, string ffuFilePath)
        {
            return this.Download("Emergency download 1 (battery missing)", "SW programmer", mbnFilePath, "ENPW", hexFilePath, "FFU image", ffuFilePath);
        }

        /// <summary>
        /// Executes the emergency download of a phone whose battery is missing, with the Connect button still pressed.
        /// </summary>
        /// <param name="mbnFilePath">The SW MBN file path.</param>
        /// <param name="hexFilePath">The ENPW file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <returns>The result code.</returns>
        public int ExecuteEmergencyDownload2(string mbnFilePath, string hexFilePath, string ffuFilePath)
        {
            return this.Download("Emergency download 2 (battery missing, Connect button pressed)", "SW programmer", mbnFilePath, "ENPW", hexFilePath, "FFU image", ffuFilePath);
        }
    }

    /// <summary>
    /// The version 3 emergency programmer: configuration file and image (.FFU).
    /// </summary>
    public sealed class EmergencyProgrammerVersion3Adaptation : EmergencyProgrammerAdaptation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmergencyProgrammerVersion3Adaptation"/> class.
        /// </summary>
        /// <param name="connection">The connection to the phone.</param>
        public EmergencyProgrammerVersion3Adaptation(IMurzimConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Executes the emergency flash.
        /// </summary>
        /// <param name="configurationFilePath">The configuration file path.</param>
        /// <param name="ffuFilePath">The FFU file path.</param>
        /// <returns>The result code: 0 on success.</returns>
        public int ExcecuteEmergencyFlash(string configurationFilePath, string ffuFilePath)
        {
            return this.Download("Emergency flash", "configuration", configurationFilePath, "FFU image", ffuFilePath);
        }
    }
}
