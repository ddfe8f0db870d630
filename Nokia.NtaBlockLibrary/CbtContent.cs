using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{

    #region LtefddTXDacRequest (C:LTE B:0x6009)

    /// <summary>
    /// Launches a DAC TX related operation.
    /// The TX shutoff is reported as a TX STATUS event 
    /// once the TX schedule has been executed.
    ///
    /// Requirements:
    /// * Call Init must have been started when this block is executed 
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddTXDacRequest : LtefddSubBlock, ISerializable
    {
        #region private variables

        /// <summary>
        /// NonSerialized only affects field-based runtime serialization. XmlSerializer still reads
        /// and writes this value through the public RFSignalPath property.
        /// </summary>
        [NonSerialized]
        private RFSignalPath rfSignalPath;

        /// <summary>
        /// Specifies the duration of time for each of the TX steps.
        /// 
        /// Note: This is symbol based, hence for NB1 it is 500 ms and for WB1 it is 66.7 ms
        /// </summary>
        /// <para>
        /// Unit of measure: N (N * symbol block for UL slot, 1 symbol block for DL subframe) 
        /// Valid Range: [0;25]ms
        /// Resolution: e.g. N/bit
        /// </para>
        private ushort stepDuration;

        /// <summary>
        ///  Bandwidth
        /// 0 = 1.4 MHz
        /// 1 = 3 MHz
        /// 2 = 5 MHz
        /// 3 = 10 MHz
        /// 4 = 15 MHz
        /// 5 =  = 20 MHz
        /// </summary>
        private ushort bandwidth;

        /// <summary>
        /// Specifies the number of resource blocks to be use. 12 resource blocks defines reference signal.
        /// </summary>
        private ushort resourceBlocks;

        /// <summary>
        /// Specifies the start block number.
        /// </summary>
        private ushort resourceStartBlockIndex;

        /// <summary>
        /// Cyclic Prefix
        /// 0 = Normal length
        /// 1 = Extended length
        /// </summary>
        private ushort cyclicPrefix;

        /// <summary>
        /// Modulation Type
        /// </summary>
        private LteModulation modulation;

        /// <summary>
        /// RF Chip Vendor agreed content
        /// </summary>
        private ushort[] txControlData = new ushort[0];

        /// <summary>
        /// Size of each sfx_control_code item 1=16bit, 2=32bit  
        /// </summary>
        private ushort dataSize = 1;
        #endregion

        /// <summary>
        /// Empty constructor so item can be created in Nokia Call Processor.
        /// </summary>
        public LtefddTXDacRequest() { }

        /// <summary>
        /// Used only by the string-based constructor, so the band text is parsed to LteBand before
        /// base(band, channel) runs.
        /// </summary>
        private LtefddTXDacRequest(LteBand band, string channel)
            : base(band, channel) { }

        /// <summary>
        /// Constructor for use by NCP programmers.  Sets all properties to valid and necessary values.
        /// </summary>
        public LtefddTXDacRequest(  LteBand band
                                  , string channel
                                  , RFSignalPath rfSignalPath
                                  , ushort bandwidth
                                  , ushort resourceBlocks
                                  , ushort resourceBlockStartIndex
                                  , ushort cyclicPrefix
                                  , LteModulation modulation
                                  , ushort stepDuration
                                  , ushort dataSize
                                  , ushort[] txControlData)
                                  : base(band, channel)
        {
            // Values are stored exactly as given. The ranges and codes in the property
            // descriptions are not checked here.
            this.RFSignalPath = rfSignalPath;
            StepDuration = stepDuration;
            Bandwidth = bandwidth;
            ResourceBlocks = resourceBlocks;
            ResourceStartBlockIndex = resourceBlockStartIndex;
            CyclicPrefix = cyclicPrefix;
            Modulation = modulation;
            DataSize = dataSize;
            TxControlData = txControlData;

        }

        /// <summary>
        ///  Flat parameter list for non-UI constructors.  Requires conversion of string to modulation type
        /// </summary>
        /// <param name="band"></param>
        /// <param name="channel"></param>
        /// <param name="rfSignalPath"></param>
        /// <param name="bandwidth"></param>
        /// <param name="resourceBlocks"></param>
        /// <param name="resourceBlockStartIndex"></param>
        /// <param name="cyclicPrefix"></param>
        /// <param name="strModulation"></param>
        /// <param name="stepDuration"></param>
        /// <param name="dataSize"></param>
        /// <param name="txDataControl"></param>
        public LtefddTXDacRequest(string band
                                  , string channel
                                  , RFSignalPath rfSignalPath
                                  , ushort bandwidth
                                  , ushort resourceBlocks
                                  , ushort resourceBlockStartIndex
                                  , ushort cyclicPrefix
                                  , string strModulation
                                  , ushort stepDuration
                                  , ushort dataSize
                                  , ushort[] txDataControl)
                                  : this((LteBand)Enum.Parse(typeof(LteBand), band), channel)
        {
            // Enum.Parse in the constructor chain runs before this body. It is case-sensitive,
            // accepts numeric text, and throws ArgumentException for an unknown band name. Only
            // modulation conversion failures are wrapped in NtaBlockException.
            LteModulation lteModulation;
            try
            {
                lteModulation = StringConversions.ConvertToLteModulation(strModulation);
            }
            catch (ArgumentException e)
            {
                throw new NtaBlockException("String conversion failure", e);
            }
            // The parameter order matches the typed constructor. Positional callers must pass
            // resourceBlockStartIndex before cyclicPrefix, and stepDuration after the modulation.
            this.RFSignalPath = rfSignalPath;
            StepDuration = stepDuration;
            Bandwidth = bandwidth;
            ResourceBlocks = resourceBlocks;
            ResourceStartBlockIndex = resourceBlockStartIndex;
            CyclicPrefix = cyclicPrefix;
            Modulation = lteModulation;
            DataSize = dataSize;
            TxControlData = txDataControl;
        }


        /// <summary>
        /// The type of sub-block.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtefddTXDacRequest; }
        }

        /// <summary>
        /// RF Signal Path
        /// 0: MainPath
        /// 1: DiversityPath
        /// </summary>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        /// <summary>
        /// Bandwidth
        /// 0 = 1.4 MHz
        /// 1 = 3 MHz
        /// 2 = 5 MHz
        /// 3 = 10 MHz
        /// 4 = 15 MHz
        /// 5 =  = 20 MHz
        /// </summary>
        [Description("Bandwidth\r\n\n" +
                     "0 = 1.4 MHz\r\n" +
                     "1 = 3 MHz\r\n" +
                     "2 = 5 MHz\r\n" +
                     "3 = 10 MHz\r\n" +
                     "4 = 15 MHz\r\n" +
                     "5 =  = 20 MHz")]
        [PropertyOrder(4)]
        public ushort Bandwidth
        {
            get { return bandwidth; }
            set { bandwidth = value; }
        }

        /// <summary>
        /// Number of resource blocks used
        /// </summary>
        [Description("Number of resource blocks used\r\n\n")]
        [PropertyOrder(5)]
        public ushort ResourceBlocks
        {
            get { return resourceBlocks; }
            set { resourceBlocks = value; }
        }

        /// <summary>
        /// Start number of the resource blocks
        /// </summary>
        [Description("Start number of the resource blocks")]
        [PropertyOrder(6)]
        public ushort ResourceStartBlockIndex
        {
            get { return resourceStartBlockIndex; }
            set { resourceStartBlockIndex = value; }
        }

        /// <summary>
        /// Cyclic Prefix
        /// 0 = Normal length
        /// 1 = Extended length
        /// </summary>
        [Description("Cyclic Prefix\r\n\n" +
                     "0 = Normal length\r\n" +
                     "1 = Extended length\r\n")]
        [PropertyOrder(7)]
        public ushort CyclicPrefix
        {
            get { return cyclicPrefix; }
            set { cyclicPrefix = value; }
        }

        /// <summary>
        /// Modulation Type
        /// </summary>
        [Description("Modulation Type")]
        [PropertyOrder(8)]
        public LteModulation Modulation
        {
            get { return modulation; }
            set { modulation = value; }
        }



        /// <summary>
        /// Specifies the duration of time for each of the TX steps.
        /// </summary>
        /// <para>
        /// Unit of measure: N * 1 µs)
        /// Valid Range: [0;25]ms
        /// Resolution: e.g. 1 µs/bit
        /// </para>
        [PropertyOrder(9)]
        [Description("Specifies the duration of time for each of the TX steps.\r\n\n" +
                     "Unit of measure: N * 1 µs)\r\n" +
                     "Valid Range: [0;25]ms\r\n" +
                     "Resolution: e.g. 1 µs/bit")]
        public ushort StepDuration
        {
            get { return stepDuration; }
            // At 1 µs per bit, 25 ms is 25000. The ushort can hold up to 65535, which is 65.535
            // ms.
            set { stepDuration = value; }
        }


        /// <summary>
        /// Size of each sfx_control_code item 1=16bit, 2=32bit  
        /// </summary>
        [PropertyOrder(10)]
        [Description("Size of each sfx_control_code item 1=16bit, 2=32bit")]
        public ushort DataSize
        {
            get { return dataSize; }
            // Gives the number of TxControlData entries per step. Setting it to 0 makes
            // NumberOfSteps report 0xFFFF and stops TxControlData from updating the editor count.
            set { dataSize = value; }
        }


        /// <summary>
        /// Number of steps to transmit
        /// </summary>
        [Description("Number of steps to transmit")]
        [PropertyOrder(11)]
        [Editor(typeof(DataLengthEditor), typeof(UITypeEditor))]
        public ushort NumberOfSteps
        {
            get
            {

                // Derived only, with no setter. For example, 12 entries with DataSize 2 give 6
                // steps. 7 entries with DataSize 2 return 0xFFFF, because they are not a whole
                // number of steps. DataSize 0 also returns 0xFFFF, which avoids dividing by zero.
                // A quotient above 65535 would wrap in the ushort cast.
                if (dataSize != 0)
                {
                    if (txControlData.Length % dataSize == 0)
                    {
                        return (ushort)(txControlData.Length / dataSize);
                    }
                    else
                        return 0xFFFF;
                }
                else
                    return 0xFFFF;
            }

        }

        /// <summary>
        /// RF Chipset Vendor agreed content
        /// </summary>
        [PropertyOrder(12)]
        [Description("RF Chipset Vendor agreed content")]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        public ushort[] TxControlData
        {
            get
            {
                // Reading this property has a side effect: it writes the step count into the
                // static DataLengthEditor.dataArrayCount, which all instances share. The last
                // instance read wins. The division here truncates, so 7 entries with DataSize 2
                // give 3 here, while NumberOfSteps reports 0xFFFF.
                if (dataSize != 0)
                    DataLengthEditor.dataArrayCount = (ushort)(txControlData.Length / dataSize);
                return txControlData;
            }
            // Assigning does not update the editor count; that changes only on the next read. Null
            // must not be assigned, because NumberOfSteps and the getter read Length. The field
            // starts as an empty array, so a new block reports 0 steps.
            set { txControlData = value; }
        }
    }

    #endregion




    #region LtefddRXSyncRequest(C:LTE B:0x600A)

    /// <summary>
    /// Configuration data to resychnchronize the receiver chains to current call with target RSRP.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXSyncRequest : LteSubBlockPoints
    {
        #region private variables
        private ushort timeout;
        #endregion

        /// <summary>
        /// Empty constructor so item can be created in Nokia Call Processor.
        /// </summary>
        public LtefddRXSyncRequest()
        {
        }

        ///<summary>
        /// Constructor for use by NCP programmers.  Sets all properties to valid and necessary values.
        ///</summary>
        public LtefddRXSyncRequest(ushort timeout, List<LteRXPoint> points)
                                    : base(points)
        {
            // The points go to the base class. Only Timeout is stored here.
            Timeout = timeout;
        }

        /// <summary>
        /// The type of sub-block.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtefddRXSyncRequest; }
        }

        ///<summary>
        /// Unit of measure: LTE Frametime
        /// Available range: [0, 655.36] s
        /// Resolution : 10ms/bit
        ///</summary>
        [PropertyOrder(10)]
        [Description("Unit of measure: LTE Frametime\r\n\n" +
                     "Available range: [0, 655.36] s" +
                     "Resolution : 10ms/bit")]
        public ushort Timeout
        {
            get { return timeout; }
            // The unit is 10 ms per bit. For example, 100 means 1 s, and the ushort maximum of
            // 65535 means 655.35 s.
            set { timeout = value; }
        }

    }

    #endregion




    #region BTTXDacResponse (C:BT B:0x3003)

    ///<summary>
    /// TxRssi measured.
    ///
    /// Note:
    /// Refer to "Measurement of Transmitter power" BT_title specification.
    /// ETSI EN 300 328 version 1.8.1
    /// TEST ITEM: 4.3.3
    /// 4.3.3.4.6.5 BT basic data rate
    ///
    /// Execution time:
    /// * 60 ms (type 1)
    /// </summary>
    public sealed class BTTXDacResponse : ResponseSubBlock
    {
        #region private variables
        private int detectedPower;
        #endregion

        /// <summary>
        /// Empty constructor so item can be created in Nokia Call Processor.
        /// </summary>
        public BTTXDacResponse() { }

        /// <summary>
        /// Passes status and info to the base class and leaves DetectedPower at 0.
        /// </summary>
        public BTTXDacResponse(int status, int info)
            : base(status, info) { }

        ///<summary>
        /// Constructor for use by NCP programmers.  Sets all properties to valid and necessary values.
        ///</summary>
        public BTTXDacResponse(int detectedPower)
        {
            // Uses the implicit parameterless base constructor, so status and info keep whatever
            // defaults that constructor sets.
            DetectedPower = detectedPower;
        }

        /// <summary>
        /// The type of sub-block.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.BTTXDacResponse; }
        }


        /// <summary>
        /// Power in dBm
        /// Resolution: 0.1 dBm per bit.
        /// Accuracy: +/-3dB
        /// Range: [-100, 30] dBm.
        /// </summary>
        public int DetectedPower
        {
            // The unit is 0.1 dBm per bit. For example, -235 means -23.5 dBm, and the stated
            // [-100, 30] dBm range is [-1000, 300] in raw units.
            get { return detectedPower; }
            set { detectedPower = value; }
        }

    }

    #endregion





    #region WcdmaCallInitResponse (C:WCDMA B:0x5001)

    ///<summary>
    /// Response of WCDMA call initialisation.
    ///</summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class WcdmaCallInitResponse : ResponseSubBlock
    {
        #region private variables
        private WcdmaBand rfBand;
        private ushort downlinkChannel;
        #endregion

        /// <summary>
        /// Empty constructor so item can be created in Nokia Call Processor.
        /// </summary>
        public WcdmaCallInitResponse()
        {
        }

        /// <summary>
        /// Status/info counterpart for derived classes. Band and channel keep their defaults.
        /// </summary>
        protected WcdmaCallInitResponse(int status, int info) : base(status, info) { }

        ///<summary>
        /// Constructor for use by NCP programmers.  Sets all properties to valid and necessary values.
        ///</summary>
        public WcdmaCallInitResponse(WcdmaBand rfBand, ushort downlinkChannel)
        {
            // Like the BT response, this constructor leaves status and info at the base defaults.
            RFBand = rfBand;
            DownlinkChannel = downlinkChannel;
        }

        /// <summary>
        /// The type of sub-block.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Since the class is abstract, only derived types are created. They all report
            // WcdmaCallInitResponse unless they override this property again.
            get { return SubBlockType.WcdmaCallInitResponse; }
        }


        ///<summary>
        /// Band
        /// 0=band_I, 1=band_II, 2=band_III, …
        ///</summary>
        [Description("Band\r\n\n" +
                     "0=band_I, 1=band_II, 2=band_III, …\r\n")]
        [PropertyOrder(10)]
        public WcdmaBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }

        /// <summary>
        /// ETSI channel
        ///
        /// 3gpp uarfcn
        ///</summary>
        [Description("ETSI channel\r\n\n" +
                     "3gpp uarfcn\r\n")]
        [PropertyOrder(20)]
        public ushort DownlinkChannel
        {
            get { return downlinkChannel; }
            // Numeric, unlike the string channels of request sub-blocks, so the name lookup in
            // BlockSequence.SetChannels never applies to it.
            set { downlinkChannel = value; }
        }

    }

    #endregion

}
