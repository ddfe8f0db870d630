namespace Nokia.NtaBlockLibrary
{
    public enum SubBlockType
    {
        AccelerometerCalibrateRequest,
        AccelerometerCalibrateResponse,
        AccelerometerRawMeasureRequest,
        AccelerometerRawMeasureResponse,
        AccelerometerUnitMeasureRequest,
        AccelerometerUnitMeasureResponse,
        AudioSignalGenerateRequest,
        AudioSignalGenerateResponse,
        AudioSignalMeasureRequest,
        AudioSignalMeasureResponse,
        AudioSignalLoopRequest,
        AudioSignalLoopResponse,
        AudioPlayRequest,
        AudioPlayResponse,
        AudioRecordRequest,
        AudioRecordResponse,
        AudioRXTriggerRequest,
        AudioRXTriggerResponse,
        ALSCalibrateRequest,
        ALSCalibrateResponse,
        ALSRawMeasurementRequest,
        ALSRawMeasurementResponse,
        ALSUnitMeasurementRequest,
        ALSUnitMeasurementResponse,
        ALSWaitRequest,
        ALSWaitResponse,
        EmAdcRawMeasureRequest,
        EmAdcRawMeasureResponse,
        EmAdcTriggerRequest,
        EmAdcTriggerResponse,
        Cdma2kRXAlignRequest,
        Cdma2kRXAlignResponse,
        Cdma2kRXIQRequest,
        Cdma2kRXIQResponse,
        Cdma2kRXRssiRequest,
        Cdma2kRXRssiResponse,
        Cdma2kRXWaitRequest,
        Cdma2kRXWaitResponse,
        Cdma2kTXAlignRequest,
        Cdma2kTXAlignResponse,
        Cdma2kTXDacRequest,
        Cdma2kTXDacResponse,
        Cdma2kTXDbmRequest,
        Cdma2kTXDbmResponse,
        FMRadioRXAudioMeasureRequest,
        FMRadioRXAudioMeasureResponse,
        FMRadioRXAudioLoopRequest,
        FMRadioRXAudioLoopResponse,
        FMRadioRXRFTriggerRequest,
        FMRadioRXRFTriggerResponse,
        FMRadioRXRssiRequest,
        FMRadioRXRssiResponse,
        FMRadioTXDacRequest,
        FMRadioTXDacResponse,
        GsmRXAfcCalibRequest,
        GsmRXAfcCalibResponse,
        GsmRXAlignRequest,
        GsmRXAlignResponse,
        GsmRXFreqCompCalibRequest,
        GsmRXFreqCompCalibResponse,
        GsmRXGainCalibRequest,
        GsmRXGainCalibResponse,
        GsmRXIqRequest,
        GsmRXIqResponse,
        GsmRXRssiRequest,
        GsmRXRssiResponse,
        GsmRXSnrRequest,
        GsmRXSnrResponse,
        GsmRXWaitRequest,
        GsmRXWaitResponse,
        GsmRXSyncRequest,
        GsmRXSyncResponse,
        GsmTXAlignRequest,
        GsmTXAlignResponse,
        GsmTXDacRequest,
        GsmTXDacResponse,
        GsmTXPclRequest,
        GsmTXPclResponse,
        LteRXRssiRequest,
        RfStopRequest,
        RfStopResponse,
        LteRXRssiResponse,
        LteRXIqRequest,
        LteRXIqResponse,
        LteRXAlignRequest,
        LteTXAlignRequest,   
        LteTXDbmRequest,		
        LteTXDbmResponse,
        LteTXDacRequest,
        LteTXDacResponse,
        LteRXWaitRequest,
        LteRXWaitResponse,
        ProximityCalibrateRequest,
        ProximityCalibrateResponse,
        ProximityRawMeasureRequest,
        ProximityRawMeasureResponse,
        ProximityUnitMeasureRequest,
        ProximityUnitMeasureResponse,
        ProximityWaitRequest,
        ProximityWaitResponse,
        ArbTXRequest,
        ArbTXResponse,
        RfCalibrationValuesLoadRequest,
        RfCalibrationValuesLoadResponse,
        RfCalibrationValuesStoreRequest,
        RfCalibrationValuesStoreResponse,
        FTCAdjustRequest,
        RfInitRequest,
        RfInitResponse,
        RfIcReadRequest,
        RfIcReadResponse,
        RfIcWriteRequest,
        RfIcWriteResponse,
        RfInformRequest,
        RfInformResponse,
        TdScdmaRXAlignRequest,
        TdScdmaRXAlignResponse,
        TdScdmaRXAfcCalibRequest,
        TdScdmaRXAfcCalibResponse,
        TdScdmaRXGainCalibRequest,
        TdScdmaRXGainCalibResponse,
        TdScdmaRXFreqCompCalibRequest,
        TdScdmaRXFreqCompCalibResponse,
        TdScdmaRXIqRequest,
        TdScdmaRXIqResponse,
        TdScdmaRXRssiRequest,
        TdScdmaRXRssiResponse,
        TdScdmaRXSnrRequest,
        TdScdmaRXSnrResponse,
        TdScdmaRXSyncRequest,
        TdScdmaRXSyncResponse,
        TdScdmaRXWaitRequest,
        TdScdmaRXWaitResponse,
        TdScdmaTXDacRequest,
        TdScdmaTXDacResponse,
        TdScdmaTXDbmRequest,
        TdScdmaTXDbmResponse,
        WcdmaRXAfcCalibRequest,
        WcdmaRXAfcCalibResponse,
        WcdmaRXAlignRequest,
        WcdmaRXAlignResponse,
        WcdmaRXFreqCompCalibRequest,
        WcdmaRXFreqCompCalibResponse,
        WcdmaRXGainCalibRequest,
        WcdmaRXGainCalibResponse,
        WcdmaRXIqRequest,
        WcdmaRXIqResponse,
        WcdmaRXRssiRequest,
        WcdmaRXRssiResponse,
        WcdmaRXSnrRequest,
        WcdmaRXSnrResponse,
        WcdmaRXWaitRequest,
        WcdmaRXSyncRequest,
        WcdmaRXSyncResponse,
        WcdmaRXWaitResponse,
        WcdmaTXDacRequest,
        WcdmaTXDacResponse,
        WcdmaTXDbmRequest,
        WcdmaTXDbmResponse,
        WcdmaTXAlignRequest,
        WcdmaTXAlignResponse,
        WlanRXRssiRequest,
        WlanRXRssiResponse,
        WlanRXTriggerRequest,
        WlanRXTriggerResponse,
        WlanTXPowerRequest,
        WlanTXPowerResponse,
        GpsRXCnoRequest,
        GpsRXCnoResponse,
        GpsRXTriggerRequest,
        GpsRXTriggerResponse,
        BTTXDacRequest,
        BTTXDacResponse,
        CallRequest,
        LteRXSyncRequest,
        LteRXSyncResponse,
        LteRXSnrRequest,
        LteRXSnrResponse,
        LteRXGainCalibRequest,
        LteRXGainCalibResponse,
        Cdma2kRXSyncRequest,
        Cdma2kRXSyncResponse,
        Cdma2kRXSnrRequest,
        Cdma2kRXSnrResponse,
        Cdma2kRXGainCalibRequest,
        Cdma2kRXGainCalibResponse,
        LteRXAlignResponse,
        TdScdmaTXAlignRequest,
        TdscdmaTXAlignResponse,
        EmBackupBatteryChargeTestRequest,
        EmBackupBatteryChargeTestResponse,
        EmBackupBatteryDischargeTestRequest,
        EmBackupBatteryDischargeTestResponse,
        LtefddTXDbmRequest,
        LtefddTXDbmResponse,
        LtefddTXDacRequest,
        LtefddTXDacResponse,
        LtefddTXAlignRequest,
        LtefddTXAlignResponse,
        LteTXAlignResponse,       
        LtefddRXRssiRequest,
        LtefddRXRssiResponse,
        LtefddRXWaitRequest,
        LtefddRXWaitResponse,
        LtefddRXIqRequest,
        LtefddRXIqResponse,
        LtefddRXAlignRequest,
        LtefddRXAlignResponse,
        LtefddRXSyncRequest,
        LtefddRXSyncResponse,
        LtefddRXGainCalibRequest,
        LtefddRXGainCalibResponse,
        LtefddRXSnrRequest,
        LtefddRXSnrResponse,
        FTCAdjustResponse,
        MobileTVRXTriggerRequest,
        MobileTVRXTriggerResponse,
        MobileTVRXRssiRequest,
        MobileTVRXRssiResponse,
        MobileTVRXBERRequest,
        MobileTVRXBERResponse,
        BarometerUnitMeasurementRequest,
        BarometerUnitMeasurementResponse,
        BarometerRawMeasurementRequest,
        BarometerRawMeasurementResponse,
        BarometerCalibrateRequest,
        BarometerCalibrateResponse,
        GsmCallInitRequest,
        GsmCallInitResponse,
        GsmCallRequest,
        GsmCallResponse,
        WcdmaCallInitRequest,
        WcdmaCallInitResponse,
        WcdmaCallRequest,
        WcdmaCallResponse,
        TdScdmaCallInitRequest,
        TdScdmaCallInitResponse,
        TdScdmaCallRequest,
        TdScdmaCallResponse,
        CdmaCallInitRequest,
        CdmaCallInitResponse,
        CdmaCallRequest,
        CdmaCallResponse,
        LteCallInitRequest,
        LteCallInitResponse,
        LteCallRequest,
        LteCallResponse,
        InformationSubBlock,
        AudioSignalExternalLoopRequest,
        AudioSignalExternalLoopResponse,
        AudioMultipleMicMeasureRequest,  
        AudioMultipleMicMeasureResponse,
        LtetddRXRssiRequest,
        LtetddRXRssiResponse,
        LtetddRXWaitRequest,
        LtetddRXWaitResponse,
        LtetddRXIqRequest,
        LtetddRXIqResponse,
        LtetddRXAlignRequest,
        LtetddRXAlignResponse,
        LtetddTXDbmRequest,
        LtetddTXDbmResponse,
        LtetddTXDacRequest,
        LtetddTXDacResponse,
        LtetddTXAlignRequest,
        LtetddTXAlignResponse,
        GsmRXWaitV2Request,
        GsmRXWaitV2Response,
        WcdmaRXWaitV2Request,
        WcdmaRXWaitV2Response,
        TdScdmaRXWaitV2Request,
        TdScdmaRXWaitV2Response,
        LtefddRXWaitV2Request,
        LtefddRXWaitV2Response,
        Cdma2kRXWaitV2Request,
        Cdma2kRXWaitV2Response,
        GsmRXBerRequest,
        GsmRXBerResponse,
        WcdmaRXBerRequest,
        WcdmaRXBerResponse,
        TdScdmaRXBerRequest,
        TdScdmaRXBerResponse,
        LtetddRXBlerRequest,
        LtetddRXBlerResponse,
        LtefddRXBlerRequest,
        LtefddRXBlerResponse,
        Cdma2kRXFerRequest,
        Cdma2kRXFerResponse,
        EndCallRequest,
        EndCallResponse,

        // The names of the NTA2 ISI converter tables: each is the request it converts (the number is its place above).
        C30_C2K_RX_ALIGN_REQUEST = Cdma2kRXAlignRequest,
        C32_C2K_RX_IQ_REQUEST = Cdma2kRXIQRequest,
        C34_C2K_RX_RSSI_REQUEST = Cdma2kRXRssiRequest,
        C36_C2K_RX_WAIT_REQUEST = Cdma2kRXWaitRequest,
        C38_C2K_TX_ALIGN_REQUEST = Cdma2kTXAlignRequest,
        C40_C2K_TX_DAC_REQUEST = Cdma2kTXDacRequest,
        C42_C2K_TX_DBM_REQUEST = Cdma2kTXDbmRequest,
        C54_G_RX_AFC_REQUEST = GsmRXAfcCalibRequest,
        C56_G_RX_ALIGN_REQUEST = GsmRXAlignRequest,
        C58_G_RX_FREQ_COMP_REQUEST = GsmRXFreqCompCalibRequest,
        C60_G_RX_GAIN_REQUEST = GsmRXGainCalibRequest,
        C62_G_RX_IQ_REQUEST = GsmRXIqRequest,
        C64_G_RX_RSSI_REQUEST = GsmRXRssiRequest,
        C66_G_RX_SNR_MEAS_REQUEST = GsmRXSnrRequest,
        C68_G_RX_WAIT_REQUEST = GsmRXWaitRequest,
        C70_G_RX_SYNC_REQUEST = GsmRXSyncRequest,
        C72_G_TX_ALIGN_REQUEST = GsmTXAlignRequest,
        C74_G_TX_DAC_REQUEST = GsmTXDacRequest,
        C76_G_TX_PCL_REQUEST = GsmTXPclRequest,
        C78_L_RX_RSSI_REQUEST = LteRXRssiRequest,
        C79_RF_STOP_REQUEST = RfStopRequest,
        C82_L_RX_IQ_REQUEST = LteRXIqRequest,
        C84_L_RX_ALIGN_REQUEST = LteRXAlignRequest,
        C85_L_TX_ALIGN_REQUEST = LteTXAlignRequest,
        C86_L_TX_DBM_REQUEST = LteTXDbmRequest,
        C88_L_TX_DAC_REQUEST = LteTXDacRequest,
        C90_L_RX_WAIT_REQUEST = LteRXWaitRequest,
        C100_ARB_TX_REQUEST = ArbTXRequest,
        C102_RF_CAL_LOAD_REQUEST = RfCalibrationValuesLoadRequest,
        C104_RF_CAL_STORE_REQUEST = RfCalibrationValuesStoreRequest,
        C107_RF_INIT_REQUEST = RfInitRequest,
        C109_RF_READ_REQUEST = RfIcReadRequest,
        C111_RFIC_WRITE_REQUEST = RfIcWriteRequest,
        C113_RF_INFORM_REQUEST = RfInformRequest,
        C115_T_RX_ALIGN_REQUEST = TdScdmaRXAlignRequest,
        C117_T_RX_AFC_CALIB_REQUEST = TdScdmaRXAfcCalibRequest,
        C119_T_RX_GAIN_CALIB_REQUEST = TdScdmaRXGainCalibRequest,
        C121_T_RX_FREQ_COMP_CALIB_REQUEST = TdScdmaRXFreqCompCalibRequest,
        C123_T_RX_IQ_REQUEST = TdScdmaRXIqRequest,
        C125_T_RX_RSSI_REQUEST = TdScdmaRXRssiRequest,
        C127_T_RX_SNR_MEAS_REQUEST = TdScdmaRXSnrRequest,
        C129_T_RX_SYNC_REQUEST = TdScdmaRXSyncRequest,
        C131_T_RX_WAIT_REQUEST = TdScdmaRXWaitRequest,
        C133_T_TX_DAC_REQUEST = TdScdmaTXDacRequest,
        C135_T_TX_DBM_REQUEST = TdScdmaTXDbmRequest,
        C137_W_RX_AFC_REQUEST = WcdmaRXAfcCalibRequest,
        C139_W_RX_ALIGN_REQUEST = WcdmaRXAlignRequest,
        C141_W_RX_FREQ_COMP_REQUEST = WcdmaRXFreqCompCalibRequest,
        C143_W_RX_GAIN_CALIB_REQUEST = WcdmaRXGainCalibRequest,
        C145_W_RX_IQ_REQUEST = WcdmaRXIqRequest,
        C147_W_RX_RSSI_REQUEST = WcdmaRXRssiRequest,
        C149_W_RX_SNR_REQUEST = WcdmaRXSnrRequest,
        C151_W_RX_WAIT_REQUEST = WcdmaRXWaitRequest,
        C152_W_RX_SYNC_REQUEST = WcdmaRXSyncRequest,
        C155_W_TX_DAC_REQUEST = WcdmaTXDacRequest,
        C157_W_TX_DBM_REQUEST = WcdmaTXDbmRequest,
        C159_W_TX_ALIGN_REQUEST = WcdmaTXAlignRequest,
        C174_L_RX_SYNC_REQUEST = LteRXSyncRequest,
        C176_L_RX_SNR_MEAS_REQUEST = LteRXSnrRequest,
        C178_L_RX_GAIN_CALIB_REQUEST = LteRXGainCalibRequest,
        C180_C2K_RX_SYNC_REQUEST = Cdma2kRXSyncRequest,
        C182_C2K_RX_SNR_MEAS_REQ = Cdma2kRXSnrRequest,
        C184_C2K_RX_GAIN_CALIB_REQ = Cdma2kRXGainCalibRequest,
        C187_T_TX_ALIGN_REQUEST = TdScdmaTXAlignRequest,
        C193_L_TDD_FDD_TX_DBM_REQUEST = LtefddTXDbmRequest,
        C195_L_TDD_FDD_TX_DAC_REQUEST = LtefddTXDacRequest,
        C197_L_TDD_FDD_TX_ALIGN_REQUEST = LtefddTXAlignRequest,
        C200_L_TDD_FDD_RX_RSSI_REQUEST = LtefddRXRssiRequest,
        C202_L_TDD_FDD_RX_WAIT_REQUEST = LtefddRXWaitRequest,
        C204_L_TDD_FDD_RX_IQ_REQUEST = LtefddRXIqRequest,
        C206_L_TDD_FDD_RX_ALIGN_REQUEST = LtefddRXAlignRequest,
        C252_L_TDD_TDD_RX_RSSI_REQUEST = LtetddRXRssiRequest,
        C254_L_TDD_TDD_RX_WAIT_REQUEST = LtetddRXWaitRequest,
        C256_L_TDD_TDD_RX_IQ_REQUEST = LtetddRXIqRequest,
        C258_L_TDD_TDD_RX_ALIGN_REQUEST = LtetddRXAlignRequest,
        C260_L_TDD_TDD_TX_DBM_REQUEST = LtetddTXDbmRequest,
        C262_L_TDD_TDD_TX_DAC_REQUEST = LtetddTXDacRequest,
        C264_L_TDD_TDD_TX_ALIGN_REQUEST = LtetddTXAlignRequest,
        C266_G_RX_WAIT_V2_REQUEST = GsmRXWaitV2Request,
        C268_W_RX_WAIT_V2_REQUEST = WcdmaRXWaitV2Request,
        C270_TDSCDMA_RX_WAIT_REQUEST_V2 = TdScdmaRXWaitV2Request,
        C272_LTEMODEM_RX_WAIT_REQUEST_V2 = LtefddRXWaitV2Request,
        C274_CDMA2K_RX_WAIT_REQ_V2 = Cdma2kRXWaitV2Request,
        C276_G_RX_BER_REQUEST = GsmRXBerRequest,
        C278_W_RX_BER_REQUEST = WcdmaRXBerRequest,
        C280_TDSCDMA_RX_BER_REQUEST = TdScdmaRXBerRequest,
        C282_LTEMODEM_RX_BLER_REQUEST = LtetddRXBlerRequest,
        C284_LTEMODEM_RX_BLER_REQUEST = LtefddRXBlerRequest,
        C286_CDMA2K_RX_FER_REQ_V2 = Cdma2kRXFerRequest,
        ACCELEROMETER_CALIBRATE_REQ = AccelerometerCalibrateRequest,
        ACCELEROMETER_RAW_MEASURE_REQ = AccelerometerRawMeasureRequest,
        ACCELEROMETER_UNIT_MEASURE_REQ = AccelerometerUnitMeasureRequest,
        ALS_CALIBRATE_REQ = ALSCalibrateRequest,
        ALS_RAW_MEASURECMENT_REQ = ALSRawMeasurementRequest,
        ALS_UNIT_MEASUREMENT_REQ = ALSUnitMeasurementRequest,
        ALS_WAIT_REQ = ALSWaitRequest,
        PROX_CALIBRATE_REQ = ProximityCalibrateRequest,
        PROX_RAW_MEASURE_REQ = ProximityRawMeasureRequest,
        PROX_UNIT_MEASUREMENT_REQ = ProximityUnitMeasureRequest,
        BAROMETER_CALIBRATE_REQ = BarometerCalibrateRequest,
        BAROMETER_RAW_MEASUREMENT_REQ = BarometerRawMeasurementRequest,
        BAROMETER_UNIT_MEASUREMENT_REQ = BarometerUnitMeasurementRequest,
        BT_TX_DAC_REQ = BTTXDacRequest,
        C_EM_ADC_RawMeasure_Request = EmAdcRawMeasureRequest,
        C_EM_ADC_Trigger_Request = EmAdcTriggerRequest,
        C_EM_BackupBattery_ChargeTest_Request = EmBackupBatteryChargeTestRequest,
        C_EM_BackupBattery_DischargeTest_Request = EmBackupBatteryDischargeTestRequest,
        WlanRxRssi = WlanRXRssiRequest,
        WlanTxPower = WlanTXPowerRequest,
        WlanRxTrigger = WlanRXTriggerRequest,
        MobileTvBer = MobileTVRXBERRequest,
        MobileTvReadRssi = MobileTVRXRssiRequest,
        MobileTvTrigger = MobileTVRXTriggerRequest,
        gpsRXCnoRequest = GpsRXCnoRequest,
        gpsRXTriggerRequest = GpsRXTriggerRequest,
        AudioRxTriggerRequest = AudioRXTriggerRequest,
    }

    public enum WlanBand : ushort
    {
        [System.Xml.Serialization.XmlEnum("0")]
        Band2400MHz_CW = 0,
        [System.Xml.Serialization.XmlEnum("1")]
        Band4900MHz_CW = 1,
        [System.Xml.Serialization.XmlEnum("2")]
        Band5000MHz_CW = 2,
        [System.Xml.Serialization.XmlEnum("512")]
        Band2400MHz_11b = 512,
        [System.Xml.Serialization.XmlEnum("768")]
        Band2400MHz_11g = 768,
        [System.Xml.Serialization.XmlEnum("1024")]
        Band2400MHz_11n = 1024,
        [System.Xml.Serialization.XmlEnum("1792")]
        Band2400MHz_11ad = 1792,
        [System.Xml.Serialization.XmlEnum("1281")]
        Band4900MHz_11y = 1281,
        [System.Xml.Serialization.XmlEnum("258")]
        Band5000MHz_11a = 258,
        [System.Xml.Serialization.XmlEnum("1026")]
        Band5000MHz_11n = 1026,
        [System.Xml.Serialization.XmlEnum("1538")]
        Band5000MHz_11ac = 1538,
        [System.Xml.Serialization.XmlEnum("1794")]
        Band5000MHz_11ad = 1794
    }

    public enum WcdmaBand : ushort
    {
        [System.Xml.Serialization.XmlEnum("0")]
        I = 0,
        [System.Xml.Serialization.XmlEnum("1")]
        II = 1,
        [System.Xml.Serialization.XmlEnum("2")]
        III = 2,
        [System.Xml.Serialization.XmlEnum("3")]
        IV = 3,
        [System.Xml.Serialization.XmlEnum("4")]
        V = 4,
        [System.Xml.Serialization.XmlEnum("5")]
        VI = 5,
        [System.Xml.Serialization.XmlEnum("6")]
        VII = 6,
        [System.Xml.Serialization.XmlEnum("7")]
        VIII = 7,
        [System.Xml.Serialization.XmlEnum("8")]
        IX = 8,
        [System.Xml.Serialization.XmlEnum("9")]
        X = 9
    }

    public enum TriggerMode : ushort
    {
        [System.Xml.Serialization.XmlEnum("0")]
        RisingEdge = 0,
        [System.Xml.Serialization.XmlEnum("1")]
        FallingEdge = 1
    }

    public enum TdScdmaModulation : ushort
    {
        [System.Xml.Serialization.XmlEnum("0")]
        Qpsk = 0,
        [System.Xml.Serialization.XmlEnum("1")]
        Psk8 = 1,
        [System.Xml.Serialization.XmlEnum("2")]
        Qam16 = 2,
        [System.Xml.Serialization.XmlEnum("3")]
        ContinousWave = 3
    }

    public enum TdScdmaBand : ushort
    {
        [System.Xml.Serialization.XmlEnum("0")]
        I = 0,
        [System.Xml.Serialization.XmlEnum("1")]
        II = 1,
        [System.Xml.Serialization.XmlEnum("2")]
        III = 2,
        [System.Xml.Serialization.XmlEnum("3")]
        IV = 3,
        [System.Xml.Serialization.XmlEnum("4")]
        V = 4,
        [System.Xml.Serialization.XmlEnum("5")]
        VI = 5
    }

    [System.Flags]
    public enum TdScdmaTimeSlots : ushort
    {
        None = 0,
        TS0 = 1,
        TS1 = 2,
        TS2 = 4,
        TS3 = 8,
        TS4 = 16,
        TS5 = 32,
        TS6 = 64,
        DwPTS = 128,
        GP = 256,
        UpPTS = 512
    }

    struct WcdmaChannels
    {
        public enum Wcdma1 
        {
            UpLinkMinimum = 9612,
            UpLinkMaximum = 9888,
            DownLinkMinimum = 10562,
            DownLinkMaximum = 10838
        };
        public enum Wcdma2
        {
            UpLinkMinimum = 9262,
            UpLinkMaximum = 9538,
            DownLinkMinimum = 9662,
            DownLinkMaximum = 9938,

            AdditionalUpLink1 = 12,
            AdditionalUpLink2 = 37,
            AdditionalUpLink3 = 62,
            AdditionalUpLink4 = 87,
            AdditionalUpLink5 = 112,
            AdditionalUpLink6 = 137,
            AdditionalUpLink7 = 162,
            AdditionalUpLink8 = 187,
            AdditionalUpLink9 = 212,
            AdditionalUpLink10 = 237,
            AdditionalUpLink11 = 262,
            AdditionalUpLink12 = 287,

            AdditionalDownLink1 = 412,
            AdditionalDownLink2 = 437,
            AdditionalDownLink3 = 462,
            AdditionalDownLink4 = 487,
            AdditionalDownLink5 = 512,
            AdditionalDownLink6 = 537,
            AdditionalDownLink7 = 562,
            AdditionalDownLink8 = 587,
            AdditionalDownLink9 = 612,
            AdditionalDownLink10 = 637,
            AdditionalDownLink11 = 662,
            AdditionalDownLink12 = 687
        };

        public enum Wcdma3
        {
            UpLinkMinimum = 8562,
            UpLinkMaximum = 8913,
            DownLinkMinimum = 9037,
            DownLinkMaximum = 9388
        };

        public enum Wcdma4
        {
            UpLinkMinimum = 1312,
            UpLinkMaximum = 1513,
            DownLinkMinimum = 1537,
            DownLinkMaximum = 1738
        };

        public enum Wcdma5
        {
            UpLinkMinimum = 4132,
            UpLinkMaximum = 4233,
            DownLinkMinimum = 4357,
            DownLinkMaximum = 4458
        };

        public enum Wcdma6
        {
            UpLinkMinimum = 4162,
            UpLinkMaximum = 4188,
            DownLinkMinimum = 4387,
            DownLinkMaximum = 4413
        };

        public enum Wcdma7
        {
            UpLinkMinimum = 2012,
            UpLinkMaximum = 2338,
            DownLinkMinimum = 2237,
            DownLinkMaximum = 2563
        };

        public enum Wcdma8
        {
            UpLinkMinimum = 2712,
            UpLinkMaximum = 2863,
            DownLinkMinimum = 2937,
            DownLinkMaximum = 3088
        };

        public enum Wcdma9
        {
            UpLinkMinimum = 8762,
            UpLinkMaximum = 8912,
            DownLinkMinimum = 9237,
            DownLinkMaximum = 9387
        };
    };

    struct TdScdmaChannels
    {
        public enum Tdscdma1 
        {
            Minimum1 = 9504,
            Maximum1 = 9596,
            Minimum2 = 10054,
            Maximum2 = 10121
        };
        public enum Tdscdma2
        {
            Minimum1 = 9254,
            Maximum1 = 9546,
            Minimum2 = 9654,
            Maximum2 = 9946,
        };
        public enum Tdscdma3
        {
            Minimum = 9554,
            Maximum = 9646
        };
        public enum Tdscdma4
        {
            Minimum = 12854,
            Maximum = 13096
        };
        public enum Tdscdma5
        {
            Minimum = 11504,
            Maximum = 11996
        };
        public enum Tdscdma6
        {
            Minimum = 9404,
            Maximum = 9596
        };
    };

    struct WlanChannels
    {
        public enum Band2400MHz : ushort 
        {
            channelMinimum = 1,
            channelMaximum = 14
        };
        public enum Band4900MHz : ushort 
        {
            channelMinimum = 183,
            channelMaximum = 196
        };
        public enum Band5000MHz : ushort 
        {
            channelMinimum = 7,
            channelMaximum = 165
        };
    };

}
