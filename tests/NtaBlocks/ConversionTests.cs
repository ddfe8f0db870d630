/*
 * Checks the NtaBlockLibrary helpers that turn channel numbers into carrier frequencies, Q8 levels
 * and frame, symbol or chip counts into dBm and milliseconds, and text into band, slot and
 * modulation enums. Each helper is shown with a worked value and with an input it must reject,
 * together with the exception type it throws.
 */
using System;
using Nokia.NtaBlockLibrary;
using Nokia.NtaBlockLibrary.Utility;
using Xunit;

namespace Nokia.Tests.NtaBlocks
{
    public class ConversionTests
    {
        [Fact]
        public void ChannelsGiveTheirCarrierFrequency()
        {
            // GSM900 uplink is 890 + 0.2·n MHz and downlink is 45 MHz higher, so channel 1 gives
            // 935.2 MHz; channel 975 gives 890 + 0.2·(975 − 1024) = 880.2 MHz.
            Assert.Equal(935.2e6, ConvertChannelToFrequency.GetFrequency(GsmBand.GSM900, 1, Direction.Downlink), 0);
            Assert.Equal(880.2e6, ConvertChannelToFrequency.GetFrequency_Hz(GsmBand.GSM900, "975", Direction.Uplink), 0);
            // LTE band 1 uplink is 1920 + 0.1·(18300 − 18000) = 1950 MHz and downlink 2110 +
            // 0.1·300 = 2140 MHz; the WCDMA uplink is 9750 / 5 = 1950 MHz.
            Assert.Equal(1.95e9, ConvertChannelToFrequency.GetFrequency(LteBand.Band1, 18300, Direction.Uplink), 0);
            Assert.Equal(2.14e9, ConvertChannelToFrequency.GetFrequency(LteBand.Band1, 300, Direction.Downlink), 0);
            Assert.Equal(1.95e9, ConvertChannelToFrequency.GetFrequency(WcdmaBand.I, 9750, Direction.Uplink), 0);
            // CDMA band class 0 channel 1013 is 825 + 0.03·(1013 − 1023) = 824.7 MHz and class 1
            // channel 25 is 1850 + 0.05·25 = 1851.25 MHz. TD-SCDMA 10055 / 5 gives 2011 MHz, and
            // WLAN channel 6 is 2407 + 5·6 = 2437 MHz.
            Assert.Equal(824.7, Cdma2kChannelToFrequency.ChannelToMobileTxFrequency_MHz(Cdma2kBand.Cdma0, 1013), 6);
            Assert.Equal(1.85125e9, ConvertChannelToFrequency.GetFrequency_Hz(Cdma2kBand.Cdma1, "25", Direction.Uplink), 0);
            Assert.Equal(2011e6, ConvertChannelToFrequency.GetFrequency_Hz(TdScdmaBand.I, "10055"), 0);
            Assert.Equal(2437e6, ConvertChannelToFrequency.GetFrequency(WlanBand.Band2400MHz_11g, 6), 0);

            // Channel 200 lies outside GSM900. Text that is not a number throws
            // InvalidOperationException, channel 15 is refused for the 2.4 GHz CW band, and CDMA
            // band class 5 is not supported.
            Assert.Throws<ArgumentOutOfRangeException>(() => ConvertChannelToFrequency.GetFrequency(GsmBand.GSM900, 200, Direction.Downlink));
            Assert.Throws<InvalidOperationException>(() => ConvertChannelToFrequency.GetFrequency_Hz(LteBand.Band1, "low", Direction.Uplink));
            Assert.Throws<ArgumentException>(() => ConvertChannelToFrequency.GetFrequency(WlanBand.Band2400MHz_CW, 15));
            Assert.Throws<NotSupportedException>(() => Cdma2kChannelToFrequency.ChannelToMobileTxFrequency_MHz(Cdma2kBand.Cdma5, 100));
        }

