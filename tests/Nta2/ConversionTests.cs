/*
 * Checks each device family's conversion tables by building an IsiConverter from a request table
 * and a response table, encoding request objects with Block2Isi and decoding byte arrays with
 * IsiSubblockToBlockrespose. Expected bytes are written out in full, with multi-byte fields
 * big-endian and signed values in two's complement; the first two bytes hold a table key and the
 * next two the length in bytes. A final test feeds every response key to its converter and checks
 * that one family's converter refuses another family's request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.NtaBlockLibrary;
using Xunit;

namespace Nokia.Tests.Nta2
{
    /// <summary>
    /// Each family's conversion tables in an IsiConverter: a request to its ISI sub block, an ISI sub block to its response.
    /// </summary>
    public sealed class ConversionTests
    {
        /// <summary>
        /// Builds a fresh converter per call, so only the given family's tables are registered;
        /// requests are looked up by SubBlockType, responses by an integer key.
        /// </summary>
        private static IsiConverter Converter(Dictionary<SubBlockType, INta2SubblockConverter> requests, Dictionary<int, INta2ResponseSubblockConverter> responses)
        {
            var converter = new IsiConverter();
            converter.AddSubblockConverters(requests);
            converter.AddResponseConverters(responses);
            return converter;
        }

        /// <summary>
        /// The RF family's tables, shared by every test from RfControl through Arb.
        /// </summary>
        private static IsiConverter Rf()
        {
            return Converter(ChiNta2RfConversions.s_INta2RfSubblockConverterConverters, ChiNta2RfConversions.s_INta2RfResponseSubblocConverters);
        }

        /// <summary>
        /// Truncates each int to its low byte, so char literals such as 'a' and values up to 0xFF
        /// can be mixed in one list.
        /// </summary>
        private static byte[] Bytes(params int[] values)
        {
            return values.Select(v => (byte)v).ToArray();
        }

        [Fact]
        public void RfControl()
        {
            var converter = Rf();
            // Config 3 appears as 0x0003 after the header, followed by two zero bytes; the
            // declared 0x0008 matches the eight bytes.
            Assert.Equal(Bytes(0x10, 0x27, 0x00, 0x08, 0x00, 0x03, 0x00, 0x00), converter.Block2Isi(new RfCalibrationValuesStoreRequest { Config = 3 }));
            // Fourteen bytes, matching 0x000E: 0x0001 is read as Info, and 0x0002 precedes the two
            // words 0x1234 and 0xABCD that become Data.
            var read = Assert.IsType<RfIcReadResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x2A, 0x00, 0x0E, 0x00, 0x00, 0x00, 0x01, 0x00, 0x02, 0x12, 0x34, 0xAB, 0xCD)));
            Assert.Equal(1, read.Info);
            Assert.Equal(new ushort[] { 0x1234, 0xABCD }, read.Data);
            // Decoding these eight bytes directly through RfInitResponseConversion must throw
            // InvalidDataException rather than return a response.
            Assert.Throws<InvalidDataException>(() => new RfInitResponseConversion().ToResponseSublock(Bytes(0x10, 0x04, 0x00, 0x08, 0, 0, 0, 0)));
            // A converter with no tables still parses an info block: the declared 0x0018 covers
            // all 24 bytes, 0x0005 matches the five characters of DebugData, three zero bytes
            // follow, and the trailing eight-byte sub block comes back unchanged in SubBlocks.
            var text = new IsiConverter().IsiSubblockToInfoBlock(1, Bytes(0x02, 0x84, 0x00, 0x18, 0x00, 0x01, 0x00, 0x05, 'a', 'b', 'c', 'd', 'e', 0, 0, 0, 0x10, 0x22, 0x00, 0x08, 0, 0, 0, 0), string.Empty);
            Assert.Equal("abcde", text.DebugData);
            Assert.Equal(Bytes(0x10, 0x22, 0x00, 0x08, 0, 0, 0, 0), text.SubBlocks);
        }

        [Fact]
        public void Gsm()
        {
            var converter = Rf();
            var wait = new GsmRXWaitV2Request { RFBand = GsmBand.GSM1800, Channel = "700", RFSignalPath = RFSignalPath.DiversityPath, TriggerLevel = -256, TriggerMode = (TriggerMode)1, Timeout = 500 };
            // Channel "700" is parsed to 0x02BC, TriggerLevel -256 becomes 0xFF00 and Timeout 500
            // becomes 0x01F4, giving sixteen bytes.
            Assert.Equal(Bytes(0x10, 0x60, 0x00, 0x10, 0x00, 0x02, 0x02, 0xBC, 0x00, 0x01, 0xFF, 0x00, 0x00, 0x01, 0x01, 0xF4), converter.Block2Isi(wait));
            // 0x001E decodes to Snr 30 and 0xFFFE to IqDifference -2; 0x0001 precedes the single
            // Data word 0x1234.
            var snr = Assert.IsType<GsmRXSnrResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x93, 0x00, 0x10, 0, 0, 0, 0, 0x00, 0x1E, 0xFF, 0xFE, 0x00, 0x01, 0x12, 0x34)));
            Assert.Equal(30, snr.Snr);
            Assert.Equal(-2, snr.IqDifference);
            Assert.Equal(new ushort[] { 0x1234 }, snr.Data);
            // 0x0002 precedes the two Data words.
            var afc = Assert.IsType<GsmRXAfcCalibResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x85, 0x00, 0x0E, 0, 0, 0, 0, 0x00, 0x02, 0x12, 0x34, 0xAB, 0xCD)));
            Assert.Equal(new ushort[] { 0x1234, 0xABCD }, afc.Data);
        }

        [Fact]
        public void Wcdma()
        {
            var converter = Rf();
            var rssi = new WcdmaRXRssiRequest { RFBand = (WcdmaBand)0, Channel = "10700", RFSignalPath = RFSignalPath.MainPath, Duration = 100, IQSelect = IQSelect.Q, ExpectedLevel = -512 };
            // Channel "10700" becomes 0x29CC, Duration 100 becomes 0x0064 and ExpectedLevel -512
            // becomes 0xFE00.
            Assert.Equal(Bytes(0x10, 0x0D, 0x00, 0x10, 0x00, 0x00, 0x29, 0xCC, 0x00, 0x00, 0x00, 0x64, 0x00, 0x02, 0xFE, 0x00), converter.Block2Isi(rssi));
            var iq = Assert.IsType<WcdmaRXIqResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x12, 0x00, 0x14, 0, 0, 0, 0, 0x00, 0x00, 0x29, 0xCC, 0x00, 0x01, 0x00, 0x02, 0x00, 0x05, 0xFF, 0xFB)));
            Assert.Equal(10700, iq.Channel);
            Assert.Equal(new short[] { 5, -5 }, iq.IValues);
            Assert.Empty(iq.QValues);
        }

        [Fact]
        public void TdScdma()
        {
            var converter = Rf();
            var wait = new TdScdmaRXWaitRequest { RFBand = (TdScdmaBand)1, Channel = "10054", RFSignalPath = RFSignalPath.DiversityPath, TriggerLevel = -256, Timeout = 16 };
            // Channel "10054" becomes 0x2746 and Timeout 16 becomes 0x0010, followed by two zero
            // bytes to make sixteen.
            Assert.Equal(Bytes(0x10, 0x19, 0x00, 0x10, 0x00, 0x01, 0x27, 0x46, 0x00, 0x01, 0xFF, 0x00, 0x00, 0x10, 0x00, 0x00), converter.Block2Isi(wait));
            // 0xFFF6 is the signed FrequencyError -10; 0x0001 precedes the single Data word 7.
            var afc = Assert.IsType<TdScdmaRXAfcCalibResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x97, 0x00, 0x10, 0, 0, 0, 0, 0xFF, 0xF6, 0x00, 0x01, 0x00, 0x07, 0, 0)));
            Assert.Equal(-10, afc.FrequencyError);
            Assert.Equal(new ushort[] { 7 }, afc.Data);
        }

        [Fact]
        public void Cdma2000()
        {
            var converter = Rf();
            var fer = new Cdma2kRXFerRequest { RFBand = (Cdma2kBand)0, Channel = "384", RFSignalPath = RFSignalPath.MainPath, ExpectedLevel = -256, AmountOfBits = 1000, Sequence = 2, Duration = 3, ConfigPattern = 4 };
            // Channel "384" becomes 0x0180 and AmountOfBits 1000 becomes 0x03E8, with Sequence,
            // Duration and ConfigPattern following as 0x0002, 0x0003 and 0x0004.
            Assert.Equal(Bytes(0x10, 0x72, 0x00, 0x14, 0x00, 0x00, 0x01, 0x80, 0x00, 0x00, 0xFF, 0x00, 0x03, 0xE8, 0x00, 0x02, 0x00, 0x03, 0x00, 0x04), converter.Block2Isi(fer));
            // This response gives the channel back as the string "384" from 0x0180, while 0xFF00
            // decodes to RSSIValue -256.
            var wait = Assert.IsType<Cdma2kRXWaitResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x50, 0x00, 0x10, 0, 0, 0, 0, 0x00, 0x01, 0x01, 0x80, 0xFF, 0x00, 0, 0)));
            Assert.Equal("384", wait.Channel);
            Assert.Equal(-256, wait.RSSIValue);
        }

        [Fact]
        public void LteFddAndTdd()
        {
            var converter = Rf();
            var wait = new LteRXWaitRequest { RFBand = LteBand.Band1, Channel = "300", RFSignalPath = RFSignalPath.MainPath, Bandwidth = 2, IQSelect = IQSelect.IQ, TriggerLevel = -256, Timeout = 10 };
            // Only the header is checked: the first two bytes are reversed so that BitConverter,
            // on a little-endian host, reads the big-endian pair 0x10, 0x83 as 0x1083.
            Assert.Equal(0x1083, BitConverter.ToUInt16(converter.Block2Isi(wait).Take(2).Reverse().ToArray(), 0));
            // Here LteChannel is numeric: 0x012C gives 300, and 0xFF00 gives RSSIValue -256.
            var waited = Assert.IsType<LteRXWaitResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x84, 0x00, 0x0E, 0, 0, 0, 0, 0x00, 0x00, 0x01, 0x2C, 0xFF, 0x00)));
            Assert.Equal(300, waited.LteChannel);
            Assert.Equal(-256, waited.RSSIValue);
            var bler = new LtefddRXBlerRequest { RFBand = LteBand.Band1, Channel = "300", ExpectedLevel = -256, AmountOfBits = 1000, Sequence = 2, Duration = 3, ConfigPattern = 4 };
            // Laid out like the CDMA2000 FER request above, with its own key bytes and channel
            // "300" as 0x012C.
            Assert.Equal(Bytes(0x10, 0x70, 0x00, 0x14, 0x00, 0x00, 0x01, 0x2C, 0x00, 0x00, 0xFF, 0x00, 0x03, 0xE8, 0x00, 0x02, 0x00, 0x03, 0x00, 0x04), converter.Block2Isi(bler));
            // LteChannel 38480 comes from 0x9650, the last two of the final four bytes.
            var dbm = Assert.IsType<LtetddTXDbmResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0xFB, 0x00, 0x0C, 0, 0, 0, 0, 0x00, 0x20, 0x96, 0x50)));
            Assert.Equal(38480, dbm.LteChannel);
            // Twenty-six bytes, matching 0x001A: after 0x0004, the words 1 and 2 fill I_sf1 and 3
            // and 4 fill I_sf2, leaving I_sf3 empty.
            var iq = Assert.IsType<LtetddRXIqResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0xF5, 0x00, 0x1A, 0, 0, 0, 0, 0x00, 0x26, 0x96, 0x50, 0x00, 0x03, 0x00, 0x01, 0x00, 0x04, 0, 1, 0, 2, 0, 3, 0, 4)));
            Assert.Equal(new short[] { 1, 2 }, iq.I_sf1);
            Assert.Equal(new short[] { 3, 4 }, iq.I_sf2);
            Assert.Empty(iq.I_sf3);
            // An eight-byte response whose last byte 2 becomes Info.
            Assert.Equal(2, Assert.IsType<LteRXGainCalibResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0xB3, 0x00, 0x08, 0, 0, 0, 2))).Info);
            Assert.Equal(30, Assert.IsType<LteRXSnrResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0xB5, 0x00, 0x0C, 0, 0, 0, 0, 0x00, 0x1E, 0xFF, 0xFE))).SNR);
            // An eight-byte response with nothing after the header fields yields empty Data.
            Assert.Empty(Assert.IsType<LteRXSyncResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0xB1, 0x00, 0x08, 0, 0, 0, 0))).Data);
        }

        [Fact]
        public void Arb()
        {
            var converter = Rf();
            var arb = new ArbTXRequest { System = RFMode.LTE, RFBand = 1, Channel = "300", StepDuration = 5, NumberOfSteps = 1, ConfigPattern = 0, DataLength = 2, DataArray = new ushort[] { 0x1234, 0x5678 } };
            // Channel "300" becomes 0x012C, and DataLength 2 precedes the two data words 0x1234
            // and 0x5678 that end the 24 bytes.
            Assert.Equal(Bytes(0x10, 0x3B, 0x00, 0x18, 0x00, 0x03, 0x00, 0x01, 0x01, 0x2C, 0x00, 0x00, 0x00, 0x05, 0x00, 0x01, 0x00, 0x00, 0x00, 0x02, 0x12, 0x34, 0x56, 0x78), converter.Block2Isi(arb));
            var response = Assert.IsType<ArbTXResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x10, 0x3C, 0x00, 0x0C, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01, 0x0A, 0x0B)));
            // 0x0001 precedes the single Data word 0x0A0B.
            Assert.Equal(new ushort[] { 0x0A0B }, response.Data);
        }
        [Fact]
        public void Audio()
        {
            var converter = Converter(ChiNta2AudioConversions.INta2AudioSubblockConverterConverters, ChiNta2AudioConversions.INta2AudioResponseSubblocConverters);
            var play = new AudioPlayRequest { OutputChannel = (AudioOutputChannel)1, OutputGain = 1000, Time = 3000, AudioChannel = AudioChannel.BothChannels, FileLocation = AudioFileLocation.Mmc };
            // Only the first 14 of the sixteen declared bytes are compared: OutputGain 1000 is
            // 0x03E8 and Time 3000 is 0x0BB8.
            Assert.Equal(Bytes(0x16, 0x09, 0x00, 0x10, 0x00, 0x01, 0x03, 0xE8, 0x0B, 0xB8, 0x00, 0x03, 0x00, 0x02), converter.Block2Isi(play).Take(14));
            var played = Assert.IsType<AudioPlayResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x16, 0x10, 0x00, 0x08, 0x00, 0x00, 0x00, 0x05)));
            Assert.Equal(5, played.Info);
        }

        [Fact]
        public void Sensors()
        {
            var converter = Converter(ChiNta2SensorsConversions.INta2SensorsSubblockConverterConverters, ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters);
            // Time 100 becomes 0x0064, followed by two zero bytes.
            Assert.Equal(Bytes(0x1E, 0x03, 0x00, 0x08, 0x00, 0x64, 0x00, 0x00), converter.Block2Isi(new ALSUnitMeasurementRequest { Time = 100 }));
            // UnitData is read as a 32-bit value: 0x0000012C gives 300.
            var unit = Assert.IsType<ALSUnitMeasurementResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x1E, 0x04, 0x00, 0x0C, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01, 0x2C)));
            Assert.Equal(300u, unit.UnitData);
            // The sensors tables also cover requests keyed 0x22; Time 10 becomes 0x000A.
            Assert.Equal(Bytes(0x22, 0x05, 0x00, 0x08, 0x00, 0x0A, 0x00, 0x00), converter.Block2Isi(new BarometerRawMeasurementRequest { Time = 10 }));
            // Both fields are 32-bit: 0x000186A0 gives Pressure 100000 and 0x00000019 gives
            // Temperature 25.
            var pressure = Assert.IsType<BarometerUnitMeasurementResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x22, 0x04, 0x00, 0x10, 0, 0, 0, 0, 0x00, 0x01, 0x86, 0xA0, 0x00, 0x00, 0x00, 0x19)));
            Assert.Equal(100000u, pressure.Pressure);
            Assert.Equal(25u, pressure.Temperature);
            var als = new ALSCalibrateRequest(new List<ALSPoint> { new ALSPoint(ALScalibPointType.DarknessTable, 500, 1, new List<byte> { 0x7F }) });
            // The point's 500 appears as 0x01F4, and its single table byte 0x7F is followed by one
            // zero byte to fill sixteen bytes.
            Assert.Equal(Bytes(0x1E, 0x07, 0x00, 0x10, 0x00, 0x00, 0x00, 0x01, 0x00, 0x02, 0x00, 0x01, 0x01, 0xF4, 0x7F, 0x00), converter.Block2Isi(als));
        }

        [Fact]
        public void EnergyManagement()
        {
            var converter = Converter(ChiNta2EMConversions.INta2EMSubblockConverterConverters, ChiNta2EMConversions.INta2EMResponseSubblocConverters);
            var trigger = new EmAdcTriggerRequest { LogicalChannel = EmAdcLogicalChannel.VBAT, ChargeMode = EmChargeMode.ChargingOff, TriggerLevel = 3700, Timeout = 50 };
            // TriggerLevel 3700 is 0x0E74 and Timeout 50 is 0x0032; only 14 of the sixteen
            // declared bytes are compared.
            Assert.Equal(Bytes(0x14, 0x01, 0x00, 0x10, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00, 0x0E, 0x74, 0x00, 0x32), converter.Block2Isi(trigger).Take(14));
            // 0x0003 decodes to Status 3.
            var triggered = Assert.IsType<EmAdcTriggerResponse>(converter.IsiSubblockToBlockrespose(Bytes(0x14, 0x02, 0x00, 0x08, 0x00, 0x03, 0x00, 0x00)));
            Assert.Equal(3, triggered.Status);
        }

        [Fact]
        public void FmGpsWlanMobileTvAndBluetooth()
        {
            var fm = Converter(ChiNta2FMConversions.INta2FMSubblockConverterConverters, ChiNta2FMConversions.INta2FMResponseSubblocConverters);
            var measure = new FMRadioRXAudioMeasureRequest { Frequency = 100000000, Time = 10, AudioFrequencies = new List<ushort> { 1000 } };
            // Frequency 100000000 is written as the 32-bit 0x05F5E100; only the header and the
            // frequency are compared.
            Assert.Equal(Bytes(0x18, 0x07, 0x00, 0x14, 0x05, 0xF5, 0xE1, 0x00), fm.Block2Isi(measure).Take(8));
            Assert.IsType<FMRadioTXDacResponse>(fm.IsiSubblockToBlockrespose(Bytes(0x19, 0x02, 0x00, 0x08, 0, 0, 0, 0)));
            // The TX DAC request carries the same frequency, followed by eight zero bytes.
            Assert.Equal(Bytes(0x19, 0x01, 0x00, 0x10, 0x05, 0xF5, 0xE1, 0x00, 0, 0, 0, 0, 0, 0, 0, 0), fm.Block2Isi(new FMRadioTXDacRequest { Frequency = 100000000 }));

            var gps = Converter(ChiNta2GPSConversions.INta2GPSSubblockConverterConverters, ChiNta2GPSConversions.INta2GPSResponseSubblocConverters);
            // For GPS, WLAN and mobile TV only the leading key bytes of each encoded request are
            // checked.
            Assert.Equal(Bytes(0x1C, 0x03), gps.Block2Isi(new GpsRXCnoRequest()).Take(2));
            var wlan = Converter(ChiNta2WlanConversions.INta2WlanSubblockConverterConverters, ChiNta2WlanConversions.INta2WlanResponseSubblocConverters);
            Assert.Equal(Bytes(0x1A, 0x01), wlan.Block2Isi(new WlanRXTriggerRequest { Channel = 1, TriggerLevel = -256, Timeout = 5 }).Take(2));
            var tv = Converter(ChiNta2MobileTvConversions.INta2MobileTvSubblockConverterConverters, ChiNta2MobileTvConversions.INta2MobileTvResponseSubblocConverters);
            Assert.Equal(Bytes(0x21, 0x01), tv.Block2Isi(new MobileTVRXTriggerRequest()).Take(2));
            var bt = Converter(ChiNta2BTConversions.INta2BTSubblockConverterConverters, ChiNta2BTConversions.INta2BTResponseSubblocConverters);
            // Only the length is checked: it must be a multiple of four, as are the full requests
            // compared above (8, 16, 20 and 24 bytes).
            Assert.Equal(0, bt.Block2Isi(new BTTXDacRequest()).Length % 4);
            // 0x0007 decodes to DetectedPower 7.
            var dac = Assert.IsType<BTTXDacResponse>(bt.IsiSubblockToBlockrespose(Bytes(0x1D, 0x02, 0x00, 0x0C, 0, 0, 0, 0, 0x00, 0x07, 0, 0)));
            Assert.Equal(7, dac.DetectedPower);
        }

        [Fact]
        public void EveryTableKeyReachesItsConverter()
        {
            var tables = new[]
            {
                ChiNta2RfConversions.s_INta2RfResponseSubblocConverters, ChiNta2AudioConversions.INta2AudioResponseSubblocConverters,
                ChiNta2SensorsConversions.INta2SensorsResponseSubblocConverters, ChiNta2EMConversions.INta2EMResponseSubblocConverters,
                ChiNta2FMConversions.INta2FMResponseSubblocConverters, ChiNta2GPSConversions.INta2GPSResponseSubblocConverters,
                ChiNta2WlanConversions.INta2WlanResponseSubblocConverters, ChiNta2MobileTvConversions.INta2MobileTvResponseSubblocConverters,
                ChiNta2BTConversions.INta2BTResponseSubblocConverters
            };
            foreach (var entry in tables.SelectMany(t => t))
            {
                // The key goes big-endian into bytes 0 and 1, and 0xFF as the low length byte
                // declares 255 bytes, which fit in the 256-byte buffer; for key 0x1E04, bytes[0]
                // is 0x1E and bytes[1] is 0x04.
                var bytes = new byte[256];
                bytes[0] = (byte)(entry.Key >> 8);
                bytes[1] = (byte)entry.Key;
                bytes[3] = 0xFF;
                // Each converter has to return a response from such a buffer, whatever its body.
                Assert.NotNull(entry.Value.ToResponseSublock(bytes));
            }

            var converter = Rf();
            // The RF tables hold no entry for this sensors request, so the lookup throws
            // KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => converter.Block2Isi(new ALSUnitMeasurementRequest()));
            // 0x1E04 is the sensors response key decoded in Sensors, so it is absent from the RF
            // tables.
            Assert.False(converter.DoesItExistInSbRespConverters(0x1E04));
        }
    }
}
