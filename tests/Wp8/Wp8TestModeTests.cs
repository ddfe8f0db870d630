using System;
using System.Linq;
using System.Threading;
using Nokia.RD.MessageAPI.SosTest;

namespace Nokia.Tests.Wp8
{
    /// <summary>
    /// Base of the Wp8 test-area job tests: the phone selected in test mode, answering the Chi libraries' ISI requests.
    /// </summary>
    public abstract class Wp8TestModeTests : Wp8Tests
    {
        /// <summary>
        /// Counts the sequences answered so far, including those not started, so each queued result
        /// waits for its own request.
        /// </summary>
        private int sequences;

        protected Wp8TestModeTests()
            : base("Test")
        {
            // Every test of this base starts with the phone already selected.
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
            // A negative index counts from the end: -1 is the last request. The first nine bytes,
            // before the message id, are dropped.
            return received[index < 0 ? received.Count + index : index].Skip(9).ToArray();
        }

        /// <summary>
        /// Gives the phone's answers to the next NTA2 sequence: "test started", then, once it took the sequence, its
        /// results (sent on its own, as the phone does) with the given status and response sub blocks.
        /// </summary>
        protected void Nta2(byte status, params byte[][] subBlocks)
        {
            this.Phone.Replies.Add(Isi(SosTestResource.ResourceId, 0x83, 0, 0x5F, 0, 0, 0, 0));
            var results = Isi(SosTestResource.ResourceId, 0x84, Bytes(0, status, 0, 0, Word(subBlocks.Length), subBlocks.SelectMany(b => b).ToArray()));
            var path = this.PathOf(5);
            // Captured now, so the worker waits for exactly this many sequence requests, not for
            // however many exist when it runs.
            var sequence = ++this.sequences;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // Waits at most 10 seconds. The results are sent even if the count is never
                // reached.
                SpinWait.SpinUntil(() => { lock (this.Phone.Replies) { return this.Phone.Received.Count(m => m.Length > 9 && m[9] == 0x82) >= sequence; } }, 10000);
                Thread.Sleep(50);
                this.Phone.Send(path, results);
            });
        }

        /// <summary>
        /// Gives the phone's answer to the next NTA2 sequence that it does not start: the given status.
        /// </summary>
        protected void Nta2NotStarted(byte status)
        {
            this.Phone.Replies.Add(Isi(SosTestResource.ResourceId, 0x83, 0, status, 0, 0, 0, 0));
            // Keeps the count aligned: the request this answers is still counted by later Nta2
            // workers.
            this.sequences++;
        }

        /// <summary>
        /// Builds an NTA2 response sub block: its id, its length, then the data.
        /// </summary>
        protected static byte[] SubBlock(int id, params object[] data)
        {
            var body = Bytes(data);
            // The 4 covers the id and length words: a 3-byte body gives a length of 7.
            return Bytes(Word(id), Word(body.Length + 4), body);
        }

        protected static byte[] Bytes(params object[] parts)
        {
            // Strings give one byte per char, keeping only its low byte. Byte arrays are inlined.
            // Anything else goes through Convert.ToByte, which throws OverflowException outside
            // 0..255.
            return parts.SelectMany(p => p is string ? ((string)p).Select(c => (byte)c) : p is byte[] ? (byte[])p : new[] { Convert.ToByte(p) }).ToArray();
        }

        protected static byte[] Word(int value)
        {
            // Big-endian, low 16 bits only: 300 gives { 0x01, 0x2C }.
            return new[] { (byte)(value >> 8), (byte)value };
        }

        protected static byte[] Dword(int value)
        {
            // Big-endian: 0x01020304 gives { 0x01, 0x02, 0x03, 0x04 }.
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
