using System;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
  /// <summary>
  /// RF Mode
  /// </summary>
  public enum RFMode
  {
    /// <summary>
    /// GSM RF mode
    /// </summary>
    [XmlEnum("0")]
    GSM = 0,

    /// <summary>
    /// WCDMA RF mode
    /// </summary>
    [XmlEnum("1")]
    WCDMA = 1,

    /// <summary>
    /// TD-ESDMA RF mode
    /// </summary>
    [XmlEnum("2")]
    TDSCDMA = 2,

    /// <summary>
    /// LTE RF mode
    /// </summary>
    [XmlEnum("3")]
    LTE = 3,

    /// <summary>
    /// CDMA2K RF mode
    /// </summary>
    [XmlEnum("4")]
    CDMA2K = 4
  };

  /// <summary>
  /// GSM RF band enumeration
  /// </summary>
  /// <remarks>ie Test_NTA_GSM_BAND_CAL_MODE_GSM_850 = 0</remarks>
  public enum GsmBand : ushort
  {
    /// <summary>
    /// GSM 850
    /// </summary>
    /// <remarks>ie Test_NTA_GSM_BAND_CAL_MODE_GSM_850 = 0</remarks>
    [XmlEnum("0")]
    GSM850 = 0,

    /// <summary>
    /// GSM 900
    /// </summary>
    /// <remarks>ie Test_NTA_GSM_BAND_CAL_MODE_GSM_900 = 1</remarks>
    [XmlEnum("1")]
    GSM900 = 1,

    /// <summary>
    /// GSM1800 
    /// </summary>
    /// <remarks>ie Test_NTA_GSM_BAND_CAL_MODE_GSM_1800 = 2</remarks>
    [XmlEnum("2")]
    GSM1800 = 2,

    /// <summary>
    /// GSM1900
    /// </summary>
    /// <remarks>ie Test_NTA_GSM_BAND_CAL_MODE_GSM_1900 = 3</remarks>
    [XmlEnum("3")]
    GSM1900 = 3,
  };

  /// <summary>
  /// Type of the packet. This is the main division line between the 4 different burst
  /// lengths GSM-GPRS-EDGE uses; NB, AB, RA8 and RA11
  /// </summary>
  public enum BurstLength : ushort
  {
    /// <summary>
    /// NB GSM (Normal burst)
    /// </summary>
    [XmlEnum("0")]
    NormalBurst = 0,

    /// <summary>
    /// AB GSM (Access burst)
    /// </summary>
    [XmlEnum("1")]
    AccessBurst = 1
  };

  /// <summary>
  /// Modulation of the packet
  /// </summary>
  public enum GsmModulation : ushort
  {
    /// <summary>
    /// This is ushort.MaxValue, outside the real codes 0 and 1, so it cannot be mistaken for a
    /// modulation. A default-initialised GsmModulation is 0, which is GMSK, not Unknown; set
    /// Unknown explicitly when the modulation is not known.
    /// </summary>
    [XmlEnum("65535")]
    Unknown = 65535,
    /// <summary>
    /// GMSK
    /// In EDGE envelope power changes from previous time slot to the following slot are not allowed from bursts 
    /// of different modulation format. (three consecutive GMSK and 8-PSK timeslots are not allowed for multi-slot configuration)
    /// </summary>
    [XmlEnum("0")]
    GMSK = 0,

    /// <summary>
    /// phase-shift keying
    /// </summary>
    [XmlEnum("1")]
    PSK8 = 1
  };

  /// <summary>
  /// GSM channel coding. There are 4 value for GPRS coding and 5 values for EDGE coding schemes
  /// </summary>
  public enum GsmChannelCodingEnum : ushort
  {
    /// <summary>
    /// GPRS coding scheme 1
    /// </summary>
    [XmlEnum("1")]
    CS1 = 1,

    /// <summary>
    /// GPRS coding scheme 2
    /// </summary>
    [XmlEnum("2")]
    CS2 = 2,

    /// <summary>
    /// GPRS coding scheme 3
    /// </summary>
    [XmlEnum("3")]
    CS3 = 3,

    /// <summary>
    /// GPRS coding scheme 4 
    /// </summary>
    [XmlEnum("4")]
    CS4 = 4,

    /// <summary>
    /// EGPRS coding scheme 5
    /// </summary>
    [XmlEnum("5")]
    MCS5 = 5,

    /// <summary>
    /// EGPRS coding scheme 6
    /// </summary>
    [XmlEnum("6")]
    MCS6 = 6,

    /// <summary>
    /// EGPRS coding scheme 7
    /// </summary>
    [XmlEnum("7")]
    MCS7 = 7,

    /// <summary>
    /// EGPRS1 coding scheme 8
    /// </summary>
    [XmlEnum("8")]
    MCS8 = 8,

    /// <summary>
    /// EGPRS1 coding scheme 9 
    /// </summary>
    [XmlEnum("9")]
    MCS9 = 9
  };

  /// <summary>
  /// GSM channel ranges per band
  /// </summary>
  internal struct GsmChannels
  {
    /// <summary>
    /// GSM 850 channel range
    /// </summary>
    public enum Gsm850
    {
      /// <summary>
      /// Both limits are inclusive: 251 - 128 + 1 = 124 channels. These nested enums have an int
      /// underlying type, so cast them, as in (int)GsmChannels.Gsm850.Minimum, before comparing
      /// with a channel number.
      /// </summary>
      Minimum = 128,
      Maximum = 251
    }

    /// <summary>
    /// GSM 900 channel range
    /// </summary>
    public enum Gsm900
    {
      /// <summary>
      /// Inclusive range of 124 channels. Channel 0 is not in it; 0 is valid only in the extended
      /// range below.
      /// </summary>
      Minimum = 1,
      Maximum = 124
    }

    /// <summary>
    /// Extended GSM 900 channel ranges
    /// </summary>
    public enum Gsm900Extended
    {
      /// <summary>
      /// Two separate inclusive ranges. A channel is valid if it lies in either one: 0 to 124 (125
      /// channels) or 975 to 1023 (49 channels), 174 in all. A single check from Minimum1 to
      /// Maximum2 would wrongly accept 125 to 974.
      /// </summary>
      Minimum1 = 0,
      Maximum1 = 124,
      /// <summary>
      /// Maximum2 is 1023, the largest value that fits in 10 bits.
      /// </summary>
      Minimum2 = 975,
      Maximum2 = 1023
    }

    /// <summary>
    /// GSM 1800 channel range
    /// </summary>
    public enum Gsm1800
    {
      /// <summary>
      /// Inclusive range: 885 - 512 + 1 = 374 channels.
      /// </summary>
      Minimum = 512,
      Maximum = 885
    }

    /// <summary>
    /// GSM 1900 channel range
    /// </summary>
    public enum Gsm1900
    {
      /// <summary>
      /// 512 to 810 lies inside the GSM 1800 range, so a channel number alone does not identify the
      /// band; the band has to be known as well. Count: 810 - 512 + 1 = 299 channels.
      /// </summary>
      Minimum = 512,
      Maximum = 810
    }
  }

  /// <summary>
  /// Direction of the communications
  /// </summary>
  public enum Direction
  {
    /// <summary>
    /// No Direction
    /// </summary>
    [XmlEnum("0")]
    None = 0,

    /// <summary>
    /// Downlink. Used with FM Radio commands
    /// </summary>
    [XmlEnum("1")]
    Downlink = 1,

    /// <summary>
    /// Uplink. Used with FM Radio commands
    /// </summary>
    [XmlEnum("2")]
    Uplink = 2,

    /// <summary>
    /// Forward  - Used (and should be used) with all other types of commands where direction is needed
    /// FYI: Previously implemented SymphonyNta commands may use ValueOf 1 for sending Forward direction.
    /// </summary>
    [XmlEnum("3")]
    Forward = 1,

    /// <summary>
    /// Reverse - Used (and should be used) with all other types of commands where direction is needed
    /// FYI: Previously implemented SymphonyNta commands may use ValueOf 1 for sending Reverse direction.
    /// </summary>
    [XmlEnum("4")]
    Reverse = 2,

    /// <summary>
    /// Mobile TX
    /// </summary>
    [XmlEnum("5")]
    MobileTX = 2,

    /// <summary>
    /// Mobile RX
    /// </summary>
    [XmlEnum("6")]
    MobileRX = 1
  }

  /// <summary>
  /// GSM TX data type
  /// </summary>
  public enum GsmTxDataTypes : ushort
  {
    /// <summary>
    /// All 0 burst (set of all zeros of length of EGPRS training sequence 148 bits).
    /// </summary>
    [XmlEnum("0")]
    All_0 = 0,

    /// <summary>
    /// All 1 burst (set of all ones of length of EGPRS training sequence 148 bits).
    /// </summary>
    [XmlEnum("1")]
    All_1 = 1,

    /// <summary>
    /// Pseudo random alternating pattern 7T01 (repetition of seven zero's followed by a one). 
    /// Data can be set of static user data or pseudo random alternating pattern.
    /// </summary>
    [XmlEnum("2")]
    PseudoRandom = 2,

    /// <summary>
    /// User selectable pattern defined in Memory_Pointer. Data type can be set of static user data or pseudo random alternating pattern.
    /// </summary>
    [XmlEnum("3")]
    StaticData = 3,

    /// <summary>
    /// EGPRS normal burst with middle amble and tailling 8-PSK symbols initialised to symbol ‘0’.
    /// </summary>
    [XmlEnum("4")]
    DummyBurst = 4
  };

  /// <summary>
  /// GSM RF band country enumeration
  /// </summary>
  public enum GsmBandCountry
  {
    /// <summary>
    /// EU
    /// </summary>
    [XmlEnum("0")]
    EU = 0,

    /// <summary>
    /// US
    /// </summary>
    [XmlEnum("1")]
    US = 1,

        /// <summary>
        /// Unlike EU and US, this member has no XmlEnum attribute, so XmlSerializer writes the
        /// member name "NotKnown" rather than a digit string.
        /// </summary>
        NotKnown = 2
  };

  /// <summary>
  /// On off state
  /// </summary>
  public enum EnableMode : ushort
  {
    /// <summary>
    /// Off
    /// </summary>
    [XmlEnum("0")]
    Disable = 0,

    /// <summary>
    /// On
    /// </summary>
    [XmlEnum("1")]
    Enable = 1
  };

  /// <summary>
  /// Channel selection mode: I, Q or IQ samples
  /// </summary>
  public enum IQSelect : ushort
  {
    /// <summary>
    /// Store IQ samples
    /// </summary>
    [XmlEnum("0")]
    IQ = 0,

    /// <summary>
    /// Store I samples
    /// </summary>
    [XmlEnum("1")]
    I = 1,

    /// <summary>
    /// Store Q samples
    /// </summary>
    [XmlEnum("2")]
    Q = 2
  };

  /// <summary>
  /// EM ADC logical channel definitions. 
  /// Should match with test_nta_adc_logical_channel_values_t
  /// </summary>
  public enum EmAdcLogicalChannel : ushort
  {
    /// <summary>
    /// None
    /// </summary>
    [XmlEnum("0")]
    None = 0,

    /// <summary>
    /// VBAT
    /// </summary>
    [XmlEnum("1")]
    VBAT = 0x01,

    /// <summary>
    /// VBATFET
    /// </summary>
    [XmlEnum("2")]
    VCHAR = 0x02,

    /// <summary>
    /// BatCurrent
    /// </summary>
    [XmlEnum("3")]
    ICHAR = 0x03,

    /// <summary>
    /// BatId
    /// </summary>
    [XmlEnum("4")]
    BSI = 0x04,

    /// <summary>
    /// BatTemperature
    /// </summary>
    [XmlEnum("5")]
    BTEMP = 0x05,

    /// <summary>
    /// PATemp_1
    /// </summary>
    [XmlEnum("0x09")]
    PATEMP = 0x09,

    /// <summary>
    /// BtrfovtgSense
    /// </summary>
    [XmlEnum("0x0A")]
    RFBOM = 0x0a,

    // PA drain current
    [XmlEnum("0x0e")]
    IBAT = 0x0e, 

    // PA drain voltage
    [XmlEnum("0x13")]
    VBACK= 0x13,

    /// <summary>
    /// VBus
    /// </summary>
    [XmlEnum("0x19")]
    VBUS = 0x19,

    /// <summary>
    /// Vendor1
    /// </summary>
    [XmlEnum("0xc0")]
    VendorCh0 = 0xc0,

    /// <summary>
    /// Vendor2
    /// </summary>
    [XmlEnum("0xc1")]
    VendorCh1 = 0xc1,

    /// <summary>
    /// Vendor3
    /// </summary>
    [XmlEnum("0xc2")]
    VendorCh2 = 0xc2,

    /// <summary>
    /// Vendor4
    /// </summary>
    [XmlEnum("0xc3")]
    VendorCh3 = 0xc3,

    /// <summary>
    /// Vendor5
    /// </summary>
    [XmlEnum("0xc4")]
    VendorCh4 = 0xc4,

    /// <summary>
    /// Vendor6
    /// </summary>
    [XmlEnum("0xc5")]
    VendorCh5 = 0xc5,

    /// <summary>
    /// Vendor7
    /// </summary>
    [XmlEnum("0xc6")]
    VendorCh6 = 0xc6,

    /// <summary>
    /// Vendor8
    /// </summary>
    [XmlEnum("0xc7")]
    VendorCh7 = 0xc7,

    /// <summary>
    /// Vendor9
    /// </summary>
    [XmlEnum("0xc8")]
    VendorCh8 = 0xc8,

    /// <summary>
    /// Vendor10
    /// </summary>
    [XmlEnum("0xc9")]
    VendorCh9 = 0xc9,

    /// <summary>
    /// Vendor11
    /// </summary>
    [XmlEnum("0xca")]
    VendorCh10 = 0xca,

    /// <summary>
    /// Vendor12
    /// </summary>
    [XmlEnum("0xcb")]
    VendorCh11 = 0xcb,

    /// <summary>
    /// Vendor13
    /// </summary>
    [XmlEnum("0xcc")]
    VendorCh12 = 0xcc,

    /// <summary>
    /// Vendor14
    /// </summary>
    [XmlEnum("0xcd")]
    VendorCh13 = 0xcd,

    /// <summary>
    /// Vendor15
    /// </summary>
    [XmlEnum("0xce")]
    VendorCh14 = 0xce,

    /// <summary>
    /// Vendor16
    /// </summary>
    [XmlEnum("0xcf")]
    VendorCh15 = 0xcf,

    /// <summary>
    /// Wireless charger detect
    /// </summary>
    [XmlEnum("0xd0")]
    WirelessChargerDetect = 0xd0,

    /// <summary>
    /// Main cal channel
    /// </summary>
    [XmlEnum("0xfe")]
    MainCal = 0xfe,

    /// <summary>
    /// BB11 total usage current with external power
    /// </summary>
    [XmlEnum("0xd1")]
    EmBb11UsageTotalExtPwr = 0xd1
  }

  /// <summary>
  /// RF signal path selection
  /// </summary>
  public enum RFSignalPath : ushort
  {
    /// <summary>
    /// Main path
    /// </summary>
    [XmlEnum("0")]
    MainPath = 0,

    /// <summary>
    /// Diversity path
    /// </summary>
    [XmlEnum("1")]
    DiversityPath = 1,


    /// <summary>
    /// Main path 2
    /// </summary>
    [XmlEnum("2")]
    MainPath_2 = 2,

    /// <summary>
    /// Diversity path 2
    /// </summary>
    [XmlEnum("3")]
    DiversityPath_2 = 3
  };

  /// <summary>
  /// Defines test case sets the mode of the DPD unit
  /// which provides the successive approximation step sizes
  /// </summary>
  [Flags]
  public enum ProxCalibPointType : ushort
  {
    /// <summary>
    /// Near object - with Reflector. Corresponds to MSN_NPI_PROXIMITY_REFLECTOR_ON
    /// </summary>
    TEST_NTA_SENSOR_PROXIMITY_REFLECTOR_ON = 0x0001,

    /// <summary>
    /// Far object - no reflector. Corresponds to MSN_NPI_PROXIMITY_REFLECTOR_OFF
    /// </summary>
    TEST_NTA_SENSOR_PROXIMITY_REFLECTOR_OFF = 0x0002
  }

  /// <summary>
  /// LTE modulation schemes
  /// </summary>
  public enum LteModulation : ushort
  {
    /// <summary>
    /// QPSK
    /// </summary>
    [XmlEnum("0")]
    Qpsk = 0,

    /// <summary>
    /// QAM16
    /// </summary>
    [XmlEnum("1")]
    Qam16 = 1,

    /// <summary>
    /// QAM64
    /// </summary>
    [XmlEnum("2")]
    Qam64 = 2
  };

  /// <summary>
  /// LTE network signalling value (NS)
  /// </summary>
  public enum LteNetworkSignalValueEnum : ushort
  {
    /// <summary>
    /// NS 1
    /// </summary>
    [XmlEnum("1")]
    NS1 = 1,

    /// <summary>
    /// NS 2
    /// </summary>
    [XmlEnum("2")]
    NS2 = 2,

    /// <summary>
    /// NS 3
    /// </summary>
    [XmlEnum("3")]
    NS3 = 3,

    /// <summary>
    /// NS 4
    /// </summary>
    [XmlEnum("4")]
    NS4 = 4,

    /// <summary>
    /// NS 5
    /// </summary>
    [XmlEnum("5")]
    NS5 = 5,

    /// <summary>
    /// NS 6
    /// </summary>
    [XmlEnum("6")]
    NS6 = 6,

    /// <summary>
    /// NS 7
    /// </summary>
    [XmlEnum("7")]
    NS7 = 7,

    /// <summary>
    /// NS 8
    /// </summary>
    [XmlEnum("8")]
    NS8 = 8,

    /// <summary>
    /// NS 9
    /// </summary>
    [XmlEnum("9")]
    NS9 = 9,

    /// <summary>
    /// NS 10
    /// </summary>
    [XmlEnum("10")]
    NS10 = 10,

    /// <summary>
    /// NS 11
    /// </summary>
    [XmlEnum("11")]
    NS11 = 11,

    /// <summary>
    /// NS 12
    /// </summary>
    [XmlEnum("12")]
    NS12 = 12,

    /// <summary>
    /// NS 13
    /// </summary>
    [XmlEnum("13")]
    NS13 = 13,

    /// <summary>
    /// NS 14
    /// </summary>
    [XmlEnum("14")]
    NS14 = 14,

    /// <summary>
    /// NS 15
    /// </summary>
    [XmlEnum("15")]
    NS15 = 15
  };

  /// <summary>
  /// LTE RF band enumeration
  /// </summary>
  /// <remarks>ie Test_NTA_LTE_BAND1 = 0</remarks>
  public enum LteBand : ushort
  {
    /// <summary>
    /// Band 1
    /// </summary>
    [XmlEnum("0")]
    Band1 = 0,

    /// <summary>
    /// Band 2
    /// </summary>
    [XmlEnum("1")]
    Band2 = 1,

    /// <summary>
    /// Band 3
    /// </summary>
    [XmlEnum("2")]
    Band3 = 2,

    /// <summary>
    /// Band 4
    /// </summary>
    [XmlEnum("3")]
    Band4 = 3,

    /// <summary>
    /// Band 5
    /// </summary>
    [XmlEnum("4")]
    Band5 = 4,

    /// <summary>
    /// Band 6
    /// </summary>
    [XmlEnum("5")]
    Band6 = 5,

    /// <summary>
    /// Band 7
    /// </summary>
    [XmlEnum("6")]
    Band7 = 6,

    /// <summary>
    /// Band 8
    /// </summary>
    [XmlEnum("7")]
    Band8 = 7,

    /// <summary>
    /// Band 9
    /// </summary>
    [XmlEnum("8")]
    Band9 = 8,

    /// <summary>
    /// Band 10
    /// </summary>
    [XmlEnum("9")]
    Band10 = 9,

    /// <summary>
    /// Band 11
    /// </summary>
    [XmlEnum("10")]
    Band11 = 10,

    /// <summary>
    /// Band 12
    /// </summary>
    [XmlEnum("11")]
    Band12 = 11,

    /// <summary>
    /// Band 13
    /// </summary>
    [XmlEnum("12")]
    Band13 = 12,

    /// <summary>
    /// Band 14
    /// </summary>
    [XmlEnum("13")]
    Band14 = 13,

    /// <summary>
    /// Band 17
    /// </summary>
    [XmlEnum("16")]
    Band17 = 16,

    /// <summary>
    /// Band 18
    /// </summary>
    [XmlEnum("17")]
    Band18 = 17,

    /// <summary>
    /// Band 19
    /// </summary>
    [XmlEnum("18")]
    Band19 = 18,

    /// <summary>
    /// Band 20
    /// </summary>
    [XmlEnum("19")]
    Band20 = 19,

    /// <summary>
    /// Band 21
    /// </summary>
    [XmlEnum("20")]
    Band21 = 20,

    /// <summary>
    /// Band 22
    /// </summary>
    [XmlEnum("21")]
    Band22 = 21,

    /// <summary>
    /// Band 23
    /// </summary>
    [XmlEnum("22")]
    Band23 = 22,

    /// <summary>
    /// Band 24
    /// </summary>
    [XmlEnum("23")]
    Band24 = 23,

    /// <summary>
    /// Band 25
    /// </summary>
    [XmlEnum("24")]
    Band25 = 24,

    /// <summary>
    /// Band 26
    /// </summary>
    [XmlEnum("25")]
    Band26 = 25,

    /// <summary>
    /// Band 27
    /// </summary>
    [XmlEnum("26")]
    Band27 = 26,

    /// <summary>
    /// Band 28
    /// </summary>
    [XmlEnum("27")]
    Band28 = 27,

    /// <summary>
    /// Band 29
    /// </summary>
    [XmlEnum("28")]
    Band29 = 28,

    /// <summary>
    /// Band 30
    /// </summary>
    [XmlEnum("29")]
    Band30 = 29,

    /// <summary>
    /// Band 31
    /// </summary>
    [XmlEnum("30")]
    Band31 = 30,

    /// <summary>
    /// Band 33
    /// </summary>
    [XmlEnum("32")]
    Band33 = 32,

    /// <summary>
    /// Band 34
    /// </summary>
    [XmlEnum("33")]
    Band34 = 33,

    /// <summary>
    /// Band 35
    /// </summary>
    [XmlEnum("34")]
    Band35 = 34,

    /// <summary>
    /// Band 36
    /// </summary>
    [XmlEnum("35")]
    Band36 = 35,

    /// <summary>
    /// Band 37
    /// </summary>
    [XmlEnum("36")]
    Band37 = 36,

    /// <summary>
    /// Band 38
    /// </summary>
    [XmlEnum("37")]
    Band38 = 37,

    /// <summary>
    /// Band 39
    /// </summary>
    [XmlEnum("38")]
    Band39 = 38,

    /// <summary>
    /// Band 40
    /// </summary>
    [XmlEnum("39")]
    Band40 = 39,

    /// <summary>
    /// Band 41
    /// </summary>
    [XmlEnum("40")]
    Band41 = 40,

    /// <summary>
    /// Band 42
    /// </summary>
    [XmlEnum("41")]
    Band42 = 41,

    /// <summary>
    /// Band 43
    /// </summary>
    [XmlEnum("42")]
    Band43 = 42,

    /// <summary>
    /// Band 44
    /// </summary>
    [XmlEnum("43")]
    Band44 = 43,
  };

  /// <summary>
  /// LTE channel (EARFCN) ranges per band
  /// </summary>
  public struct LteChannels
  {
    /// <summary>
    /// Each band has an inclusive Minimum and Maximum. Names use the real band number, while
    /// LteBand values are the band number minus one (Band17 = 16), so convert before looking up a
    /// range. Bands 15, 16 and 32 have no entry here, just as they have none in LteBand.
    /// </summary>
    public enum FddBand1
    {
      /// <summary>
      /// 18599 - 18000 + 1 = 600 channels. Bands 1 to 11 follow one another with no gap, each
      /// starting one above the previous Maximum.
      /// </summary>
      Minimum = 18000,
      Maximum = 18599
    }

    public enum FddBand2
    {
      Minimum = 18600,
      Maximum = 19199
    }

    public enum FddBand3
    {
      /// <summary>
      /// 750 channels, the widest of bands 1 to 11.
      /// </summary>
      Minimum = 19200,
      Maximum = 19949
    }

    public enum FddBand4
    {
      Minimum = 19950,
      Maximum = 20399
    }

    public enum FddBand5
    {
      Minimum = 20400,
      Maximum = 20649
    }

    public enum FddBand6
    {
      /// <summary>
      /// Only 100 channels. It starts at 20650, one above the band 5 Maximum, so the two ranges do
      /// not overlap.
      /// </summary>
      Minimum = 20650,
      Maximum = 20749
    }

    public enum FddBand7
    {
      Minimum = 20750,
      Maximum = 21449
    }

    public enum FddBand8
    {
      Minimum = 21450,
      Maximum = 21799
    }

    public enum FddBand9
    {
      Minimum = 21800,
      Maximum = 22149
    }

    public enum FddBand10
    {
      Minimum = 22150,
      Maximum = 22749
    }

    public enum FddBand11
    {
      Minimum = 22750,
      Maximum = 22949
    }

    public enum FddBand12
    {
      /// <summary>
      /// 22950 to 22999 falls between band 11 and band 12 and belongs to no band here, so a value
      /// can pass a global minimum and maximum test and still match no range.
      /// </summary>
      Minimum = 23000,
      Maximum = 23179
    }

    public enum FddBand13
    {
      Minimum = 23180,
      Maximum = 23279
    }

    public enum FddBand14
    {
      Minimum = 23280,
      Maximum = 23379
    }

    /// <summary>
    /// 23380 to 23729 lies between band 14 and band 17 and matches no band.
    /// </summary>
    public enum FddBand17
    {
      Minimum = 23730,
      Maximum = 23849
    }

    public enum FddBand18
    {
      Minimum = 23850,
      Maximum = 23999
    }

    public enum FddBand19
    {
      Minimum = 24000,
      Maximum = 24149
    }

    public enum FddBand20
    {
      Minimum = 24150,
      Maximum = 24449
    }

    public enum FddBand21
    {
      Minimum = 24450,
      Maximum = 24599
    }

    public enum FddBand22
    {
      /// <summary>
      /// 800 channels, the widest FDD range listed.
      /// </summary>
      Minimum = 24600,
      Maximum = 25399
    }

    public enum FddBand23
    {
      /// <summary>
      /// 25400 to 25499 lies between band 22 and band 23 and matches no band.
      /// </summary>
      Minimum = 25500,
      Maximum = 25699
    }

    public enum FddBand24
    {
      Minimum = 25700,
      Maximum = 26039
    }

    public enum FddBand25
    {
      Minimum = 26040,
      Maximum = 26689
    }

    public enum FddBand26
    {
      Minimum = 26690,
      Maximum = 27039
    }

    public enum FddBand27
    {
      Minimum = 27040,
      Maximum = 27209
    }

    public enum FddBand28
    {
      Minimum = 27210,
      Maximum = 27659
    }

    public enum FddBand29
    {
      /// <summary>
      /// This is the only range below 18000, and it is smaller than band 1. The ranges are
      /// therefore not in ascending order of band number, and a search that assumes they are will
      /// miss band 29. Count: 110 channels.
      /// </summary>
      Minimum = 9660,
      Maximum = 9769
    }

    public enum FddBand30
    {
      /// <summary>
      /// Starts one above the band 28 Maximum. Numerically, band 30 follows band 28 and band 29
      /// sits far below both.
      /// </summary>
      Minimum = 27660,
      Maximum = 27759
    }

    public enum FddBand31
    {
      /// <summary>
      /// Only 50 channels, and the highest FDD value is 27809. Every TDD range starts at 36000 or
      /// higher, so any value from 27810 to 35999 matches no band.
      /// </summary>
      Minimum = 27760,
      Maximum = 27809
    }

    /// <summary>
    /// TDD bands 33 to 44 form one unbroken run from 36000 to 46589, each starting one above the
    /// previous Maximum. The top value still fits in a ushort.
    /// </summary>
    public enum TddBand33
    {
      Minimum = 36000,
      Maximum = 36199
    }

    public enum TddBand34
    {
      Minimum = 36200,
      Maximum = 36349
    }

    public enum TddBand35
    {
      Minimum = 36350,
      Maximum = 36949
    }

    public enum TddBand36
    {
      Minimum = 36950,
      Maximum = 37549
    }

    public enum TddBand37
    {
      Minimum = 37550,
      Maximum = 37749
    }

    public enum TddBand38
    {
      Minimum = 37750,
      Maximum = 38249
    }

    public enum TddBand39
    {
      Minimum = 38250,
      Maximum = 38649
    }

    public enum TddBand40
    {
      Minimum = 38650,
      Maximum = 39649
    }

    public enum TddBand41
    {
      /// <summary>
      /// 41589 - 39650 + 1 = 1940 channels.
      /// </summary>
      Minimum = 39650,
      Maximum = 41589
    }

    public enum TddBand42
    {
      /// <summary>
      /// 2000 channels, the same width as band 43.
      /// </summary>
      Minimum = 41590,
      Maximum = 43589
    }

    public enum TddBand43
    {
      Minimum = 43590,
      Maximum = 45589
    }

    public enum TddBand44
    {
      /// <summary>
      /// 1000 channels, ending at 46589, the highest value in this struct.
      /// </summary>
      Minimum = 45590,
      Maximum = 46589
    }
  }

  /// <summary>
  /// LTE protocol
  /// </summary>
  public enum LteProtocol : ushort
  {
    /// <summary>
    /// FDD
    /// </summary>
    [XmlEnum("0")]
    FDD = 0,

    /// <summary>
    /// TDD
    /// </summary>
    [XmlEnum("1")]
    TDD = 1
  }

  /// <summary>
  /// FMRadio Mode
  /// </summary>
  public enum FMRadioMode : ushort
  {
    /// <summary>
    /// This enum is not marked [Flags]: the values are separate modes compared by equality. Stereo
    /// is 0x0010 (16), not 2, so a value of 2 matches no member.
    /// </summary>
    test_nta_fm_radio_mode_auto = 0x0000,
    test_nta_fm_radio_mode_mono = 0x0001,
    test_nta_fm_radio_mode_stereo = 0x0010
  };

  /// <summary>
  /// FMRadio RF source
  /// </summary>
  public enum FMRadioRFSource : ushort
  {
    /// <summary>
    /// No XmlEnum attributes here, so XmlSerializer writes the member names rather than digits.
    /// </summary>
    ExternalAntenna = 0,
    InternalAntenna = 1
  };

  /// <summary>
  /// Defines test case sets the mode of the ALS unit
  /// which defines response test mode that user want to perform
  /// </summary>
  [Flags]
  public enum ALScalibPointType : ushort
  {
    /// <summary>
    /// Both points can be combined because the enum is marked [Flags]: VISIBLE_LIGHT |
    /// DarknessTable = 3 requests both. This member and DarknessTable have no XmlEnum, so XML
    /// output uses the member names.
    /// </summary>
    TEST_NTA_SENSOR_ALS_POINT_VISIBLE_LIGHT = 0x0001,

    /// <summary>
    /// Calibration point in darkness
    /// </summary>
    DarknessTable = 0x0002
  }

  /// <summary>
  /// Defines test case sets the mode of the Accelerometer unit
  /// which defines response test mode that user want to perform
  /// </summary>
  [Flags]
  public enum AccelerometerPointType : ushort
  {
    /// <summary>
    /// Flat pattern value.
    /// </summary>
    TEST_NTA_SENSOR_ACCELEROMETER_POINT_FLAT = 0x0001
  }

  /// <summary>
  /// Direction of the communications.
  /// </summary>
  public enum RfPath : ushort
  {
    /// <summary>
    /// Enable RF RX path.
    /// </summary>
    [XmlEnum("0")]
    EnableRXPath = 0,

    /// <summary>
    /// Enable RF TX path.
    /// </summary>
    [XmlEnum("1")]
    EnableTXPath = 1,

    /// <summary>
    /// Enable RF RX and TX path.
    /// </summary>
    [XmlEnum("2")]
    EnableBothRXTXPath = 2
  };

  /// <summary>
  /// Cdma2k protocol
  /// </summary>
  public enum CdmaProtocol : ushort
  {
    /// <summary>
    /// CDMA
    /// </summary>
    [XmlEnum("0")]
    CDMA = 0,

    /// <summary>
    /// CDMA2K
    /// </summary>
    [XmlEnum("1")]
    CDMA2K = 1
  }

  /// <summary>
  /// Cdma2k Radio
  /// </summary>
  public enum Cdma2kRadio : ushort
  {
    /// <summary>
    /// RC1
    /// </summary>
    RC1 = 1,

    /// <summary>
    /// RC2
    /// </summary>
    RC2,

    /// <summary>
    /// RC3
    /// </summary>
    RC3,

    /// <summary>
    /// RC4
    /// </summary>
    RC4
  }

  /// <summary>
  /// Cdma2k Band
  /// </summary>
  public enum Cdma2kBand : ushort
  {
    /// <summary>
    /// Cdma0
    /// </summary>
    [XmlEnum("0")]
    Cdma0 = 0,

    /// <summary>
    /// Cdma1
    /// </summary>
    [XmlEnum("1")]
    Cdma1,

    /// <summary>
    /// Cdma2
    /// </summary>
    [XmlEnum("2")]
    Cdma2,

    /// <summary>
    /// Cdma3
    /// </summary>
    [XmlEnum("3")]
    Cdma3,

    /// <summary>
    /// Cdma4
    /// </summary>
    [XmlEnum("4")]
    Cdma4,

    /// <summary>
    /// Cdma5
    /// </summary>
    [XmlEnum("5")]
    Cdma5,

    /// <summary>
    /// Cdma6
    /// </summary>
    [XmlEnum("6")]
    Cdma6,

    /// <summary>
    /// Cdma7
    /// </summary>
    [XmlEnum("7")]
    Cdma7,

    /// <summary>
    /// Cdma8
    /// </summary>
    [XmlEnum("8")]
    Cdma8,

    /// <summary>
    /// Cdma9
    /// </summary>
    [XmlEnum("9")]
    Cdma9,

    /// <summary>
    /// Cdma10
    /// </summary>
    [XmlEnum("10")]
    Cdma10,

    /// <summary>
    /// Cdma11
    /// </summary>
    [XmlEnum("11")]
    Cdma11,

    /// <summary>
    /// Cdma12
    /// </summary>
    [XmlEnum("12")]
    Cdma12,

    /// <summary>
    /// Cdma13
    /// </summary>
    [XmlEnum("13")]
    Cdma13,

    /// <summary>
    /// Cdma14
    /// </summary>
    [XmlEnum("14")]
    Cdma14,

    /// <summary>
    /// Cdma15
    /// </summary>
    [XmlEnum("15")]
    Cdma15,

    /// <summary>
    /// Cdma16
    /// </summary>
    [XmlEnum("16")]
    Cdma16,

    /// <summary>
    /// Cdma17
    /// </summary>
    [XmlEnum("17")]
    Cdma17,

    /// <summary>
    /// Cdma18
    /// </summary>
    [XmlEnum("18")]
    Cdma18,

    /// <summary>
    /// Cdma19
    /// </summary>
    [XmlEnum("19")]
    Cdma19,

    /// <summary>
    /// Cdma20
    /// </summary>
    [XmlEnum("20")]
    Cdma20,

    /// <summary>
    /// Cdma21
    /// </summary>
    [XmlEnum("21")]
    Cdma21,

    /// <summary>
    /// Dummy
    /// </summary>
    [XmlEnum("22")]
    Dummy

  }

  /// <summary>
  /// EmChargeMode
  /// </summary>
  public enum EmChargeMode : ushort
  {
    /// <summary>
    /// None
    /// </summary>
    [XmlEnum("0")]
    None = 0,

    /// <summary>
    /// ChargingOff
    /// </summary>
    [XmlEnum("1")]
    ChargingOff = 1,

    /// <summary>
    /// WallChargingOn
    /// </summary>
    [XmlEnum("2")]
    WallChargingOn = 2,

    /// <summary>
    /// USBLowPowerState
    /// </summary>
    [XmlEnum("3")]
    USBLowPowerState = 3,

    /// <summary>
    /// USBHighPowerState
    /// </summary>
    [XmlEnum("4")]
    USBHighPowerState = 4,

    /// <summary>
    /// USBUnlimitedPowerState
    /// </summary>
    [XmlEnum("5")]
    USBUnlimitedPowerState = 5,
    /// <summary>
    /// ChargingRecieverEnable
    /// </summary>
    [XmlEnum("6")]
    ChargingRecieverEnable = 6
  };

  /// <summary>
  /// This enum defines test case sets the mode of the LTE Modems unit
  /// which defines LTE duplex protocol that user want to perform.
  /// </summary>
  [Flags]
  public enum LteSubFrames : ushort
  {
    /// <summary>
    /// HasFlag(None) always returns true because every value contains zero, so test for no
    /// subframes with == None.
    /// </summary>
    None = 0x0000,
    /// <summary>
    /// Subframe n is bit n (SFn = 1 &lt;&lt; n); for example, SF4 = 1 &lt;&lt; 4 = 0x0010.
    /// </summary>
    SF0 = 0x0001,
    SF1 = 0x0002,
    SF2 = 0x0004,
    SF3 = 0x0008,
    SF4 = 0x0010,
    SF5 = 0x0020,
    SF6 = 0x0040,
    SF7 = 0x0080,
    SF8 = 0x0100,
    SF9 = 0x0200,
    /// <summary>
    /// Bits 0 to 9 set, one per subframe: 1 + 2 + ... + 512 = 1023 = 0x03FF. Bits 10 to 15 belong
    /// to no subframe.
    /// </summary>
    All = 0x03FF
  }

  /// <summary>
  /// GSM time slots as flags
  /// </summary>
  [Flags]
  public enum GsmTimeSlots : ushort
  {
    /// <summary>
    /// HasFlag(None) always returns true, so test for an empty slot set with == None.
    /// </summary>
    None = 0x0000,
    /// <summary>
    /// Timeslot n is bit n; for example, TS0 | TS3 = 0x0009 selects slots 0 and 3.
    /// </summary>
    TS0 = 0x0001,
    TS1 = 0x0002,
    TS2 = 0x0004,
    TS3 = 0x0008,
    TS4 = 0x0010,
    TS5 = 0x0020,
    TS6 = 0x0040,
    TS7 = 0x0080,
    /// <summary>
    /// Eight timeslots, bits 0 to 7: 0xFF = 255. The upper byte of the ushort is never used by any
    /// slot.
    /// </summary>
    All = 0x00FF
  }
  
  /// <summary>
  /// This enum defines test case sets the mode of the audio channel
  /// which defines needed audio channel that user want to set.
  /// </summary>
  [Flags]
  public enum AudioOutputChannel : ushort
  {
    /// <summary>
    /// None
    /// </summary>
    None = 0x0000,

    /// <summary>
    /// The earpiece
    /// </summary>
    Earpiece = 0x0001,

    /// <summary>
    /// The loud speaker, left channel 
    /// </summary>
    InternalHandsFreeL = 0x0002,

    /// <summary>
    /// The loud speaker, right channel 
    /// </summary>
    InternalHandsFreeR = 0x0004,

    /// <summary>
    /// The headset earpieces, left channel 
    /// </summary>
    HeadsetEarL = 0x0008,
        
    /// <summary>
    /// The headset earpieces, right channel 
    /// </summary>
    HeadsetEarR = 0x0010,

    /// <summary>
    /// The headset earpieces, left channel 
    /// </summary>
    HeadsetNAHJEarL = 0x0020,

    /// <summary>
    /// The headset earpieces, right channel 
    /// </summary>
    HeadsetNAHJEarR = 0x0040,

    /// <summary>
    /// The hearing aid coil
    /// </summary>
    HearingAidCoil = 0x0080
  };

  /// <summary>
  /// This enum defines test case sets the mode of the audio channel
  /// which defines needed audio channel that user want to set.
  /// </summary>
  [Flags]
  public enum AudioInputChannel : ushort
  {
    /// <summary>
    /// None
    /// </summary>
    None = 0x0000,

    /// <summary>
    /// The reference microphone
    /// </summary>
    RefMic = 0x0001,

    /// <summary>
    /// The headset microphone
    /// </summary>
    HeadsetMic = 0x0002,

    /// <summary>
    /// The headset microphone (NAHJ accessory)
    /// </summary>
    HeadsetNAHJMic = 0x0004,

    /// <summary>
    /// The error microphone
    /// </summary>
    ErrorMic = 0x0008,

    /// <summary>
    /// The microphone 1
    /// </summary>
    AuxMic1 = 0x0010,

    /// <summary>
    /// The microphone 2
    /// </summary>
    AuxMic2 = 0x0020,

    /// <summary>
    /// The microphone 3
    /// </summary>
    AuxMic3 = 0x0040,

    /// <summary>
    /// The microphone 4
    /// </summary>
    AuxMic4 = 0x0080,

    /// <summary>
    /// The microphone 5
    /// </summary>
    AuxMic5 = 0x0100,

    /// <summary>
    /// The microphone 6
    /// </summary>
    AuxMic6 = 0x0200,
  };

  /// <summary>
  /// This enum defines test case sets the mode of the audio file location
  /// of the response signal( store, playback etc.)
  /// </summary>
  [Flags]
  public enum AudioFileLocation : ushort
  {
    /// <summary>
    /// Store the audio signal to the file "temp.dat" of ARM debug folder
    /// </summary>
    TEST_NTA_AUDIO_TEMP_STORE = 0x0000,

    /// <summary>
    /// Play back the audio signal to a browsable file given in the request (n5 autolab)
    /// </summary>
    TEST_NTA_AUDIO_FILE = 0x0001,

    /// <summary>
    /// Store the audio signal to, or play it back from, the memory card
    /// </summary>
    Mmc = 0x0002
  };

  /// <summary>
  /// The audio channel. This is a combined bitmask of the desired input and output channels.
  /// </summary>
  [Flags]
  public enum AudioChannel : ushort
  {
    /// <summary>
    /// None
    /// </summary>
    None = 0x0000,

    /// <summary>
    /// Left channel
    /// </summary>
    LeftChannel = 0x0001,

    /// <summary>
    /// Right channel
    /// </summary>
    RightChannel = 0x0002,

    /// <summary>
    /// Both channels
    /// </summary>
    BothChannels = 0x0003
  }
}
