/*
 * Declares an interface for driving radio test modes (GPS, FM, Bluetooth transmit, TV and WLAN)
 * and reading signal measurements, along with the result structs those reads return. Most modes
 * have a matching start or on call and stop or off call. Those calls return plain ints, while
 * measurement calls return a struct that pairs a test-server status field with the measured
 * values.
 */
using System;

namespace Nokia.Chi.Product.Cws
{
    public struct FmRssiResult
    {
        public int TestServerStatus;
        public int MeasuredSignalLevel;
    }

    public struct GpsCnoResult
    {
        public int TestServerStatus;
        public uint MeasuredFrequency;
        public int MeasuredSignalLevel;
    }

    public interface IChiCws : IInitializable, IReleasable
    {
        long ConfigureTimeout { get; set; }
        TimeSpan ResponseTimeout { get; set; }

        /// <summary>
        /// Each timeout parameter defaults to default(TimeSpan), which is TimeSpan.Zero, so callers
        /// may leave it out.
        /// </summary>
        int GpsOn(TimeSpan timeout = default(TimeSpan));
        GpsCnoResult GpsMeasureCno(uint frequency, uint sampleCount, uint integrationCount, TimeSpan timeout = default(TimeSpan));
        int GpsOff(TimeSpan timeout = default(TimeSpan));
        FmRssiResult FmReadRssi(uint frequency, uint rfSource, TimeSpan timeout = default(TimeSpan));
        int StartBtTx(uint channel, uint power, TimeSpan timeout = default(TimeSpan));
        int StopBtTx(TimeSpan timeout = default(TimeSpan));
        int StartTv(uint freq, TimeSpan timeout = default(TimeSpan));
        int StopTv(TimeSpan timeout = default(TimeSpan));
        /// <summary>
        /// maxWait is a plain int, unlike the TimeSpan timeout beside it.
        /// </summary>
        TvSignalResult TvMeasureSignal(int maxWait, TimeSpan timeout = default(TimeSpan));
        int StartWlanRx(uint band, uint channel, TimeSpan timeout = default(TimeSpan));
        WlanResult WlanReadRssi(TimeSpan timeout = default(TimeSpan));
        int StopWlanRx(TimeSpan timeout = default(TimeSpan));
        int StartWlanTx(uint band, uint channel, uint power, TimeSpan timeout = default(TimeSpan));
        int StopWlanTx(TimeSpan timeout = default(TimeSpan));
        /// <summary>
        /// Unlike StartWlanTx, this start call returns a WlanResult rather than an int.
        /// </summary>
        WlanResult StartWlanTxLoop(uint band, uint channel, uint power, TimeSpan timeout = default(TimeSpan));
    }

    public struct TvSignalResult
    {
        public int TestServerStatus;
        public int Snr;
        public int Rssi;
        public int Power;
        public int Offset;
        public int Ber;
    }

    public struct WlanResult
    {
        public int ServerStatus;
        public int SignalLevel;
    }
}
