namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// ISI sub block ids of the NTA2 LTE FDD TX tests (a response is the request's id + 1).
    /// </summary>
    public enum TXS_ISI_Constants : ushort
    {
        TXS_DBM_REQ = 4303,
        TXS_DBM_RESP = 4304,
        TXS_DAC_REQ = 4314,
        TXS_DAC_RESP = 4315,
        TXS_ALIGN_RX_REQ = 4316,
        TXS_ALIGN_RX_RESP = 4317
    }

    /// <summary>
    /// ISI sub block ids of the NTA2 LTE TDD RX tests (a response is the request's id + 1).
    /// </summary>
    public enum Lte_TDD_ISI_Constants : ushort
    {
        /// <summary>
        /// The RXIQ request is listed without a response member. Only the align request has its
        /// response here.
        /// </summary>
        CMU200_TDDCH_RXIQ_REQ = 4340,
        CMU200_TDDCH_RXALIGN_REQ = 4342,
        CMU200_TDDCH_RXALIGN_RESP = 4343
    }
}
