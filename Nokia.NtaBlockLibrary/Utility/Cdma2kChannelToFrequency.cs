/*
 * Converts a CDMA2k band and channel number into the mobile transmit or receive frequency in MHz.
 * Each public method switches on the band and hands the channel to a per-band helper that tests
 * inclusive channel ranges in order and applies a linear formula; a band other than Cdma0, Cdma1,
 * Cdma2 or Cdma10 throws NotSupportedException, and a channel in no range throws
 * ArgumentOutOfRangeException naming "channel".
 */
using System;

namespace Nokia.NtaBlockLibrary.Utility
{
    public static class Cdma2kChannelToFrequency
    {
        /// <summary>
        /// Inclusive at both ends: 5.IsInRange(1, 5) is true.
        /// </summary>
        private static bool IsInRange(this int value, int min, int max)
        {
            if (value >= min && value <= max) return true;
            return false;
        }

        public static double ChannelToMobileTxFrequency_MHz(Cdma2kBand band, int channel)
        {
            switch (band)
            {
                case Cdma2kBand.Cdma0:
                    return Cdma0ChannelToMobileTxFrequency_MHz(channel);

                case Cdma2kBand.Cdma1:
                    return Cdma1ChannelToMobileTxFrequency_MHz(channel);

                case Cdma2kBand.Cdma2:
                    return Cdma2ChannelToMobileTxFrequency_MHz(channel);

                case Cdma2kBand.Cdma10:
                    return Cdma10ChannelToMobileTxFrequency_MHz(channel);

                default:
                    throw new NotSupportedException("Channel to Frequency Conversion for band " + band +" is not implemented.");
                    
            }

            
        }

        private static double Cdma1ChannelToMobileTxFrequency_MHz(int channel)
        {
            // Spacing of 0.05 MHz from 1850 MHz: channel 600 gives 600 * 0.05 + 1850 = 1880 MHz.
            if (channel.IsInRange(0, 1199)) return channel * 0.05 + 1850.0;
           
            throw new ArgumentOutOfRangeException("channel", 
                    "The channel " + channel + " is not supported in CDMA2k Band 1");
        }

        private static double Cdma0ChannelToMobileTxFrequency_MHz(int channel)
        {
            // Channels 0 and 800–990 fall through and throw. Channel 1 gives 825.03 MHz, 991 gives
            // (991 - 1023) * 0.03 + 825 = 824.04, and 1024 gives 815.04.
            if (channel.IsInRange(1, 799)) return channel * 0.03 + 825;
            if (channel.IsInRange(991, 1023)) return (channel - 1023) * 0.03 + 825;
            if (channel.IsInRange(1024, 1323)) return (channel - 1024) * 0.03 + 815.04;

            throw new ArgumentOutOfRangeException("channel",
                    "The channel " + channel + " is not supported in CDMA2k Band 0");
        }

        private static double Cdma2ChannelToMobileTxFrequency_MHz(int channel)
        {
            // Channels 1001–1328 match no range and throw. Channel 1000 gives 914.9875 MHz, 1329
            // gives (1329 - 1328) * 0.025 + 871.9875 = 872.0125, and 2108 gives 895.5.
            if (channel.IsInRange(0, 1000)) return channel * 0.025 + 889.9875;
            if (channel.IsInRange(1329, 2047)) return (channel - 1328) * 0.025 + 871.9875;
            if (channel.IsInRange(2048, 2108)) return (channel- 2048) * 0.025 + 894.0;

            throw new ArgumentOutOfRangeException("channel",
                    "The channel " + channel + " is not supported in CDMA2k Band 2");
        }

        private static double Cdma10ChannelToMobileTxFrequency_MHz(int channel)
        {
            // Channel 719 gives 823.975 MHz; channel 720 restarts the count at 896.0 MHz.
            if (channel.IsInRange(0, 719)) return channel * 0.025 + 806.0;
            if (channel.IsInRange(720, 919)) return (channel - 720) * 0.025 + 896.0;

            throw new ArgumentOutOfRangeException("channel",
                    "The channel " + channel + " is not supported in CDMA2k Band BC10");
        }

        /// <summary>
        /// Cdma0 and Cdma1 reuse the transmit helpers and add 45 and 80 MHz, so channel 600 in
        /// Cdma1 receives at 1960 MHz; Cdma2 and Cdma10 have their own receive helpers. Results are
        /// doubles, so compare them with a tolerance.
        /// </summary>
        public static double ChannelToMobileRxFrequency_MHz(Cdma2kBand band, int channel)
        {
            switch (band)
            {
                case Cdma2kBand.Cdma0:
                    return Cdma0ChannelToMobileTxFrequency_MHz(channel) + 45.0;

                case Cdma2kBand.Cdma1:
                    return Cdma1ChannelToMobileTxFrequency_MHz(channel) + 80.0;

                case Cdma2kBand.Cdma2:
                    return Cdma2ChannelToMobileRxFrequency_MHz(channel);

                case Cdma2kBand.Cdma10:
                    return Cdma10ChannelToMobileRxFrequency_MHz(channel);                    

                default:
                    throw new NotSupportedException("Channel to Frequency Conversion for band " + band + " is not implemented.");

            }
        }

        private static double Cdma2ChannelToMobileRxFrequency_MHz(int channel)
        {
            // Each range is the matching transmit formula shifted up by 45 MHz: channel 1000 gives
            // 959.9875 MHz.
            if (channel.IsInRange(0, 1000)) return channel * 0.025 + 934.9875;
            if (channel.IsInRange(1329, 2047)) return (channel - 1328) * 0.025 + 916.9875;
            if (channel.IsInRange(2048, 2108)) return (channel - 2048) * 0.025 + 939.0;

            throw new ArgumentOutOfRangeException("channel",
                    "The channel " + channel + " is not supported in CDMA2k Band 2");
        }

        private static double Cdma10ChannelToMobileRxFrequency_MHz(int channel)
        {
            // The lower range sits 45 MHz above transmit and the upper range 39 MHz above it:
            // channel 720 receives at 935.0 MHz against 896.0 MHz transmit.
            if (channel.IsInRange(0, 719)) return channel * 0.025 + 851.0;
            if (channel.IsInRange(720, 919)) return (channel - 720) * 0.025 + 935;

            throw new ArgumentOutOfRangeException("channel",
                    "The channel " + channel + " is not supported in CDMA2k Band BC10");
        }
    }
}
