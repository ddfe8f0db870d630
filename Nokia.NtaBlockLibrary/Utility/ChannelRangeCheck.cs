//ChannelRangeCheck.cs

using System;

namespace Nokia.NtaBlockLibrary.Utility
{
    /// <summary>
    /// This class check the operating band and corresponding channels
    /// </summary>
    static class ChannelRangeCheck
    {
        /// <summary>
        /// Uses ConvertChannelToFrequency.GetFrequency only as a validator: the frequency is
        /// discarded, and any exception it throws is rewrapped with band and channel in the
        /// message, such as "Band=..., Channel=9999 not valid combination, out of range.", keeping
        /// the original as InnerException.
        /// </summary>
        public static void ChannelCheck(WlanBand band, ushort channel)
        {
            try
            {
                ConvertChannelToFrequency.GetFrequency(band, channel);
            }
            catch (Exception ex)
            {
                // The wrapper is a plain Exception, so callers cannot catch a narrower type; the
                // inner exception keeps the original cause.
                throw new Exception(string.Format("Band={0}, Channel={1} not valid combination, out of range.", band.ToString(), channel),ex);
            }
        }

        public static void ChannelCheck(GsmBand band, ushort channel)
        {
            try
            {
                // The GSM and WCDMA checks ask for the Downlink frequency, so a channel is judged
                // only by the downlink mapping.
                ConvertChannelToFrequency.GetFrequency(band, channel, Nokia.NtaBlockLibrary.Direction.Downlink);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Band={0}, Channel={1} not valid combination, out of range.", band.ToString(), channel),ex);
            }
        }

        public static void ChannelCheck(TdScdmaBand band, ushort channel)
        {
        }

        public static void ChannelCheck(WcdmaBand band, ushort channel)
        {
            try
            {
                ConvertChannelToFrequency.GetFrequency(band, channel, Nokia.NtaBlockLibrary.Direction.Downlink);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Band={0}, Channel={1} not valid combination, out of range.", band.ToString(), channel),ex);
            }
        }
    }
}
