namespace Nokia.NtaBlockLibrary
{
    using System;
    using Nokia.NtaBlockLibrary.Utility;

    /// <summary>
    /// The following class converts a channel of a given band to a uplink or downlink frequency in Hz.
    /// </summary>
    public static class ConvertChannelToFrequency
    {
        /// <summary>
        /// LTE Channel Spacing is 100KHz
        /// </summary>
        private const double lteChannelSpacingHertz = 100000;

        /// <summary>
        /// GSM Channel Spacing is 200KHz
        /// </summary>
        private const double gsmChannelSpacingHertz = 200000;

        /// <summary>
        /// Conversion Factor Channel to Wcdma Channel is 0.2 MHz per Wcdma Channel
        /// 1 MHz per 5 TdScdma Channels are for TD_SCDMA 
        /// </summary>
        private const double wcdmaChannelConvertionFactor = 200000;

        /// <summary>
        /// Converts an LTE Channel to a Uplink or Downlink frequency (in Hz)
        /// </summary>
        /// <param name="band">the LTE Band to search</param>
        /// <param name="channel">the Lte Absolute Channel</param>
        /// <param name="direction">the direction to convert towards</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency(LteBand band, uint channel, Direction direction)
        {
            double startingFrequency;
            double downLinkUpLinkOffset;
            // FDD downlink EARFCNs sit 18000 below their uplink pairs. LteConvert adds this offset
            // to downlink channels so one uplink range and formula serve both directions.
            const uint LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET = 18000;

            // Each FDD case gives the uplink start frequency, the downlink-minus-uplink spacing,
            // and the uplink EARFCN range. For example, Band 1 downlink channel 300 becomes 18300,
            // giving 1920 + 30 + 190 = 2140 MHz.
            switch (band)
            {
                case LteBand.Band1:
                    startingFrequency = 1920e6;
                    downLinkUpLinkOffset = 190e6;
                    return LteConvert("Lte Band 1", channel, direction, 18000, 18599, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band2:
                    startingFrequency = 1850e6;
                    downLinkUpLinkOffset = 80e6;
                    return LteConvert("Lte Band 2", channel, direction, 18600, 19199, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band3:
                    startingFrequency = 1710e6;
                    downLinkUpLinkOffset = 95e6;
                    return LteConvert("Lte Band 3", channel, direction, 19200, 19949, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band4:
                    startingFrequency = 1710e6;
                    downLinkUpLinkOffset = 400e6;
                    return LteConvert("Lte Band 4", channel, direction, 19950, 20399, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band5:
                    startingFrequency = 824e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 5", channel, direction, 20400, 20649, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band6:
                    startingFrequency = 830e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 6", channel, direction, 20650, 20749, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band7:
                    startingFrequency = 2500e6;
                    downLinkUpLinkOffset = 120e6;
                    return LteConvert("Lte Band 7", channel, direction, 20750, 21449, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band8:
                    startingFrequency = 880e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 8", channel, direction, 21450, 21799, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band9:
                    startingFrequency = 1749.9e6;
                    downLinkUpLinkOffset = 95e6;
                    return LteConvert("Lte Band 9", channel, direction, 21800, 22149, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band10:
                    startingFrequency = 1710e6;
                    downLinkUpLinkOffset = 400e6;
                    return LteConvert("Lte Band 10", channel, direction, 22150, 22749, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band11:
                    startingFrequency = 1427.9e6;
                    downLinkUpLinkOffset = 48e6;
                    return LteConvert("Lte Band 11", channel, direction, 22750, 22949, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band12:
                    startingFrequency = 698e6;
                    downLinkUpLinkOffset = 30e6;
                    return LteConvert("Lte Band 12", channel, direction, 23000, 23179, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band13:
                    startingFrequency = 777e6;
                    // A negative spacing means the downlink lies below the uplink. For Band 13,
                    // uplink 23180 gives 777 MHz, and downlink 5180 (23180 after the offset) gives
                    // 746 MHz.
                    downLinkUpLinkOffset = -31e6;
                    return LteConvert("Lte Band 13", channel, direction, 23180, 23279, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band14:
                    startingFrequency = 788e6;
                    downLinkUpLinkOffset = -30e6;
                    return LteConvert("Lte Band 14", channel, direction, 23280, 23379, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band17:
                    startingFrequency = 704e6;
                    downLinkUpLinkOffset = 30e6;
                    return LteConvert("Lte Band 17", channel, direction, 23730, 23849, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band18:
                    startingFrequency = 815e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 18", channel, direction, 23850, 23999, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band19:
                    startingFrequency = 830e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 19", channel, direction, 24000, 24149, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band20:
                    startingFrequency = 832e6;
                    downLinkUpLinkOffset = -41e6;
                    return LteConvert("Lte Band 20", channel, direction, 24150, 24449, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band21:
                    startingFrequency = 1447.9e6;
                    downLinkUpLinkOffset = 48e6;
                    return LteConvert("Lte Band 21", channel, direction, 24450, 24599, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band22:
                    startingFrequency = 3410e6;
                    downLinkUpLinkOffset = 100e6;
                    return LteConvert("Lte Band 22", channel, direction, 24600, 25399, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band23:
                    startingFrequency = 2000e6;
                    downLinkUpLinkOffset = 180e6;
                    return LteConvert("Lte Band 23", channel, direction, 25500, 25699, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band24:
                    startingFrequency = 1626.5e6;
                    downLinkUpLinkOffset = -101.5e6;
                    return LteConvert("Lte Band 24", channel, direction, 25700, 26039, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band25:
                    startingFrequency = 1850e6;
                    downLinkUpLinkOffset = 80e6;
                    return LteConvert("Lte Band 25", channel, direction, 26040, 26689, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band26:
                    startingFrequency = 814e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 26", channel, direction, 26690, 27039, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band27:
                    startingFrequency = 807e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 27", channel, direction, 27040, 27209, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band28:
                    startingFrequency = 703e6;
                    downLinkUpLinkOffset = 55e6;
                    return LteConvert("Lte Band 28", channel, direction, 27210, 27659, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band29:
                    startingFrequency = 717e6;
                    downLinkUpLinkOffset = 0;
                    // Band 29 has its own channel range and no uplink, so it uses a separate
                    // converter instead of the 18000 offset.
                    return LteConvertBand29("Lte Band 29", channel, direction, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band30:
                    startingFrequency = 2305e6;
                    downLinkUpLinkOffset = 45e6;
                    return LteConvert("Lte Band 30", channel, direction, 27660, 27759, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band31:
                    startingFrequency = 452.5e6;
                    downLinkUpLinkOffset = 10e6;
                    return LteConvert("Lte Band 31", channel, direction, 27760, 27809, LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band33:
                    startingFrequency = 1900e6;
                    downLinkUpLinkOffset = 0;
                    // From Band 33 on, channel offset and spacing are both 0, so uplink and
                    // downlink share one channel number and one frequency. For example, Band 38
                    // channel 37750 gives 2570 MHz either way.
                    return LteConvert("Lte Band 33", channel, direction, 36000, 36199, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band34:
                    startingFrequency = 2010e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 34", channel, direction, 36200, 36349, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band35:
                    startingFrequency = 1850e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 35", channel, direction, 36350, 36949, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band36:
                    startingFrequency = 1930e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 36", channel, direction, 36950, 37549, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band37:
                    startingFrequency = 1910e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 37", channel, direction, 37550, 37749, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band38:
                    startingFrequency = 2570e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 38", channel, direction, 37750, 38249, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band39:
                    startingFrequency = 1880e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 39", channel, direction, 38250, 38649, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band40:
                    startingFrequency = 2300e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 40", channel, direction, 38650, 39649, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band41:
                    startingFrequency = 2496e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 41", channel, direction, 39650, 41589, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band42:
                    startingFrequency = 3400e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 42", channel, direction, 41590, 43589, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band43:
                    startingFrequency = 3600e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 43", channel, direction, 43590, 45589, 0, startingFrequency, downLinkUpLinkOffset);
                case LteBand.Band44:
                    startingFrequency = 703e6;
                    downLinkUpLinkOffset = 0;
                    return LteConvert("Lte Band 44", channel, direction, 45590, 46589, 0, startingFrequency, downLinkUpLinkOffset);
                default:
                    throw new ArgumentOutOfRangeException("Argument 1 <" + band + "> must be a valid LteBand.");
            }
        }

        /// <summary>
        /// Get LTE Frequency as a char-string to accommodate Band29/EUTRA42 which allows channels with 'A'-suffix.
        /// </summary>
        /// <param name="band">LTE Band</param>
        /// <param name="channel">EARFCN</param>
        /// <param name="direction">Uplink or Downlink</param>
        /// <returns>Frequency in Hz</returns>
        public static double GetFrequency_Hz(LteBand band, string channel, Direction direction)
        {
            // if has already passed dm verification, this should not happen.
            int channelInt;
            // Text that is not a plain integer throws here. A negative number parses, and after
            // the uint cast it wraps in the default unchecked context. It then lands outside every
            // LTE range and is rejected, even after the downlink offset is added.
            if (!int.TryParse(channel, out channelInt))
            {
                throw new System.InvalidOperationException("Channel '" + channel + "' is not supported!");
            }

            return GetFrequency(band, (uint)channelInt, direction);
        }

        /// <summary>
        /// Converts an LTE Channel to a Uplink or Downlink frequency (in Hz)
        /// </summary>
        /// <param name="friendlyName">used for debugging messages</param>
        /// <param name="channel">the LTE Absolute Channel</param>
        /// <param name="upOrDownLink">the link to convert towards</param>
        /// <param name="mininumChannel">minimal channel</param>
        /// <param name="maximumChannel">maximum channel</param>
        /// <param name="channelOffset">channel offset</param>
        /// <param name="startingFrequency">starting freqency</param>
        /// <param name="downLinkUpLinkOffset">down link</param>
        /// <returns>the frequency in Hz</returns>
        private static double LteConvert(string friendlyName, uint channel, Direction upOrDownLink, uint mininumChannel, uint maximumChannel, uint channelOffset, double startingFrequency, double downLinkUpLinkOffset)
        {
            // The shift has to run before the range check, because the minimum and maximum are
            // given in uplink numbering.
            if (upOrDownLink == Direction.Downlink)
            {
                channel += channelOffset;
            }

            if (channel < mininumChannel || channel > maximumChannel)
            {
                throw ChannelNotFoundException(friendlyName, channel);
            }

            // The subtraction is uint, and it cannot go below zero because the range check ran
            // first. For example, Band 5 uplink 20525 gives 824 + 125 × 0.1 = 836.5 MHz, and
            // downlink adds 45 MHz for 881.5 MHz.
            double frequency = startingFrequency + (lteChannelSpacingHertz * (channel - mininumChannel));
            if (upOrDownLink == Direction.Uplink)
            {
                return frequency;
            }
            else
            {
                return frequency + downLinkUpLinkOffset;
            }
        }

        /// <summary>
        /// Converts an LTE Channel to a Uplink or Downlink frequency (in Hz)
        /// </summary>
        /// Special conversion function for EUTRA Band 29 uplink since it has only downlink.
        /// <param name="friendlyName">used for debugging messages</param>
        /// <param name="channel">the LTE Absolute Channel</param>
        /// <param name="upOrDownLink">the link to convert towards</param>
        /// <param name="startingFrequency">starting freqency</param>
        /// <param name="downLinkUpLinkOffset">down link</param>
        /// <returns>the frequency in Hz</returns>
        private static double LteConvertBand29(string friendlyName, uint channel, Direction upOrDownLink, double startingFrequency, double downLinkUpLinkOffset)
        {
            // An uplink request is rejected with NotSupportedException rather than the
            // channel-range exception.
            if (upOrDownLink == Direction.Uplink)
            {
                throw new System.NotSupportedException(friendlyName + " is not supporting MobileTx functions.");
            }

            // The offset equals the lowest channel, so 9660 maps to 717 MHz and 9769 to 727.9 MHz.
            // The caller passes a spacing of 0, so the downlink result is unchanged.
            const uint LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET = 9660;

            const uint mininumChannel = 9660;
            const uint maximumChannel = 9769;

            if (channel < mininumChannel || channel > maximumChannel)
            {
                throw ChannelNotFoundException(friendlyName, channel);
            }

            double frequency = startingFrequency + (lteChannelSpacingHertz * (channel - LTE_ABSOLUTE_RADIO_FREQUENCY_CHANNEL_NUMBER_OFFSET));
            if (upOrDownLink == Direction.Uplink)
            {
                return frequency;
            }
            else
            {
                return frequency + downLinkUpLinkOffset;
            }
        }

        /// <summary>
        /// Converts a GSM Channel to its Uplink or Downlink frequency in Hz.  Note for GSM and 
        /// GSM derived technologies the Uplink is always the lower frequency.
        /// </summary>
        /// <param name="band">the Gsm Band to search</param>
        /// <param name="channel">the Gsm Absolute Channel</param>
        /// <param name="direction">the link to convert towards</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency_Hz(GsmBand band, string channel, Direction direction)
        {
            // if has already passed dm verification, this line should not happen.
            int channelInt;
            // A negative number wraps to a very large uint in the default unchecked context and
            // then fails every GSM range check.
            if (!int.TryParse(channel, out channelInt))
            {
                throw new System.InvalidOperationException("Channel '" + channel + "' is not supported!");
            }

            return GetFrequency(band, (uint)channelInt, direction);
        }

        /// <summary>
        /// Converts a GSM Channel to its Uplink or Downlink frequency in Hz.  Note for GSM and 
        /// GSM derived technologies the Uplink is always the lower frequency.
        /// </summary>
        /// <param name="band">the Gsm Band to search</param>
        /// <param name="channel">the Gsm Absolute Radio Frequency Channel number</param>
        /// <param name="direction">the link to convert towards</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency(GsmBand band, uint channel, Direction direction)
        {
            double startingFrequency;
            double downLinkUpLinkOffset;
            uint channelOffset;

            // GSM uses the same ARFCN for both directions. Unlike LTE, no channel shift is
            // applied; only the duplex spacing is added for downlink.
            switch (band)
            {
                case GsmBand.GSM1800:
                    startingFrequency = 1710.2e6;
                    downLinkUpLinkOffset = 95e6;
                    channelOffset = 512;
                    return GsmConvert("GSM 1800", channel, direction, 512, 885, channelOffset, startingFrequency, downLinkUpLinkOffset);
                case GsmBand.GSM1900:
                    startingFrequency = 1850.2e6;
                    downLinkUpLinkOffset = 80e6;
                    channelOffset = 512;
                    return GsmConvert("GSM 1900", channel, direction, 512, 810, channelOffset, startingFrequency, downLinkUpLinkOffset);
                case GsmBand.GSM850:
                    startingFrequency = 824.2e6;
                    downLinkUpLinkOffset = 45e6;
                    channelOffset = 128;
                    return GsmConvert("GSM 850", channel, direction, 128, 251, channelOffset, startingFrequency, downLinkUpLinkOffset);
                case GsmBand.GSM900:
                    {
                        // GSM 900 is handled separately because its channel numbers wrap: 975 to
                        // 1023 lie below channel 0 in frequency.
                        return GsmConvert(channel, direction);
                    }
                default:
                    throw new ArgumentOutOfRangeException("Argument 1 <" + band + "> must be a valid GsmBand.");
            }
        }

        /// <summary>
        /// Gsm Converter
        /// </summary>
        /// <param name="friendlyName">used for debugging messages</param>
        /// <param name="channel">the GsmAbsoluteRadioNumberChannel</param>
        /// <param name="upOrDownLink">use via Direction Enum to convert towards this frequency</param>
        /// <param name="mininumChannel">minimal channel</param>
        /// <param name="maximumChannel">maximum channel</param>
        /// <param name="channelOffset">channel offset</param>
        /// <param name="startingFrequency">starting frequency</param>
        /// <param name="downLinkUpLinkOffset">down link</param>
        /// <returns>the frequency in hz</returns>
        private static double GsmConvert(string friendlyName, uint channel, Direction upOrDownLink, uint mininumChannel, uint maximumChannel, uint channelOffset, double startingFrequency, double downLinkUpLinkOffset)
        {
            if (channel < mininumChannel || channel > maximumChannel)
            {
                throw ChannelNotFoundException(friendlyName, channel);
            }

            // For example, GSM 1800 channel 512 gives 1710.2 MHz uplink and 1805.2 MHz downlink,
            // and channel 885 gives 1710.2 + 373 × 0.2 = 1784.8 MHz uplink.
            double frequency = startingFrequency + (gsmChannelSpacingHertz * (channel - mininumChannel));
            if (upOrDownLink == Direction.Uplink)
            {
                return frequency;
            }
            else
            {
                return frequency + downLinkUpLinkOffset;
            }
        }

        /// <summary>
        /// GSM 900 Convertor
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="direction">direction</param>
        /// <returns>double value</returns>
        private static double GsmConvert(uint channel, Direction direction)
        {
            double toReturn;
            // Channel 0 is 890 MHz, and each step adds 200 kHz, so channel 124 is 914.8 MHz.
            if ((channel >= 0) && (channel <= 124))
            {
                toReturn = 890e6 + (gsmChannelSpacingHertz * channel);
            }
            else if ((channel >= 975) && (channel <= 1023))
            {
                // The uint subtraction wraps, and the int cast turns it into a negative count. For
                // example, 975 gives -49, which is 880.2 MHz, and 1023 gives 889.8 MHz. Without
                // the cast the result would be a huge positive frequency.
                toReturn = 890e6 + (gsmChannelSpacingHertz * (int)(channel - 1024));
            }
            else
            {
                throw ChannelNotFoundException("GSM 900 Extended", channel);
            }

            if (direction == Direction.Uplink)
            {
                return toReturn;
            }
            else
            {
                // The GSM 900 downlink is always 45 MHz above the uplink, for both channel ranges.
                return toReturn + 45e6;
            }
        }

        /// <summary>
        /// The Wcdma conversion function
        /// </summary>
        /// <param name="wcdmaBand">the Wcdma band</param>
        /// <param name="channel">the Wcdma Absolute Radio Frequency Channel (note UpLink and DownLink lookups are on the same collection)</param>
        /// <param name="upLinkOrDownLink">indicates if this is checking the uplink or the downlink</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency(WcdmaBand wcdmaBand, uint channel, Direction upLinkOrDownLink)
        {
            double downLinkConvertOffset = 0.0;
            double upLinkConvertOffset = 0.0;

            switch (wcdmaBand)
            {
                case WcdmaBand.I:
                    {
                        downLinkConvertOffset = 0;
                        upLinkConvertOffset = 0;
                        return WcdmaConvert("WCDMA1", channel, upLinkOrDownLink, 10562, 10838, 9612, 9888, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.II:
                    {
                        // Band II also accepts single extra channels outside its main ranges, so
                        // it uses its own converter.
                        return WcdmaConvert(channel, upLinkOrDownLink);
                    }

                case WcdmaBand.III:
                    {
                        downLinkConvertOffset = 0;
                        upLinkConvertOffset = 0;
                        return WcdmaConvert("WCDMA3", channel, upLinkOrDownLink, 9037, 9388, 8562, 8913, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.IV:
                    {
                        downLinkConvertOffset = 1.805e9;
                        upLinkConvertOffset = 1.450e9;
                        return WcdmaConvert("WCDMA4", channel, upLinkOrDownLink, 1537, 1738, 1312, 1513, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.V:
                    {
                        downLinkConvertOffset = 0;
                        upLinkConvertOffset = 0;
                        return WcdmaConvert("WCDMA5", channel, upLinkOrDownLink, 4357, 4458, 4132, 4233, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.VI:
                    {
                        downLinkConvertOffset = 0;
                        upLinkConvertOffset = 0;
                        return WcdmaConvert("WCDMA6", channel, upLinkOrDownLink, 4387, 4413, 4162, 4188, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.VII:
                    {
                        downLinkConvertOffset = 2175e6;
                        upLinkConvertOffset = 2100e6;
                        return WcdmaConvert("WCDMA7", channel, upLinkOrDownLink, 2237, 2563, 2012, 2338, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.VIII:
                    {
                        downLinkConvertOffset = 0.340e9;
                        upLinkConvertOffset = 0.340e9;
                        return WcdmaConvert("WCDMA8", channel, upLinkOrDownLink, 2937, 3088, 2712, 2863, downLinkConvertOffset, upLinkConvertOffset);
                    }

                case WcdmaBand.IX:
                    {
                        downLinkConvertOffset = 0;
                        upLinkConvertOffset = 0;
                        return WcdmaConvert("WCDMA9", channel, upLinkOrDownLink, 9237, 9387, 8762, 8912, downLinkConvertOffset, upLinkConvertOffset);
                    }

                default:
                    throw new ArgumentOutOfRangeException("Wcdma Band <" + wcdmaBand + "> is unknown or not currently supported.  Only (ignore case) Wcdma1 to Wcdma9 are supported");
            }
        }

        /// <summary>
        /// Converts a Wcdma Channel given as text to its Uplink or Downlink frequency in Hz.
        /// </summary>
        /// <param name="wcdmaBand">the Wcdma band</param>
        /// <param name="channel">the Wcdma Absolute Radio Frequency Channel</param>
        /// <param name="upLinkOrDownLink">indicates if this is checking the uplink or the downlink</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency_Hz(WcdmaBand wcdmaBand, string channel, Direction upLinkOrDownLink)
        {
            uint channelUInt;
            // uint.TryParse rejects negative text here, so it never wraps as it can in the
            // int-based overloads.
            if (!uint.TryParse(channel, out channelUInt))
            {
                throw new System.InvalidOperationException("Channel '" + channel + "' is not supported!");
            }

            return GetFrequency(wcdmaBand, channelUInt, upLinkOrDownLink);
        }

        /// <summary>
        /// Converts a Wcdma Channel to a Uplink or Downlink frequency
        /// </summary>
        /// <param name="friendlyName">used for debugging messages</param>
        /// <param name="channel">the Wcdma Absolute Channel</param>
        /// <param name="upLinkOrDownLink">the Uplink or Downlink indicatior</param>
        /// <param name="downLinkMinimumChannel">minimum downlink channel</param>
        /// <param name="downLinkMaximumChannel">maxiumum downlink channel</param>
        /// <param name="upLinkMinimumChannel">upChannel min</param>
        /// <param name="upLinkMaximumChannel">upChannel max</param>
        /// <param name="downLinkConvertOffset">downconvert offset</param>
        /// <param name="upLinkConvertOffset">up Convert Offset</param>
        /// <returns>the frequency (in Hz)</returns>
        private static double WcdmaConvert(string friendlyName, uint channel, Direction upLinkOrDownLink, uint downLinkMinimumChannel, uint downLinkMaximumChannel, uint upLinkMinimumChannel, uint upLinkMaximumChannel, double downLinkConvertOffset, double upLinkConvertOffset)
        {
            // Any direction other than uplink or downlink throws ArgumentOutOfRangeException.
            switch (upLinkOrDownLink)
            {
                case Direction.Downlink:
                    {
                        if (channel < downLinkMinimumChannel || channel > downLinkMaximumChannel)
                        {
                            throw ChannelNotFoundException(friendlyName + " DownLink", channel);
                        }

                        // For example, Band V downlink 4400 gives 880 MHz with no offset, and Band
                        // VIII downlink 2937 gives 587.4 + 340 = 927.4 MHz.
                        return (channel * wcdmaChannelConvertionFactor) + downLinkConvertOffset;
                    }

                case Direction.Uplink:
                    {
                        if (channel < upLinkMinimumChannel || channel > upLinkMaximumChannel)
                        {
                            throw ChannelNotFoundException(friendlyName + " UpLink", channel);
                        }

                        return (channel * wcdmaChannelConvertionFactor) + upLinkConvertOffset;
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException("Invalid Direction");
                    }
            }
        }

        /// <summary>
        /// Wcdma Conversion Function
        /// </summary>
        /// <param name="channel">channel</param>
        /// <param name="upLinkOrDownLink">direction</param>
        /// <returns>the frequency in Hz</returns>
        private static double WcdmaConvert(uint channel, Direction upLinkOrDownLink)
        {
            switch (upLinkOrDownLink)
            {
                case Direction.Downlink:
                    {
                        // The main range has no offset, so 9662 gives 1932.4 MHz. The extra
                        // channels, named in WcdmaChannels.Wcdma2, add 1850.1 MHz on top of
                        // channel × 200 kHz.
                        if ((channel >= 9662) && (channel <= 9938))
                        {
                            return (channel * wcdmaChannelConvertionFactor);
                        }
                        else if ((channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink1) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink2) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink3) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink4) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink5) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink6) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink7) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink8) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink9) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink10) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink11) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalDownLink12))
                        {
                            return (channel * wcdmaChannelConvertionFactor) + 1.8501e9;
                        }

                        throw ChannelNotFoundException("WCDMA2 DownLink", channel);
                    }

                case Direction.Uplink:
                    {
                        // The main uplink range also has no offset, so 9262 gives 1852.4 MHz. The
                        // extra uplink channels use the same 1850.1 MHz offset as the downlink
                        // ones.
                        if ((channel >= 9262) && (channel <= 9538))
                        {
                            return (channel * wcdmaChannelConvertionFactor);
                        }
                        else if ((channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink1) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink2) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink3) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink4) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink5) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink6) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink7) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink8) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink9) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink10) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink11) ||
                                 (channel == (uint)WcdmaChannels.Wcdma2.AdditionalUpLink12))
                        {
                            return (channel * wcdmaChannelConvertionFactor) + 1.8501e9;
                        }

                        throw ChannelNotFoundException("WCDMA2 UpLink", channel);
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException("Invalid Direction");
                    }
            }
        }

        /// <summary>
        /// Returns a good message for channel not found exceptions
        /// </summary>
        /// <param name="friendlyName">the freindly name</param>
        /// <param name="channel">the channel</param>
        /// <returns>the exception (be sure to throw it)</returns>
        public static ArgumentOutOfRangeException ChannelNotFoundException(string friendlyName, uint channel)
        {
            // This builds the exception but does not throw it; every caller here writes "throw" in
            // front.
            return new ArgumentOutOfRangeException(channel.ToString() + " is not a valid " + friendlyName + " channel.");
        }

        /// <summary>
        /// Converts a Cdma2k Channel to its Uplink or Downlink frequency in Hz. Spacing is 
        /// 30 KHz, and channel number actually refers to center frequency. 
        /// Need not express concern for the direction of Mobile Tx/Rx because this 
        /// information is intrinsic in the table (looked up as such) and the direction is hardcoded in this function call
        /// </summary>
        /// <param name="band">the Cdma2k Band to search</param>
        /// <param name="channel">the Cdma2k Absolute Channel Number EX: Cdma2kBand.Class0 (Cellular) channel# 99 Centered on 869.91MHz</param>
        /// <param name="direction">the link to convert towards</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency_Hz(Cdma2kBand band, string channel, Direction direction)
        {
            // if has already passed dm verification, this line should not happen.
            int channelInt;
            // A negative number survives the round trip. It is cast to uint here and back to int
            // in the overload below, so -1 arrives at the lookup as -1.
            if (!int.TryParse(channel, out channelInt))
            {
                throw new System.InvalidOperationException("Channel '" + channel + "' is not supported!");
            }

            return GetFrequency_Hz(band, (uint)channelInt, direction);
        }

        /// <summary>
        /// Converts a Cdma2k Channel to its Uplink or Downlink frequency in Hz. Spacing is 
        /// 30 KHz, and channel number actually refers to center frequency. 
        /// Need not express concern for the direction of Mobile Tx/Rx because this 
        /// information is intrinsic in the table (looked up as such) and the direction is hardcoded in this function call
        /// </summary>
        /// <param name="band">the Cdma2k Band to search</param>
        /// <param name="channel">the Cdma2k Absolute Channel Number EX: Cdma2kBand.Class0 (Cellular) channel# 99 Centered on 869.91MHz</param>
        /// <param name="direction">the link to convert towards</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency_Hz(Cdma2kBand band, uint channel, Direction direction)
        {
            // Downlink maps to mobile Rx. Uplink, and any other direction value, maps to mobile
            // Tx. The lookup returns MHz, so the result is multiplied by 1e6.
            if (direction == Direction.Downlink)
            {
                // Since we are trying to get back the Hz... do it on the extension unit of MHz
                return Cdma2kChannelToFrequency.ChannelToMobileRxFrequency_MHz(band, (int)channel) * 1e6;
            }
            else
            {
                // Since we are trying to get back the Hz... do it on the extension unit of MHz
                return Cdma2kChannelToFrequency.ChannelToMobileTxFrequency_MHz(band, (int)channel) * 1e6;
            }
        }

        /// <summary>
        /// Converts a TD-SCDMA Channel to its Uplink or Downlink frequency in Hz. Spacing is 
        /// 200 KHz, and channel number actually refers to center frequency.
        /// Need not express concern for the direction of Mobile Tx/Rx because this 
        /// information is intrinsic in the table (looked up as such) and the direction is hardcoded in this function call
        /// </summary>
        /// <param name="band">the TD-SCDMA Band to search</param>
        /// <param name="channel">the TD-SCDMA Absolute Channel Number EX: Endpoint only Supports Band 2 and Band 3</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency_Hz(TdScdmaBand band, string channel)
        {
            // if has already passed dm verification, this line should not happen.
            int channelInt;
            // There is no direction parameter; one channel number gives one frequency for both
            // links.
            if (!int.TryParse(channel, out channelInt))
            {
                throw new System.InvalidOperationException("Channel '" + channel + "' is not supported!");
            }

            return GetFrequency_Hz(band, (uint)channelInt);
        }

        /// <summary>
        /// Converts a TD-SCDMA Channel to its Uplink or Downlink frequency in Hz. Spacing is 
        /// 200 KHz, and channel number actually refers to center frequency.
        /// Need not express concern for the direction of Mobile Tx/Rx because this 
        /// information is intrinsic in the table (looked up as such) and the direction is hardcoded in this function call
        /// </summary>
        /// <param name="band">the TD-SCDMA Band to search</param>
        /// <param name="channel">the TD-SCDMA Absolute Channel Number EX: Endpoint only Supports Band 2 and Band 3</param>
        /// <returns>the frequency in Hz</returns>
        public static double GetFrequency_Hz(TdScdmaBand band, uint channel)
        {
            switch (band)
            {
                case TdScdmaBand.I:
                    return TdScdmaConvert("TDSCDMA1", channel, 9504, 9596, 10054, 10121);
                case TdScdmaBand.II:
                    return TdScdmaConvert("TDSCDMA2", channel, 9254, 9546, 9654, 9946);
                case TdScdmaBand.III:
                    return TdScdmaConvert("TDSCDMA3", channel, 9554, 9646);
                case TdScdmaBand.IV:
                    return TdScdmaConvert("TDSCDMA4", channel, 12854, 13096);
                case TdScdmaBand.V:
                    return TdScdmaConvert("TDSCDMA5", channel, 11504, 11996);
                case TdScdmaBand.VI:
                    return TdScdmaConvert("TDSCDMA6", channel, 9404, 9596);
                default:
                    throw new ArgumentOutOfRangeException("band <" + band + "> must be a valid TdscdmaBand.");
            }
        }

        /// <summary>
        /// The TdSCDMA conversion function
        /// </summary>
        /// <param name="friendlyName">used for debugging messages</param>
        /// <param name="channel">another SetBand Channel pair to check</param>
        /// <param name="mininumChannel1">minimum channel 1</param>
        /// <param name="maximumChannel1">maximum channel 1</param>
        /// <param name="mininumChannel2">minimum channel 2</param>
        /// <param name="maximumChannel2">maximum channel 2</param>
        /// <returns>the frequency (in Hz)</returns>
        private static double TdScdmaConvert(string friendlyName, uint channel, uint mininumChannel1, uint maximumChannel1, uint mininumChannel2, uint maximumChannel2)
        {
            double toReturn = double.NaN;

            if ((channel >= mininumChannel1 && channel <= maximumChannel1)
                || (channel >= mininumChannel2 && channel <= maximumChannel2))
            {
                // The frequency is channel / 5 MHz. Dividing by 5.0 keeps the fraction: 9504 gives
                // 1900.8 MHz, where integer division would give 1900.
                toReturn = (channel / 5.0) * 1e6;
            }
            else
            {
                throw ChannelNotFoundException(friendlyName, channel);
            }

            return toReturn;
        }

        /// <summary>
        /// The TdSCDMA conversion function
        /// </summary>
        /// <param name="friendlyName">used for debugging messages</param>
        /// <param name="channel">the TdSCDMA Absolute Channel</param>
        /// <param name="mininumChannel">minimum channel</param>
        /// <param name="maximumChannel">maximum channel</param>
        /// <returns>the frequency (in Hz)</returns>
        private static double TdScdmaConvert(string friendlyName, uint channel, uint mininumChannel, uint maximumChannel)
        {
            if (channel < mininumChannel || channel > maximumChannel)
            {
                throw ChannelNotFoundException(friendlyName, channel);
            }

            // For example, Band V channel 11504 gives 2300.8 MHz.
            double frequency = (channel / 5.0) * 1e6;
            return frequency;
        }

        /// <summary>
        /// WLAN has no direction; the channel maps to a single centre frequency.
        /// </summary>
        public static double GetFrequency(WlanBand band, uint channel)
        {
            return WlanConvert(band, channel);
        }

        /// <summary>
        /// Converts a Wlan Channel to its Uplink or Downlink frequency in Hz.
        /// </summary>
        /// <param name="band">the Wlan Band to search</param>
        /// <param name="channel">the Wlan channel number</param>
        /// <param name="baseFreq">band lower-bound in base unit, in MHz</param>
        /// <param name="stepFreq">channel frequency step size, in MHz</param>
        /// <returns>the frequency in Hz</returns>
        private static double WlanConvert(WlanBand band, uint channel, int baseFreq, int stepFreq)
        {
            // The int × uint product is computed as long, so it does not overflow. For example,
            // base 2407 with step 5 and channel 6 gives 2437 MHz.
            return 1e6 * (baseFreq + (stepFreq * channel));
        }

        /// <summary>
        /// Converts a Wlan Channel to its Uplink or Downlink frequency in Hz.
        /// </summary>
        /// <param name="band">the Wlan Band to search</param>
        /// <param name="channel">the Wlan channel number</param>
        /// <param name="baseFreq">band lower-bound in base unit, in MHz</param>
        /// <param name="stepFreq">channel frequency step size, in MHz</param>
        /// <param name="minChannel">lowest valid channel</param>
        /// <param name="maxChannel">highest valid channel</param>
        /// <returns>the frequency in Hz</returns>
        private static double WlanConvert(WlanBand band, uint channel, int baseFreq, int stepFreq, ushort minChannel, ushort maxChannel)
        {
            if ((channel < minChannel) || (channel > maxChannel))
            {
                throw new ArgumentException(String.Format("WLAN band={0}, channel={1} out of valid range [{2},{3}]", band.ToString(), channel, minChannel, maxChannel));
            }

            return WlanConvert(band, channel, baseFreq, stepFreq);
        }

        /// <summary>
        /// Converts a Wlan Channel to its Uplink or Downlink frequency in Hz.
        /// </summary>
        /// <param name="band">the Wlan Band to search</param>
        /// <param name="channel">the Wlan channel number</param>
        /// <returns>the frequency in Hz</returns>
        private static double WlanConvert(WlanBand band, uint channel)
        {
            int baseFreq;
            int stepFreq;

            switch (band)
            {
                case WlanBand.Band2400MHz_CW:
                case WlanBand.Band2400MHz_11b:
                case WlanBand.Band2400MHz_11g:
                case WlanBand.Band2400MHz_11n:
                    {
                        baseFreq = 2407;
                        stepFreq = 5;
                        // Channel 14 is checked before the generic formula because it sits at 2484
                        // MHz, not 2407 + 70 = 2477 MHz. The range 1 to 14 below therefore only
                        // ever formats channels 1 to 13.
                        if (channel == 14)
                        {
                            return 2484e6;
                        }

                        return WlanConvert(band, channel, baseFreq, stepFreq, 1, 14);
                    }

                case WlanBand.Band4900MHz_CW:
                case WlanBand.Band4900MHz_11y:
                    {
                        // Channels 183 to 196 map to 4915 to 4980 MHz.
                        baseFreq = 4000;
                        stepFreq = 5;
                        return WlanConvert(band, channel, baseFreq, stepFreq, 183, 196);
                    }

                case WlanBand.Band5000MHz_CW:
                case WlanBand.Band5000MHz_11a:
                    {
                        baseFreq = 5000;
                        stepFreq = 5;
                        // For example, channel 7 gives 5035 MHz, channel 36 gives 5180 MHz and
                        // channel 165 gives 5825 MHz.
                        return WlanConvert(band, channel, baseFreq, stepFreq, 7, 165);
                    }

                default:
                    {
                        // This is a plain Exception, unlike the ArgumentOutOfRangeException thrown
                        // elsewhere in this class, so handlers for that type will not catch it.
                        throw new Exception("invalid WLAN band in switch/case");
                    }
            }
        }
    }
}
