using System;
using System.Linq;
using Nokia.RD.MessageAPI.SosTest;

namespace Nokia.Tests.Wp8
{
    /// <summary>
    /// Base of the Wp8 test-area job tests: the phone selected in test mode, answering the Chi libraries' ISI requests.
    /// </summary>
    public abstract class Wp8TestModeTests : Wp8Tests
    {
        protected Wp8TestModeTests()
            : base("Test")
        {
            this.Select();
        }

        /// <summary>
        /// Gives the phone's next reply: a message of the Test Server "SoS test" resource.
        /// </summary>
        protected void Sos(byte messageId, params byte[] data)
        {
            this.Phone.Replies.Add(Isi(SosTestResource.ResourceId, messageId, data));
        }

        /// <summary>
        /// Gets the message id and ISI data of a request the phone received (negative: from the last).
        /// </summary>
        protected byte[] Sent(int index)
        {
            var received = this.Phone.Received;
            return received[index < 0 ? received.Count + index : index].Skip(9).ToArray();
        }

        protected static byte[] Bytes(params object[] parts)
        {
            return parts.SelectMany(p => p is string ? ((string)p).Select(c => (byte)c) : p is byte[] ? (byte[])p : new[] { Convert.ToByte(p) }).ToArray();
        }

        protected static byte[] Word(int value)
        {
            return new[] { (byte)(value >> 8), (byte)value };
        }

        protected static byte[] Dword(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
