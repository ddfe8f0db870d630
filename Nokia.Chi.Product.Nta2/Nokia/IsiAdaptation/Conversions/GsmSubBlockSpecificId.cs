namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// ISI sub block ids of the NTA2 GSM calibration tests (a response is the request's id + 1).
    /// </summary>
    public enum GsmSubBlockSpecificId : ushort
    {
        /// <summary>
        /// Unlike the pairs below, this response has no request member in this enum.
        /// </summary>
        SB_GSM_TX_ALIGN_RESP = 4160,
        SB_GSM_RX_SYNC_REQ = 4226,
        SB_GSM_RX_SYNC_RESP = 4227,
        SB_GSM_RX_AFC_CALIB_REQ = 4228,
        SB_GSM_RX_AFC_CALIB_RESP = 4229,
        SB_GSM_RX_GAIN_CALIB_REQ = 4230,
        SB_GSM_RX_GAIN_CALIB_RESP = 4231,
        SB_GSM_RX_FREQ_COMP_CALIB_REQ = 4232,
        SB_GSM_RX_FREQ_COMP_CALIB_RESP = 4233
    }
}