        [Fact]
        public void Q8LevelsAndTimeUnitsConvert()
        {
            // Q8 stores a level times 256: -2560 is -10 and -10.5 becomes -2688. ConvertDoubleToQ8
            // returns the 16-bit two's-complement pattern, so -10.0 gives 0xF600.
            Assert.Equal(-10.0, NumberConversions.ConvertQ8ToDouble(-2560));
            Assert.Equal(-2688, (-10.5).ToQ8());
            Assert.Equal(0xF600, NumberConversions.ConvertDoubleToQ8(-10.0));
            Assert.Equal(2560, NumberConversions.ConvertDoubleToQ8(10.0));
            // A GSM frame lasts 60/13 ≈ 4.615 ms and a symbol 48/13 µs, so 100000 symbols take ≈
            // 369.23 ms. An LTE frame is 10 ms, 1280 TD-SCDMA chips take 1 ms, and a null count
            // gives NaN.
            Assert.Equal(4.615, ((ushort)1).ToGsmFrameTime_ms(), 3);
            Assert.Equal(369.23, ((uint?)100000).ToGsmSymbolTime_ms(), 2);
            Assert.Equal(30.0, ((uint?)3).ToLteFrameTime_ms());
            Assert.Equal(1.0, 1280u.ToTdScdmaChipTime_ms(), 9);
            Assert.True(double.IsNaN(((uint?)null).ToCdma2kFrameTime_ms()));

            var point = new GsmRXPoint(GsmBand.GSM900, "62", -2560, 1300, RFSignalPath.MainPath);
            Assert.Equal(-10.0, point.GetLevelInDbm());
            // 1300 symbols × 48/13 µs = 4800 µs = 4.8 ms. The GSM align request's Duration counts
            // frames, so 1 gives 4.615 ms.
            Assert.Equal(4.8, point.GetTimeInMilliseconds(), 9);
            Assert.Equal(-5.5, new GsmRXAlignRequest { ExpectedLevel = -1408 }.GetExpectedLevelInDbm());
            Assert.Equal(4.615, new GsmRXAlignRequest { Duration = 1 }.GetTimeInMilliseconds(), 3);
            Assert.Equal(10.0, new LteRXAlignRequest { Duration = 10 }.GetTimeInMilliseconds());
            // 3840 WCDMA chips at 3.84 Mcps take 0.001 s.
            Assert.Equal(0.001, ((ushort)3840).ToWcdmaChipTime_sec(), 9);
        }

        [Fact]
        public void TextBecomesBandsSlotsAndModulations()
        {
            // Band text is matched regardless of case, and an EDGE name gives the GSM band of the
            // same number.
            Assert.Equal(GsmBand.GSM1800, StringConversions.Convert("EDGE1800"));
            Assert.Equal(GsmBand.GSM850, StringConversions.Convert("gsm850"));
            Assert.Equal(GsmTimeSlots.TS0 | GsmTimeSlots.TS2, StringConversions.ConvertToGsmTimeSlots("0,2"));
            Assert.Equal(LteSubFrames.SF1 | LteSubFrames.SF9, StringConversions.ConvertToLteSubFrames("1,9"));
            Assert.Equal(TdScdmaTimeSlots.TS6, StringConversions.ConvertToTdScdmaTimeSlots("6"));
            Assert.Equal(LteModulation.Qam16, StringConversions.ConvertToLteModulation("qam16"));
            Assert.Equal(GsmModulation.PSK8, StringConversions.ConvertToGsmModulation("PSK8"));
            Assert.Equal(TdScdmaBand.II, StringConversions.ConvertToTdScdmaBand("TDSCDMA2"));
            Assert.Equal(GsmBand.GSM1900, new GsmRXPoint("EDGE1900", "600", 0, 0, RFSignalPath.MainPath).RFBand);

            Assert.Contains("GSM901", Assert.Throws<NtaBlockException>(() => StringConversions.Convert("GSM901")).Message);
            // Out-of-range numbers are rejected: GSM slot 8, LTE subframe 10 and TD-SCDMA slot 7.
            Assert.Throws<ArgumentException>(() => StringConversions.ConvertToGsmTimeSlots("0,8"));
            Assert.Throws<ArgumentException>(() => StringConversions.ConvertToLteSubFrames("10"));
            Assert.Throws<ArgumentException>(() => StringConversions.ConvertToTdScdmaTimeSlots("7"));
        }

        [Fact]
        public void GsmBandPairsFollowTheMarket()
        {
            // Each market maps to a low and high band pair: 850/1900 for US and 900/1800 for EU.
            var us = new GsmBandInfo(GsmBandCountry.US);
            var eu = new GsmBandInfo(GsmBandCountry.EU);

            Assert.Equal(new[] { GsmBand.GSM850, GsmBand.GSM1900 }, new[] { us.LowBand, us.HighBand });
            Assert.Equal(new[] { GsmBand.GSM900, GsmBand.GSM1800 }, new[] { eu.LowBand, eu.HighBand });
        }
    }
}
