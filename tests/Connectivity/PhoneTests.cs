using System;
using System.Linq;
using System.Text;
using Nokia.Chi.Connectivity;
using Nokia.Connectivity.Messaging.Messages;
using StandIn;
using Xunit;

namespace Nokia.Tests.Connectivity
{
    /// <summary>
    /// The stand-in phones are seen by every test: the tests that plug one in run one at a time.
    /// </summary>
    [CollectionDefinition("Phone")]
    public sealed class PhoneCollection
    {
    }

    /// <summary>
    /// Base of the tests on a stand-in phone of their own, plugged in for the test (each derived class joins the "Phone" collection): "RM-914 | Lumia 520" in normal
    /// mode with the NCSD, JSON, ISI and DIAG interfaces (mi_02, mi_04, mi_05, mi_06).
    /// </summary>
    public abstract class PhoneTests : IDisposable
    {
        /// <summary>
        /// Timeout is for calls that expect an answer.
        /// </summary>
        protected static readonly TimeSpan Timeout = TimeSpan.FromSeconds(2);

        /// <summary>
        /// ShortTimeout is for calls that are expected to get no answer, so the timeout paths
        /// finish quickly.
        /// </summary>
        protected static readonly TimeSpan ShortTimeout = TimeSpan.FromMilliseconds(100);

        /// <summary>
        /// A random eight-hex-digit serial per test keeps device paths unique, so lookups by serial
        /// find only this phone.
        /// </summary>
        protected readonly Phone Phone = new Phone("RM-914 | Lumia 520", "Normal", "6&" + Guid.NewGuid().ToString("N").Substring(0, 8) + "&0", 2, 4, 5, 6);

        protected PhoneTests()
        {
            this.Phone.PlugIn();
        }

        public virtual void Dispose()
        {
            // Derived classes call this last, after releasing whatever runs on the phone.
            this.Phone.Unplug();
        }

        protected static byte[] Isi(byte resource, byte messageId, params byte[] data)
        {
            var message = new IsiMessage { Resource = resource, MessageId = messageId };
            foreach (var value in data)
            {
                message += value;
            }

            return message.Contents;
        }

        protected string PathOf(int mi)
        {
            // The trailing "#" makes the match exact. Only single-digit interface numbers (mi_0N)
            // can be looked up.
            return this.Phone.DevicePaths.Single(p => p.Contains("&mi_0" + mi + "#"));
        }

        protected void Reply(string text)
        {
            this.Phone.Replies.Add(Encoding.ASCII.GetBytes(text));
        }

        /// <summary>
        /// A Chi connection that is neither Lucid nor FUSE.
        /// </summary>
        protected sealed class OtherConnection : IChiConnection
        {
            public string GetConnectionId()
            {
                return "other";
            }

            public ConnectionType ConnectionTypeGet()
            {
                // UnknownConnection is what lets tests reach the wrong-connection-type errors.
                return ConnectionType.UnknownConnection;
            }
        }
    }
}
