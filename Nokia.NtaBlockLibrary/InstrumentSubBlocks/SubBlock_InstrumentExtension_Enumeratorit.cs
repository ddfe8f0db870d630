/*
 * Numbers instrument-extension kinds, modulation coding schemes and three small choice lists for
 * instrument sub-blocks; values follow member order unless set explicitly, so reordering members
 * changes them.
 */
namespace Nokia.NtaBlockLibrary.InstrumentSubBlocks
{
    public enum InstrumentExtensionType
    {
        RXCW,
        Route,
        TXPowerMeasure,
        GsmTXOrfsMeasure,
        GsmTXPvtMeasure,
        GsmTXPferMeasure,
        GsmTXEvmMeasure,
        WcdmaTXAclrMeasure,
        WcdmaTXEvmMeasure,
        InstrumentOnly,
        InstrumentIgnore,
        LteTXObwMeasure,
        LteTXSemMeasure,
        LteTXAclrMeasure,
        LteTXEvmMeasure,
        LteTXTimeMaskMeasure,
        InstrumentRetrigger,
        TxPolarMeasure,
        Cdma2kTXObwMeasure,
        /// <summary>
        /// Explicit 20 leaves 19 unused: earlier members run 0 to 18, and later ones count on from
        /// 20 up to TdscdmaTXCLPCMeasure at 44.
        /// </summary>
        Cdma2kTXAcprMeasure = 20,
        Cdma2kTXEvmMeasure,
        WcdmaTXObwMeasure,
        WcdmaTXSemMeasure,
        TdscdmaTXTimeMaskMeasure,
        TdscdmaTXObwMeasure,
        TdscdmaTXSemMeasure,
        TdscdmaTXAclrMeasure,
        TdscdmaTXEvmMeasure,
        FftTXAnalyser,
        RXArbFile,
        GsmRXLoopBERMeasure,
        GsmRXLoopBLERMeasure,
        GsmRXLevelMeasure,
        WcdmaRXLoopBERMeasure,
        WcdmaRXLevelMeasure,
        WcdmaTXILPCMeasure,
        WcdmaTXOutputPowerMeasure,
        LteRXThroughputMeasure,
        LteRXLevelMeasure,
        Cdma2kRXFerMeasure,
        Cdma2kRXLevelMeasure,
        TdscdmaRXBerMeasure,
        TdscdmaRXLevelMeasure,
        TdscdmaTXCLPCMeasure,
        /// <summary>
        /// Restarts at 100, leaving 45 to 99 unused; AudioThdMeasure is 101, InstrumentSpecific 102
        /// and isLastSbInThisMsg 103.
        /// </summary>
        AudioCWSignal = 100,
        AudioThdMeasure,
        InstrumentSpecific,

        // The item is not sent as a sub block of the NTA2 sequence message.
        isLastSbInThisMsg
    }

    /// <summary>
    /// Stored as ushort; Unknown is 0 and the rest follow in order, so MCSn equals n + 4, e.g. MCS9
    /// is 13.
    /// </summary>
    public enum ModulationCodeScheme : ushort
    {
        Unknown,
        CS1,
        CS2,
        CS3,
        CS4,
        MCS1,
        MCS2,
        MCS3,
        MCS4,
        MCS5,
        MCS6,
        MCS7,
        MCS8,
        MCS9
    }

    public enum OutputPowerTargetEnum
    {
        MIN,
        MAX
    }

    public enum TestSegmentList
    {
        B,
        C,
        BC
    }

    public enum TestSegmentEnum
    {
        E,
        F,
        EF
    }
}
