namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// ISI sub block ids of the NTA2 LTE FDD RX and ARB TX requests.
    /// </summary>
    public enum MessageSubBlock_PS_LTEFDD_CAL_REQ : ushort
    {
        /// <summary>
        /// RX_ARB_TX_REQ sits apart from the RX ids. Its response, 4156, still follows the
        /// request's id + 1 rule.
        /// </summary>
        RX_ARB_TX_REQ = 4155,
        RX_RSSI_REQ = 4305,
        RX_WAIT_REQ = 4307,
        RX_IQ_REQ = 4309,
        RX_ALIGN_REQ = 4311
    }

    /// <summary>
    /// ISI sub block ids of the NTA2 LTE FDD RX and ARB TX responses (the request's id + 1).
    /// </summary>
    public enum MessageSubBlock_PS_LTEFDD_CAL_RESP : ushort
    {
        /// <summary>
        /// Each value here must stay exactly one above its request in the request enum.
        /// </summary>
        RX_ARB_TX_RESP = 4156,
        RX_RSSI_RESP = 4306,
        RX_WAIT_RESP = 4308,
        RX_IQ_RESP = 4310,
        RX_ALIGN_RESP = 4312
    }
}
