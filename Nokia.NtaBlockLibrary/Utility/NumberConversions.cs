/*
 * Converts between Q8 fixed-point dBm levels (the value times 256) and doubles, and turns counts
 * of frames, subframes, symbols, chips or slots for GSM, CDMA 2000, LTE, WCDMA and TD-SCDMA into
 * times. Most are extension methods. The nullable overloads return NaN for null, so a missing
 * value flows through arithmetic instead of throwing, and several of them hand off to their
 * non-nullable twin. Per-unit durations come either from literals or from the Constant class.
 */
using System;

using Nokia.NtaBlockLibrary.SignalAdaption;

namespace Nokia.NtaBlockLibrary.Utility
{
    public static class NumberConversions
    {
        public static double ConvertQ8ToDouble(short levelInQ8)
        {
            int temp = levelInQ8;
            if (temp > Math.Pow(2, 15))
            {
                temp -= (int)Math.Pow(2, 16);
            }
            // Dividing by 256 undoes the Q8 scaling, and the short carries the sign: 384 gives 1.5
            // dBm and -256 gives -1.0 dBm.
            double finalData = temp / (Math.Pow(2, 8));
            return finalData;
        }
        public static ushort ConvertDoubleToQ8(double dataInDouble)
        {        
            // Negative inputs come out as the ushort two's-complement pattern: -1.0 rounds to
            // -256, which becomes 65280.
            ushort data = (ushort)(int)Math.Round(dataInDouble * 256);
            
            return data;
        }
        public static short ToQ8(this double dataInDouble)
        {

            // Signed counterpart of ConvertDoubleToQ8, so -1.5 becomes -384; Math.Round rounds
            // midpoints to even by default.
            return (short)Math.Round(dataInDouble * 256);
        }
        /// <summary>
        /// returns dBm values
        /// </summary>
        public static double ToDouble_dBm(this short levelInQ8)
        {
            return ConvertQ8ToDouble(levelInQ8);
        }
        public static double ToDouble_dBm(this short? levelInQ8)
        {
            if (levelInQ8 == null) return Double.NaN;
            return ConvertQ8ToDouble(levelInQ8.Value);
        }

        #region GSM
        public static double ToGsmFrameTime_ms(this ushort duration)
        {
            // A frame is taken as 1250 symbol times, so one frame gives about 0.0036923 ms × 1250
            // ≈ 4.615 ms.
            return duration.ToGsmSymbolTime_ms() * 1250;
        }
        public static double ToGsmFrameTime_ms(this ushort? duration)
        {
            if (duration == null)
                return Double.NaN;
            return duration.ToGsmSymbolTime_ms() * 1250;
        }
        public static double ToGsmFrameTime_ms(this uint? duration)
        {
            if (duration == null )
                return Double.NaN;

            // Calls the uint? symbol overload, which uses Constant.gsmSymbolTimeSec rather than
            // the literal in the ushort path.
            return duration.ToGsmSymbolTime_ms() * 1250;
        }
        public static double ToGsmSymbolTime_ms(this ushort duration)
        {
            // Multiplies by the per-symbol period in seconds, then by 1000 for milliseconds, so
            // 1000 symbols give about 3.69 ms.
            double time_ms = duration * 3.6923076923076925e-06 * 1000.0;
            
            return  time_ms;
        }
        public static double ToGsmSymbolTime_ms(this ushort? duration)
        {
            if (duration == null) return Double.NaN;
            
            return duration.Value.ToGsmSymbolTime_ms();
        }
        public static double ToGsmSymbolTime_ms(this uint? duration)
        {
            if (duration == null) return Double.NaN;

            return duration.Value * Constant.gsmSymbolTimeSec * 1000.0;
        }
        #endregion
        #region CDMA 2000
        public static double ToCdma2kFrameTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;

            // Each CDMA 2000 frame counts as 20 ms, so 5 frames give 100 ms.
            return duration.Value * 20.0d;
        }

        public static double ToCdma2kChipTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;
            return duration.Value * Constant.cdmaChipTimeSec*1000.0;
        }
        #endregion
        #region LTE
        public static double ToLteFrameTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;

            // Each LTE frame counts as 10 ms, so 3 frames give 30 ms.
            return duration.Value * 10.0d;

        }
        public static double ToLteSubFrameTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;
            // Each subframe counts as 1 ms, so the count itself is the time in ms.
            return (double)duration;
        }
        #endregion
        #region Wcdma
        public static double ToWcdmaChipTime_sec (this ushort duration)
        {
            // The result is in seconds, unlike the millisecond methods around it.
            double timeInSeconds = duration * Constant.wcdmaChipTimeSec;
            return timeInSeconds;
        }
        public static ushort ToSec_WcdmaChipTime(this double chips)
        {
            // The cast to ushort drops the fractional part of the product, so any result below one
            // second becomes 0.
            ushort sec = (ushort)(chips * Constant.wcdmaChipTimeSec);
            return sec;
        }
        #endregion
        #region TD-SCDMA
        public static double ToTdScdmaFrameTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;
            return duration.Value * Constant.tdscdmaFrameTimeSec*1000.0;
        }

        public static double ToTdScdmaChipTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;
            return duration.Value.ToTdScdmaChipTime_ms();
        }
        public static double ToTdScdmaChipTime_ms( this uint duration)
        {
            return duration * Constant.tdscdmaChipTimeSec * 1000.0;
        }

        public static double ToTdScdmaTimeslotTime_ms(this uint? duration)
        {
            if (duration == null)
                return Double.NaN;
            return duration.Value.ToTdScdmaTimeslotTime_ms();
        }
        public static double ToTdScdmaTimeslotTime_ms(this uint duration)
        {
            return duration * Constant.tdscdmaSlotTimeSec * 1000;
        }

        public static double ToTdScdmaSubFramTime_ms(this ushort duration)
        {
            // Takes a ushort count, unlike the other TD-SCDMA methods, and has no nullable
            // overload.
            return duration * Constant.tdscdmaSubFrameTimeSec * 1000.0;
        }
        #endregion
    }
}
