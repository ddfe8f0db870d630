namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// ISI sub block ids of the NTA2 sensor, energy management and WCDMA tests (a response is the request's id + 1).
    /// </summary>
    public enum SubBlockId : ushort
    {
        /// <summary>
        /// Only the ALS response is listed. Under the id + 1 rule its request would be 0x1E01.
        /// </summary>
        ALS_WAIT_RESP = 0x1E02,

        PROX_UNIT_MEAS_REQ = 0x1F03,
        PROX_UNIT_MEAS_RESP = 0x1F04,
        PROX_RAW_MEAS_REQ = 0x1F05,
        PROX_RAW_MEAS_RESP = 0x1F06,
        PROX_CALIBRATE_REQ = 0x1F07,
        PROX_CALIBRATE_RESP = 0x1F08,

        BARO_MEAS_UNIT_REQ = 0x2203,
        BARO_MEAS_UNIT_RESP = 0x2204,
        BARO_MEAS_RAW_REQ = 0x2205,
        BARO_MEAS_RAW_RESP = 0x2206,
        BARO_CALIBRATE_REQ = 0x2207,
        BARO_CALIBRATE_RESP = 0x2208,

        /// <summary>
        /// The energy management entries are responses only, each one above its request.
        /// </summary>
        RxEM_ADC_Trigger_Response = 0x1402,
        RxEM_ADC_RawMeasure_Response = 0x1404,
        RxEM_BackupBattery_ChargeTest_Response = 0x1406,
        RxEM_BackupBattery_DischargeTest_Response = 0x1408,

        /// <summary>
        /// The WCDMA ids are written in decimal, unlike the hex ids above.
        /// </summary>
        RxWCDMA_Wait_V2_Response = 4195,
        RxWCDMA_Measure_Ber_Response = 4205
    }
}
