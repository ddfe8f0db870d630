/*
 * Exercises the block library's request and response sub-blocks, and the sequences that hold them,
 * through xUnit facts. A shared builder assembles a six-item sequence that most facts start from,
 * and each fact builds its own copy, so no state passes between tests. The checks cover sub-block
 * types, setter range checks, response status and info, XML save and load of a sequence list, deep
 * cloning, binary serialization, instrument extensions carried by items, and symbolic channel
 * resolution. The only outside resource is a temp file, which the save/load fact deletes in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Nokia.NtaBlockLibrary;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;
using Nokia.NtaBlockLibrary.UISupport;
using Xunit;

namespace Nokia.Tests.NtaBlocks
{
    public class SequenceTests
    {
        // A GSM, LTE, TD-SCDMA, CDMA2k, WLAN and audio step, with tester measurements on two of them.
        private static BlockSequence CalibrationSequence()
        {
            var sequence = new BlockSequence { Id = 3, Name = "RX cal" };
            // Other facts reach items by index, so this order matters: 0 is GSM with two
            // extensions, 2 is TD-SCDMA, 3 is CDMA with one extension, 4 is WLAN and 5 is audio.
            sequence.Items.Add(new BlockItem("gsm rssi", new GsmRXRssiRequest(GsmBand.GSM900, "low", IQSelect.IQ, -2560, GsmTimeSlots.TS0 | GsmTimeSlots.TS2, RFSignalPath.DiversityPath),
                new List<InstrumentExtension> { new TXPowerMeasure(23.5, "0"), new Route("RF1") }));
            sequence.Items.Add(new BlockItem("lte sync", new LteRXSyncRequest(40, new List<LteRXPoint> { new LteRXPoint { RFBand = LteBand.Band7, Channel = "3100", Level = -17920, Time = 5 } })));
            // One point has the numeric channel "10055" and the other has the symbolic "mid", so
            // SetChannels must convert the second and leave the first as it is.
            sequence.Items.Add(new BlockItem("tds sync", new TdScdmaRXSyncRequest(new List<TdScdmaRXPoint> { new TdScdmaRXPoint { RFBand = TdScdmaBand.I, Channel = "10055" }, new TdScdmaRXPoint { RFBand = TdScdmaBand.I, Channel = "mid" } }, 9)));
            sequence.Items.Add(new BlockItem("cdma tx", new Cdma2kTXDbmRequest { RFBand = Cdma2kBand.Cdma1, Channel = "25", Power = new short[] { 5120, -2560 } },
                new List<InstrumentExtension> { new WcdmaTXOutputPowerMeasure { BlockSlot = "1", OutputPower = 21.25 } }));
            sequence.Items.Add(new BlockItem("wlan", new WlanRXTriggerRequest { WlanBand = WlanBand.Band2400MHz_11g, Channel = 6, TriggerLevel = -15360, Timeout = 200 }));
            sequence.Items.Add(new BlockItem("audio", new AudioRXTriggerRequest(1, 300, new AudioPoint(AudioChannel.LeftChannel, 1000, 40))));
            return sequence;
        }

        /// <summary>
        /// Facts compare object graphs through this XML string rather than by reference, so equal
        /// strings mean every serialized field matched.
        /// </summary>
        private static string Xml(object value)
        {
            return SerializationHelper.SerializeToString(value);
        }

        [Fact]
        public void RequestsKnowTheirTypeAndSettersRefuseOutOfRangeValues()
        {
            Assert.Equal(SubBlockType.ALSUnitMeasurementRequest, new ALSUnitMeasurementRequest { Time = 100 }.SubBlockType);
            Assert.Equal(SubBlockType.WlanRXRssiRequest, new WlanRXRssiRequest { Time = 10 }.SubBlockType);
            Assert.Equal(SubBlockType.Cdma2kTXDbmRequest, new Cdma2kTXDbmRequest().SubBlockType);

            var tdscdma = new TdScdmaTXDbmRequest { ScrambleCode = 127 };
            // The rejected 128 must leave the earlier 127 in place, which the next line checks.
            Assert.Throws<ArgumentOutOfRangeException>(() => tdscdma.ScrambleCode = 128);
            Assert.Equal(127, tdscdma.ScrambleCode);
            Assert.Throws<ArgumentOutOfRangeException>(() => new WcdmaTXDbmRequest { SpreadingFactor = 2 });
            // Band38 is refused here, yet the TDD request on the next line accepts it.
            Assert.Throws<NotSupportedException>(() => new LtefddTXAlignRequest { RFBand = LteBand.Band38 });
            // The band passes as the string "Band38" and comes back as LteBand.Band38, while the
            // channel stays a string.
            var tddRssi = new LtetddRXRssiRequest("Band38", "38000", IQSelect.I, -2560, LteSubFrames.SF1, RFSignalPath.MainPath);
            Assert.Equal(new object[] { LteBand.Band38, "38000" }, new object[] { tddRssi.RFBand, tddRssi.Channel });
            Assert.Equal(IQSelect.Q, new LtefddRXWaitRequest(LteBand.Band1, "300", IQSelect.Q, -256, 10, RFSignalPath.MainPath).IQSelect);
            Assert.Equal(0, new EmAdcRawMeasureRequest().NumOfAdcChannels);
        }

        [Fact]
        public void ResponsesKeepTheirStatusAndInfo()
        {
            var responses = new ResponseSubBlock[]
            {
                new ProximityCalibrateResponse(3, 7, 1, new List<byte> { 9 }),
                new ProximityUnitMeasureResponse(3, 7, 1),
                new TdScdmaRXGainCalibResponse(3, 7, new List<ushort> { 9 }),
                new TdScdmaTXDacResponse(3, 7, TdScdmaBand.I, 10055)
            };
            // All four constructors take status 3 and then info 7 as their first two arguments.
            Assert.All(responses, response => Assert.Equal(new[] { 3, 7 }, new[] { response.Status, response.Info }));
            // With only status and info given, no audio points are reported.
            Assert.Equal(0, new FMRadioRXAudioMeasureResponse(3, 7).NumberOfAudioPoints);
        }

        [Fact]
        public void SequencesAndListsSurviveSaveLoadAndClone()
        {
            var sequence = CalibrationSequence();
            var response = new BlockResponse { Id = 3, Name = "answer", Status = 2 };
            response.Items.Add(new BlockItem("adc", new EmAdcRawMeasureResponse(new List<EmAdcReading> { new EmAdcReading(EmAdcLogicalChannel.VBAT, 0, 3800) })));
            // The list mixes a sequence and a response, and later lines look each one up by its
            // Name.
            var list = new BlockSequenceList { sequence, response };
            // The finally block deletes the temp file even when an assertion fails part way.
            string file = Path.GetTempFileName();
            try
            {
                list.Save(file);
                var loaded = BlockSequenceList.Load(file);

                // Comparing the XML of the in-memory list and the loaded list covers every item at
                // once.
                Assert.Equal(Xml(list), Xml(loaded));
                Assert.Equal(6, loaded["RX cal"].Items.Count);
                // Index 4 is the WLAN item, so this checks that a negative trigger level survives
                // the round trip.
                var wlan = (WlanRXTriggerRequest)loaded["RX cal"].Items[4].SubBlock;
                Assert.Equal(-15360, wlan.TriggerLevel);
                // A combined flags value (TS0 | TS2) must come back intact, not just one of its
                // bits.
                Assert.Equal(GsmTimeSlots.TS0 | GsmTimeSlots.TS2, ((GsmRXRssiRequest)loaded["RX cal"].Items[0].SubBlock).TSActivity);
                Assert.Equal(2, ((BlockResponse)loaded["answer"]).Status);

                // Saving the single sequence overwrites the same file, and its XML marks each
                // sub-block with xsi:type naming its runtime class.
                sequence.Save(file);
                Assert.Contains("xsi:type=\"LteRXSyncRequest\"", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }

            // The clone works only in memory, so it runs after the file is gone.
            var copy = (BlockSequence)sequence.Clone();
            Assert.Equal(Xml(sequence), Xml(copy));
            // Different instances show that cloning copies the sub-blocks instead of sharing them.
            Assert.NotSame(sequence.Items[5].SubBlock, copy.Items[5].SubBlock);
            // Cloning a sub-block on its own still carries the nested AudioPoint.
            var audio = (AudioRXTriggerRequest)sequence.Items[5].SubBlock.Clone();
            Assert.Equal(1000, audio.AudioPointTrigger.AudioFrequency);
            Assert.Equal(2, ((BlockResponse)response.Clone()).Status);
        }

        [Fact]
        public void RequestsSurviveBinarySerialization()
        {
            // Both requests go into one stream back to back, and reading back must follow the same
            // order.
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, new FMRadioRXRFTriggerRequest(FMRadioRFSource.InternalAntenna, 100000, -2560, 50));
            formatter.Serialize(stream, new LtefddTXAlignRequest(LteBand.Band3, "1575", 20, 4));
            // Rewinding is needed, because after writing, the position sits at the end of the
            // stream.
            stream.Position = 0;

            var trigger = (FMRadioRXRFTriggerRequest)formatter.Deserialize(stream);
            // The literals are typed as uint, short and ushort, because a boxed int does not equal
            // a boxed value of another numeric type.
            Assert.Equal(new object[] { FMRadioRFSource.InternalAntenna, 100000u, (short)-2560, (ushort)50 }, new object[] { trigger.RfSource, trigger.Frequency, trigger.TriggerLevel, trigger.Timeout });
            var align = (LtefddTXAlignRequest)formatter.Deserialize(stream);
            Assert.Equal(new object[] { LteBand.Band3, "1575", (ushort)20, (ushort)4 }, new object[] { align.RFBand, align.Channel, align.Duration, align.ConfigPattern });
        }

        [Fact]
        public void InstrumentExtensionsTravelWithTheirItem()
        {
            // The extensions are read from a clone, so this also proves that cloning carries them.
            var copy = (BlockSequence)CalibrationSequence().Clone();

            // Order is kept: the TXPowerMeasure added first is still first.
            Assert.Equal(new[] { InstrumentExtensionType.TXPowerMeasure, InstrumentExtensionType.Route },
                copy.Items[0].InstrumentationParts.Select(part => part.InstrumentExtentionType).ToArray());
            Assert.Equal(23.5, ((TXPowerMeasure)copy.Items[0].InstrumentationParts[0]).ExpectedLevel);
            Assert.Equal("RF1", ((Route)copy.Items[0].InstrumentationParts[1]).Name);
            // Single also asserts that the CDMA item holds exactly one extension.
            var power = (WcdmaTXOutputPowerMeasure)copy.Items[3].InstrumentationParts.Single();
            Assert.Equal(InstrumentExtensionType.WcdmaTXOutputPowerMeasure, power.InstrumentExtentionType);
            Assert.Equal(21.25, power.OutputPower);
        }

        [Fact]
        public void SetChannelsResolvesEverySymbolicChannel()
        {
            var sequence = CalibrationSequence();
            var gsmSync = new GsmRXSyncRequest();
            gsmSync.Points.Add(new GsmRXPoint(GsmBand.GSM1800, "700", 0, 1, RFSignalPath.MainPath));
            gsmSync.Points.Add(new GsmRXPoint(GsmBand.GSM1800, "high", 0, 1, RFSignalPath.MainPath));
            sequence.Items.Add(new BlockItem("gsm sync", gsmSync));
            // Entries are keyed by band and name, so "low" resolves only for GSM900 and "high"
            // only for GSM1800.
            var table = new ChannelLookupTable();
            table.Add(GsmBand.GSM900, "low", 975);
            table.Add(GsmBand.GSM1800, "high", 885);
            table.Add(TdScdmaBand.I, "mid", 10087);

            sequence.SetChannels(table);

            // "low" on GSM900 becomes 975, which is stored as the string "975".
            Assert.Equal("975", ((GsmRXRssiRequest)sequence.Items[0].SubBlock).Channel);
            Assert.Equal(new[] { "10055", "10087" }, ((TdScdmaRXSyncRequest)sequence.Items[2].SubBlock).Points.Select(p => p.Channel).ToArray());
            // The sync request is read through gsmSync because the item holds that same object:
            // "700" is untouched and "high" becomes "885".
            Assert.Equal(new[] { "700", "885" }, gsmSync.Points.Select(p => p.Channel).ToArray());

            gsmSync.Points[1].Channel = "middle";
            // "middle" has no table entry for GSM1800, so resolution throws instead of keeping the
            // name.
            Assert.Throws<KeyNotFoundException>(() => sequence.SetChannels(table));
        }
    }
}
