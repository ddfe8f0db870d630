/*
 * Declares the numeric codes of the block library, with no methods or state. SubBlockType numbers
 * every sub-block kind by its position. The ushort enums fix band, trigger, modulation and
 * time-slot codes together with the text XmlSerializer uses for them. Three structs serve only as
 * holders of nested enums giving channel-number limits per set. Every member's integer value is
 * what counts, so adding, removing or reordering members changes the numbers other code sees.
 */
namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// No member has an explicit value, so each equals its position counted from 0:
    /// AccelerometerCalibrateRequest is 0 and EndCallResponse, the last of 290 members, is 289.
    /// Inserting a member anywhere shifts every value after it.
    /// </summary>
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
        /// <summary>
        /// RfStopRequest and RfStopResponse take 79 and 80 between LteRXRssiRequest (78) and
        /// LteRXRssiResponse (81), so a response's value is not always its request's value plus
        /// one.
        /// </summary>
        RfStopRequest,
        RfStopResponse,
        LteRXRssiResponse,
        LteRXIqRequest,
        LteRXIqResponse,
        /// <summary>
        /// LteRXAlignRequest is 84 while LteRXAlignResponse sits much later at 186; likewise
        /// LteTXAlignRequest is 85 and LteTXAlignResponse 199.
        /// </summary>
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
        /// <summary>
        /// FTCAdjustRequest is 106 but FTCAdjustResponse is 214, well apart.
        /// </summary>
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
        /// <summary>
        /// WcdmaRXWaitRequest is 151 but WcdmaRXWaitResponse is 154, after the sync pair at 152 and
        /// 153.
        /// </summary>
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
        /// <summary>
        /// CallRequest (173) has no matching response member in this enum.
        /// </summary>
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
    }

    /// <summary>
    /// Each value is set explicitly and its XmlEnum text is the same number in decimal, so
    /// XmlSerializer writes and reads "512" for Band2400MHz_11b rather than the member name, and
    /// XML text outside these twelve strings fails to deserialize. In all twelve the low byte
    /// equals the value of the _CW member with the same frequency prefix, e.g. 1026 = 0x0402 has
    /// low byte 2 like Band5000MHz_CW. The values are not bit flags.
    /// </summary>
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

    /// <summary>
    /// XML text is "0" or "1", matching the stored value.
    /// </summary>
    public enum TriggerMode : ushort
    {
        [System.Xml.Serialization.XmlEnum("0")]
        RisingEdge = 0,
        [System.Xml.Serialization.XmlEnum("1")]
        FallingEdge = 1
    }

    /// <summary>
    /// Values 0 to 3 in declared order, each serialized as its digit.
    /// </summary>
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

    /// <summary>
    /// Each member other than None is a single bit, so slots combine with |: TS0 | TS2 | DwPTS is 1
    /// + 4 + 128 = 133, and all ten bits together make 1023, well within ushort. Unlike the enums
    /// above it has no XmlEnum attributes, so XmlSerializer uses member names, space-separated for
    /// a combination. None (0) is the value with no bit set.
    /// </summary>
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

    /// <summary>
    /// Holds no data itself and only contains nested enums of channel-number limits, one per set,
    /// read by casting, e.g. (int)WcdmaChannels.Wcdma1.UpLinkMinimum gives 9612. With no access
    /// modifier the struct is internal to this assembly.
    /// </summary>
    struct WcdmaChannels
    {
        /// <summary>
        /// The downlink range is the uplink range shifted by 950: 9612 + 950 = 10562 and 9888 + 950
        /// = 10838.
        /// </summary>
        public enum Wcdma1 
        {
            UpLinkMinimum = 9612,
            UpLinkMaximum = 9888,
            DownLinkMinimum = 10562,
            DownLinkMaximum = 10838
        };
        /// <summary>
        /// Main ranges differ by 400 (9262 + 400 = 9662, 9538 + 400 = 9938), and the additional
        /// values below keep the same 400 offset.
        /// </summary>
        public enum Wcdma2
        {
            UpLinkMinimum = 9262,
            UpLinkMaximum = 9538,
            DownLinkMinimum = 9662,
            DownLinkMaximum = 9938,

            /// <summary>
            /// Twelve extra uplink values from 12 to 287 in steps of 25, listed apart from the main
            /// range; each has a downlink partner 400 higher, e.g. 12 and 412, 287 and 687.
            /// </summary>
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

        /// <summary>
        /// Uplink and downlink differ by 475 (8562 + 475 = 9037); Wcdma9 uses the same offset and
        /// its uplink 8762 to 8912 lies inside this set's 8562 to 8913, so a channel number alone
        /// does not always identify the set.
        /// </summary>
        public enum Wcdma3
        {
            UpLinkMinimum = 8562,
            UpLinkMaximum = 8913,
            DownLinkMinimum = 9037,
            DownLinkMaximum = 9388
        };

        /// <summary>
        /// Uplink and downlink differ by 225 (1312 + 225 = 1537), the same offset as in Wcdma5 to
        /// Wcdma8.
        /// </summary>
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

        /// <summary>
        /// Both ranges lie inside Wcdma5's: 4162 to 4188 within 4132 to 4233, and 4387 to 4413
        /// within 4357 to 4458.
        /// </summary>
        public enum Wcdma6
        {
            UpLinkMinimum = 4162,
            UpLinkMaximum = 4188,
            DownLinkMinimum = 4387,
            DownLinkMaximum = 4413
        };

        /// <summary>
        /// Uplink 2012 to 2338 and downlink 2237 to 2563 overlap from 2237 to 2338, so a number in
        /// that stretch fits both directions.
        /// </summary>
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

    /// <summary>
    /// Nested enums give channel limits per set; the first two sets have two separate ranges each
    /// (Tdscdma1 has 9504 to 9596 and 10054 to 10121), the rest a single Minimum and Maximum. Like
    /// WcdmaChannels it is internal and holds no data.
    /// </summary>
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

    /// <summary>
    /// ushort enums give the lowest and highest channel number for three frequency groups: 1 to 14,
    /// 183 to 196 and 7 to 165. The first and last spans share 7 to 14, so a channel number can
    /// only be checked against a known group.
    /// </summary>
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
