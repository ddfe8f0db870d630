using System;
using System.Diagnostics.CodeAnalysis;

namespace Nokia.Murzim.EmergencyDownloader.Version1
{
    /// <summary>
    /// Specifies class DiagnosticMessageEventArgs.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Design defined in tests.")]
    public sealed class DiagnosticMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor, so an instance never changes after it is
        /// raised. Data is passed through without checks and may be null.
        /// </summary>
        private readonly string data;
        private readonly DiagnosticMessageType messageType;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticMessageEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="messageType">Type of the message.</param>
        public DiagnosticMessageEventArgs(string data, DiagnosticMessageType messageType)
        {
            this.data = data;
            this.messageType = messageType;
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public string Data
        {
            get { return data; }
        }

        /// <summary>
        /// Gets the type of the message.
        /// </summary>
        /// <value>The type of the message.</value>
        public DiagnosticMessageType MessageType
        {
            get { return messageType; }
        }
    }
}
