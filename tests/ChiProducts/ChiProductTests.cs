using System;
using System.Linq;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.RD.MessageAPI.SosTest;
using Xunit;

namespace Nokia.Tests.ChiProducts
{
    /// <summary>
    /// Base of the Chi product library tests: a Chi connection over the stand-in phone's ISI interface (mi_05, or
    /// the JSON one, mi_04) and helpers that give the phone's ISI replies.
    /// </summary>
    [Collection("Phone")]
    public abstract class ChiProductTests : Connectivity.PhoneTests
    {
        protected readonly ChiLucidConnection Connection;

        /// <summary>
        /// mi selects which interface PathOf opens; 5 is the default, and EnoSWInformationTests
        /// passes 4.
        /// </summary>
        protected ChiProductTests(int mi = 5)
        {
            this.Connection = ChiLucidConnection.CreateInstance(this.PathOf(mi));
            this.Connection.Initialize();
        }

        public override void Dispose()
        {
            this.Connection.Release();
            base.Dispose();
        }

        /// <summary>
        /// Gives the phone's next reply: a message of the Test Server "SoS test" resource.
        /// </summary>
        protected void Sos(byte messageId, params byte[] data)
        {
            // Replies are queued in order and each request uses the next one, so queue them before
            // the call that reads them.
            this.Phone.Replies.Add(Isi(SosTestResource.ResourceId, messageId, data));
        }

        /// <summary>
        /// Gives the ISI common reply "service not supported" (0xF0, 0x01) or "needs authentication" (0xF0, 0x17).
        /// </summary>
        protected void Common(byte subId)
        {
            // Payload is subId followed by 0x00, sent as message 0xF0.
            this.Sos(0xF0, subId, 0x00);
        }

        /// <summary>
        /// Gets the message id and ISI data of a request the phone received (negative: from the last).
        /// </summary>
        protected byte[] Sent(int index)
        {
            var received = this.Phone.Received;
            // Skipping 9 bytes leaves the message id first. Negative indexes count from the end:
            // with 3 received, -1 gives index 2.
            return received[index < 0 ? received.Count + index : index].Skip(9).ToArray();
        }

        protected static byte[] Bytes(params object[] parts)
        {
            // Strings add one byte per char, byte arrays are inlined, and other values go through
            // Convert.ToByte, which throws OverflowException outside 0..255; negatives need Word
            // or Dword. Bytes(0, "ab") is 0, 0x61, 0x62.
            return parts.SelectMany(p => p is string ? ((string)p).Select(c => (byte)c) : p is byte[] ? (byte[])p : new[] { Convert.ToByte(p) }).ToArray();
        }

        protected static byte[] Word(int value)
        {
            // Big-endian low 16 bits: Word(0x102) is 0x01, 0x02 and Word(-3) is 0xFF, 0xFD.
            return new[] { (byte)(value >> 8), (byte)value };
        }

        protected static byte[] Dword(int value)
        {
            // Big-endian: Dword(500) is 0, 0, 0x01, 0xF4.
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
