/*
 * Drives an IChiNta2 over a ChiLucidConnection against the Phone of the PhoneTests base.
 * Phone.Received captures what the phone gets, Phone.Replies holds answers for the requests sent,
 * and Phone.Send pushes messages the phone sends on its own. A BlockSequence is serialized through
 * the converter given to Initialize, and its reply and later results come back as decoded sub
 * blocks. The steps run in order: initialize the connection, create and initialize the NTA
 * instance, then release the NTA instance before its connection.
 */
using System;
using System.IO;
using System.Linq;
using Nokia.Chi.Connectivity;
using Nokia.Chi.Connectivity.LucidAdaptation;
using Nokia.Chi.Product.Nta2;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.NtaBlockLibrary;
using Nokia.Tests.Connectivity;
using Xunit;

namespace Nokia.Tests.Nta2
{
    /// <summary>
    /// xUnit runs tests in the same collection one at a time, so the Phone collection tests never
    /// share the phone concurrently.
    /// </summary>
    [Collection("Phone")]
    public sealed class ChiNta2Tests : PhoneTests
    {
        /// <summary>
        /// Resource id put in every Isi message built here and checked at byte 3 of the request the
        /// phone receives.
        /// </summary>
        private const byte SosTest = Nokia.RD.MessageAPI.SosTest.SosTestResource.ResourceId;

        [Fact]
        public void SequenceGoesToThePhoneAndItsAnswersComeBackAsBlocks()
        {
            var connection = ChiLucidConnection.CreateInstance(this.PathOf(5));
            connection.Initialize();
            var converter = new IsiConverter();
            // Only the RF and sensor tables are registered, so other sub blocks in a reply have no
            // converter; the second reply sub block relies on that.
            converter.AddSubblockConverters(ChiNta2RfConversions.s_INta2RfSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2RfConversions.s_INta2RfResponseSubblocConverters);
            converter.AddSubblockConverters(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters);
            converter.AddResponseConverters(ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);
            IChiNta2 nta = ChiNta2.CreateInstance(connection);
            Assert.IsAssignableFrom<INta2Interface>(nta);
            nta.Initialize(converter);

            var sequence = new BlockSequence { Id = 1 };
            sequence.Items.Add(new BlockItem("stop", new RfStopRequest()));
            sequence.Items.Add(new BlockItem("proximity", new ProximityRawMeasureRequest { Time = 100 }));
            // Status 0x5F (test started), sequence 1, two sub blocks: RF stop answered, and one the converters do not know.
            this.Phone.Replies.Add(Isi(SosTest, 0x83, 0x00, 0x5F, 0x00, 0x01, 0x00, 0x02,
                0x10, 0x22, 0x00, 0x08, 0x00, 0x00, 0x00, 0x07,
                0x7A, 0x01, 0x00, 0x06, 0xAB, 0xCD));
            var started = nta.SendSequenceRequest(sequence, Timeout);

            // Single: the sequence went out as exactly one message. Past byte 10 the payload
            // carries sequence id 1 and count 2 as big-endian words, then the 4-byte RF stop block
            // and the 8-byte proximity block with Time 100 written as 0x0064 and two zero padding
            // bytes.
            var sent = this.Phone.Received.Single();
            Assert.Equal(SosTest, sent[3]);
            Assert.Equal(0x82, sent[9]);
            Assert.Equal(
                new byte[] { 0x01, 0x00, 0x00, 0x01, 0x00, 0x02, 0x10, 0x21, 0x00, 0x04, 0x1F, 0x05, 0x00, 0x08, 0x00, 0x64, 0x00, 0x00 },
                sent.Skip(10));
            Assert.Equal(0x5F, started.Status);
            Assert.Equal(1, started.Id);
            var stop = Assert.IsType<RfStopResponse>(started.Items[0].SubBlock);
            Assert.Equal(7, stop.Info);
            // A sub block with no response converter is kept as an InformationSubBlock: its Name
            // is the type name, DebugData mentions the id 0x7A01 and SubBlocks holds its six raw
            // bytes.
            var unknown = Assert.IsType<InformationSubBlock>(started.Items[1].SubBlock);
            Assert.Equal("InformationSubBlock", started.Items[1].Name);
            Assert.Contains("0x7a01", unknown.DebugData);
            Assert.Equal(new byte[] { 0x7A, 0x01, 0x00, 0x06, 0xAB, 0xCD }, unknown.SubBlocks);

            // The phone sends the results of the test on its own.
            this.Phone.Send(this.PathOf(5), Isi(SosTest, 0x84, 0x00, 0x00, 0x00, 0x01, 0x00, 0x01,
                0x1F, 0x06, 0x00, 0x0C, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02, 0x12, 0x34));
            // WaitForResults returns the pushed message; its 0x1F06 block declares 12 bytes and
            // ends with the raw data 0x12 0x34.
            var results = nta.WaitForResults(Timeout);

            Assert.Equal(BlockResponse.OK, results.Status);
            var raw = Assert.IsType<ProximityRawMeasureResponse>(results.Items.Single().SubBlock);
            Assert.Equal(new byte[] { 0x12, 0x34 }, raw.RawData);
            // The one result message was consumed, so a second wait finds nothing and times out.
            Assert.Throws<TimeoutException>(() => nta.WaitForResults(ShortTimeout));

            // A reply that stops after the sequence id, with no item count, is rejected with
            // InvalidDataException; a 0xF0 reply raises ChiDeviceException instead.
            this.Phone.Replies.Add(Isi(SosTest, 0x83, 0x00, 0x00, 0x00, 0x01));
            Assert.Throws<InvalidDataException>(() => nta.SendSequenceRequest(sequence, Timeout));
            this.Phone.Replies.Add(Isi(SosTest, 0xF0, 0x01, 0x82));
            Assert.Throws<ChiDeviceException>(() => nta.SendSequenceRequest(sequence, Timeout));

            // After Release the instance refuses further requests; the connection is released
            // last.
            nta.Release();
            Assert.Throws<InvalidOperationException>(() => nta.SendSequenceRequest(sequence, Timeout));
            connection.Release();
        }

        [Fact]
        public void PlainInitializeConvertsEveryFamily()
        {
            var connection = ChiLucidConnection.CreateInstance(this.PathOf(5));
            connection.Initialize();
            IChiNta2 nta = ChiNta2.CreateInstance(connection);
            nta.Initialize();
            var sequence = new BlockSequence { Id = 2 };
            sequence.Items.Add(new BlockItem("bt", new BTTXDacRequest()));
            // Reply for sequence 2 with zero sub blocks, enough for SendSequenceRequest to return
            // status 0x5F.
            this.Phone.Replies.Add(Isi(SosTest, 0x83, 0x00, 0x5F, 0x00, 0x02, 0x00, 0x00));

            Assert.Equal(0x5F, nta.SendSequenceRequest(sequence, Timeout).Status);
            // Offset 16 is the first sub block id: 10 bytes plus the 6 payload bytes before the
            // items. 0x1D01 there shows plain Initialize still converts a BT request.
            Assert.Equal(new byte[] { 0x1D, 0x01 }, this.Phone.Received.Single().Skip(16).Take(2));

            // An instance obtained before Release must not be the one CreateInstance returns after
            // it.
            IChiNta2 second = ChiNta2.CreateInstance(connection);
            nta.Release();
            Assert.NotSame(second, ChiNta2.CreateInstance(connection));
            connection.Release();
        }
    }
}
