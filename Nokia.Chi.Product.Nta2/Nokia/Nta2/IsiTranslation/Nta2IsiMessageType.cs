namespace Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiTranslation
{
    /// <summary>
    /// ISI sub block ids of the NTA2 requests; the phone answers each with the id + 1.
    /// </summary>
    public enum Nta2IsiMessageType : ushort
    {
        /// <summary>
        /// Request ids are odd. FM radio RX uses 0x18xx and TX uses 0x19xx.
        /// </summary>
        FMRadioRXRFTriggerRequest = 0x1801,
        FMRadioRXRssiRequest = 0x1803,
        FMRadioRXAudioLoopRequest = 0x1805,
        FMRadioRXAudioMeasureRequest = 0x1807,
        FMRadioTXDacRequest = 0x1901
    }
}
