namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// ISI sub block ids of the NTA2 CDMA2000 tests (a response is the request's id + 1).
    /// </summary>
    public enum NtaSubblockIds : ushort
    {
        NTA_SB_ID_Cdma2kTXDac = 4181,
        NTA_SB_ID_Cdma2kTXDacResp = 4182,
        /// <summary>
        /// This value is declared out of numeric order: 4180 comes before the TX DAC pair
        /// 4181/4182.
        /// </summary>
        NTA_SB_ID_Cdma2kTXDbmResp = 4180,
        NTA_SB_ID_Cdma2kRXAlign = 4183,
        NTA_SB_ID_Cdma2kRXAlignResp = 4184,
        NTA_SB_ID_Cdma2kTXAlign = 4185,
        NTA_SB_ID_Cdma2kTXAlignResp = 4186,
        /// <summary>
        /// The RX sync pair jumps to 4288/4289, away from the 418x block.
        /// </summary>
        NTA_SB_ID_Cdma2kRXSync = 4288,
        NTA_SB_ID_Cdma2kRXSyncResp = 4289,
        NTA_SB_ID_Cdma2kRXGainCalib = 4290
    }
}
