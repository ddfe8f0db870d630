/*
 * Holds timing and offset constants for GSM, CDMA, WCDMA, TD-SCDMA and LTE, in seconds unless
 * named otherwise; GsmRXAlignRequest multiplies a frame count by gsmFrameTimeSec and 1000 to get
 * milliseconds.
 */
namespace Nokia.NtaBlockLibrary.SignalAdaption
{
    public static class Constant
    {
        //Rf constans
        public static double gsmRxOffsetFrequency_Hz = 67.71e3;
        public static double gsmFrameTimeSec = 4.615384615384616e-3;
        public static double gsmSlotTimeSec = 0.576923076923077e-3;
        public static double gsmSymbolTimeSec = 3.6923076923076925e-6; 
        
        public static double cdmaRxOffsetFrequency_Hz = 0;
        public static double cdmaFrameTimeSec_ms = 20;
        public static double cdmaChipTimeSec = 8.138020833333334e-07;

        public static double wcdmaRxOffsetFrequency_Hz = 0;
        public static uint wcdmaTimeSlotInChips = 2560;
        public static double wcdmaFrameTimeSec = 10e-3;
        public static double wcdmaSlotTimeSec = 0.0006666666666666666;
        public static double wcdmaChipTimeSec = 2.604166666666667e-07;

        public static double tdscdmaRxOffsetFrequency_Hz = 0;
        public static double tdscdmaSubFrameTimeSec = 5e-3;
        public static double tdscdmaFrameTimeSec = 10e-3;
        public static double tdscdmaSlotTimeSec = 0.675e-3;
        public static double tdscdmaChipTimeSec = 7.8125e-07;
        // special slots contain: 2 GP + UpPTS + DwPTS
        public static double tdscdma3SpecialSlotsTimeSec = Constant.tdscdmaSubFrameTimeSec - Constant.tdscdmaSlotTimeSec * 7;

        public static double lteSampleRate_ms = 52.08333333333334e-6;
    }
}
