/*
 * Request sub-block that drives Lte TX with explicit DAC words per subframe. Band and channel go
 * to LteSubBlock, and this class adds the signal path, a subframe activity mask, a bandwidth code,
 * the resource block count and start, the cyclic prefix, the modulation, a data size and ten
 * ushort arrays, one per subframe 0 to 9. Only the full constructor checks consistency: dataSize
 * must be 1 or 2, and every array must hold exactly dataSize items. The property setters and the
 * parameterless constructor skip those checks, so a grid edit or an XmlSerializer load can leave
 * arrays that do not match DataSize.
 */
namespace Nokia.NtaBlockLibrary
{
    using Nokia.NtaBlockLibrary.UISupport;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteTXDacRequest : LteSubBlock, ISerializable
    {
        /// <summary>
        /// Flag mask of active subframes; it reaches XML only through SFActivityAsInt16.
        /// </summary>
        [NonSerialized()]
        private LteSubFrames sFActivity;
        private LteModulation modulation;
        /// <summary>
        /// Items per subframe array: 1 for one 16-bit word, 2 for a 32-bit value split over two
        /// words. It is 0 after the parameterless constructor.
        /// </summary>
        private ushort dataSize;
        private ushort bandwidth;
        private ushort resourceBlocks;
        private ushort resourceBlockStartIndex;
        private ushort cyclicPrefix;
        /// <summary>
        /// One DAC array per subframe, 0 to 9. Each is null until set and is kept by reference when
        /// assigned.
        /// </summary>
        private ushort[] sF_0_DAC;
        private ushort[] sF_1_DAC;

        private ushort[] sF_2_DAC;

        private ushort[] sF_3_DAC;

        private ushort[] sF_4_DAC;

        private ushort[] sF_5_DAC;

        private ushort[] sF_6_DAC;

        private ushort[] sF_7_DAC;

        private ushort[] sF_8_DAC;

        private ushort[] sF_9_DAC;

        private RFSignalPath rfSignalPath;

        /// <summary>
        /// Leaves every array null and DataSize at 0, values that the full constructor would
        /// reject.
        /// </summary>
        public LteTXDacRequest()
        {
        }

        private LteTXDacRequest(LteBand band, string channel) : base(band, channel)
        {
        }

        /// <summary>
        /// Checks run in order, dataSize first and then sF_0_DAC through sF_9_DAC. The first
        /// failure throws NtaBlockException before any property is assigned, so no partial object
        /// is returned. A null array throws NullReferenceException at its Length check instead. The
        /// caller's arrays are stored by reference, not copied, so later changes to them show
        /// through this object.
        /// </summary>
        public LteTXDacRequest(LteBand band, string channel, RFSignalPath rfSignalPath, LteSubFrames sFActivity, ushort bandWidth, ushort resourceBlocks, ushort resourceBlockIndex, ushort cyclicPrefix, LteModulation modulation, ushort dataSize, ushort[] sF_0_DAC, ushort[] sF_1_DAC, ushort[] sF_2_DAC, ushort[] sF_3_DAC, ushort[] sF_4_DAC, ushort[] sF_5_DAC, ushort[] sF_6_DAC, ushort[] sF_7_DAC, ushort[] sF_8_DAC, ushort[] sF_9_DAC) : base(band, channel)
        {
            // Only 1 and 2 pass; 0 and anything above 2 are rejected with a message naming the two
            // valid sizes.
            if ((dataSize < 1) || (dataSize > 2))
            {
                throw new NtaBlockException(string.Format("dataSize={0} not supported, valid values are 1=16bit, 2=32bit", dataSize));
            }
            // Example: with dataSize 2, an sF_0_DAC of length 2 passes here. An sF_1_DAC of length
            // 1 then throws "length=1 must be length=dataSize=2", and arrays 2 to 9 are never
            // checked.
            if (sF_0_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_0_DAC, length={0} must be length=dataSize={1}", sF_0_DAC.Length, dataSize));
            }
            if (sF_1_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_1_DAC, length={0} must be length=dataSize={1}", sF_1_DAC.Length, dataSize));
            }
            if (sF_2_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_2_DAC, length={0} must be length=dataSize={1}", sF_2_DAC.Length, dataSize));
            }
            if (sF_3_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_3_DAC, length={0} must be length=dataSize={1}", sF_3_DAC.Length, dataSize));
            }
            if (sF_4_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_4_DAC, length={0} must be length=dataSize={1}", sF_4_DAC.Length, dataSize));
            }
            if (sF_5_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_5_DAC, length={0} must be length=dataSize={1}", sF_5_DAC.Length, dataSize));
            }
            if (sF_6_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_6_DAC, length={0} must be length=dataSize={1}", sF_6_DAC.Length, dataSize));
            }
            if (sF_7_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_7_DAC, length={0} must be length=dataSize={1}", sF_7_DAC.Length, dataSize));
            }
            if (sF_8_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_8_DAC, length={0} must be length=dataSize={1}", sF_8_DAC.Length, dataSize));
            }
            if (sF_9_DAC.Length != dataSize)
            {
                throw new NtaBlockException(string.Format("Input parameter sF_9_DAC, length={0} must be length=dataSize={1}", sF_9_DAC.Length, dataSize));
            }
            // Parameter names differ from the properties: bandWidth sets Bandwidth, and
            // resourceBlockIndex sets ResourceBlockStartIndex.
            this.RFSignalPath = rfSignalPath;
            this.SFActivity = sFActivity;
            this.Bandwidth = bandWidth;
            this.ResourceBlocks = resourceBlocks;
            this.ResourceBlockStartIndex = resourceBlockIndex;
            this.CyclicPrefix = cyclicPrefix;
            this.Modulation = modulation;
            this.DataSize = dataSize;
            this.SF_0_DAC = sF_0_DAC;
            this.SF_1_DAC = sF_1_DAC;
            this.SF_2_DAC = sF_2_DAC;
            this.SF_3_DAC = sF_3_DAC;
            this.SF_4_DAC = sF_4_DAC;
            this.SF_5_DAC = sF_5_DAC;
            this.SF_6_DAC = sF_6_DAC;
            this.SF_7_DAC = sF_7_DAC;
            this.SF_8_DAC = sF_8_DAC;
            this.SF_9_DAC = sF_9_DAC;
        }

        /// <summary>
        /// PropertyOrder 0 puts the type tag first in the grid; the properties below follow from
        /// order 3.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LteTXDacRequest;
            }
        }

        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get
            {
                return this.rfSignalPath;
            }
            set
            {
                this.rfSignalPath = value;
            }
        }

        /// <summary>
        /// Edited as a flag set in the grid but kept out of XML; SFActivityAsInt16 carries the same
        /// bits there. Per the description, 0 means no subframe is active, while a response still
        /// comes back.
        /// </summary>
        [XmlIgnore()]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [PropertyOrder(4)]
        [Description("Activity in each time-slot as a mask representing all time-slots\r\n\nIf activity = 0 then no activity should be made for this frame but response will still be received")]
        public LteSubFrames SFActivity
        {
            get
            {
                return this.sFActivity;
            }
            set
            {
                this.sFActivity = value;
            }
        }

        /// <summary>
        /// Hidden twin of SFActivity, written as the XML element SFActivity. The getter casts the
        /// mask to short and the setter casts it back, so both views share one field.
        /// </summary>
        [Browsable(false)]
        [XmlElement("SFActivity")]
        public short SFActivityAsInt16
        {
            get
            {
                return ((short)(this.sFActivity));
            }
            set
            {
                this.sFActivity = ((LteSubFrames)(value));
            }
        }

        /// <summary>
        /// Stores the code, not MHz: 3 means 10 MHz per the description. Values above 5 are not
        /// rejected.
        /// </summary>
        [PropertyOrder(5)]
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        public ushort Bandwidth
        {
            get
            {
                return this.bandwidth;
            }
            set
            {
                this.bandwidth = value;
            }
        }

        /// <summary>
        /// Count and start index are independent ushorts; nothing here checks that start plus count
        /// fits the bandwidth.
        /// </summary>
        [Description("Number of resource blocks used\r\n\n")]
        [PropertyOrder(6)]
        public ushort ResourceBlocks
        {
            get
            {
                return this.resourceBlocks;
            }
            set
            {
                this.resourceBlocks = value;
            }
        }

        [Description("Start number of the resource blocks")]
        [PropertyOrder(7)]
        public ushort ResourceBlockStartIndex
        {
            get
            {
                return this.resourceBlockStartIndex;
            }
            set
            {
                this.resourceBlockStartIndex = value;
            }
        }

        /// <summary>
        /// Code 0 or 1 per the description; other values are stored without a check.
        /// </summary>
        [PropertyOrder(8)]
        [Description("Cyclic Prefix\r\n\n0 = Normal length\r\n1 = Extended length\r\n")]
        public ushort CyclicPrefix
        {
            get
            {
                return this.cyclicPrefix;
            }
            set
            {
                this.cyclicPrefix = value;
            }
        }

        /// <summary>
        /// Enum value stored as given, with no cross-check against the resource blocks or
        /// bandwidth.
        /// </summary>
        [PropertyOrder(9)]
        [Description("Modulation Type")]
        public LteModulation Modulation
        {
            get
            {
                return this.modulation;
            }
            set
            {
                this.modulation = value;
            }
        }

        /// <summary>
        /// Setting this neither resizes nor checks the SF arrays; only the full constructor ties
        /// the two together.
        /// </summary>
        [Description("Size of each sfx_control_code item 1=16bit, 2=32bit")]
        [PropertyOrder(10)]
        public ushort DataSize
        {
            get
            {
                return this.dataSize;
            }
            set
            {
                this.dataSize = value;
            }
        }

        /// <summary>
        /// Contents pass through unchanged and are edited with CustomArrayEditor. With DataSize 2
        /// the array holds two 16-bit words for one 32-bit item; with DataSize 1 it holds a single
        /// word.
        /// </summary>
        [Description("RF Chipset Vendor agreed content")]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [PropertyOrder(11)]
        public ushort[] SF_0_DAC
        {
            get
            {
                return this.sF_0_DAC;
            }
            set
            {
                this.sF_0_DAC = value;
            }
        }

        /// <summary>
        /// Same rules as SF_0_DAC: length should equal DataSize, which only the full constructor
        /// enforces.
        /// </summary>
        [Description("RF Chipset Vendor agreed content")]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [PropertyOrder(12)]
        public ushort[] SF_1_DAC
        {
            get
            {
                return this.sF_1_DAC;
            }
            set
            {
                this.sF_1_DAC = value;
            }
        }

        [PropertyOrder(13)]
        [Description("RF Chipset Vendor agreed content")]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        public ushort[] SF_2_DAC
        {
            get
            {
                return this.sF_2_DAC;
            }
            set
            {
                this.sF_2_DAC = value;
            }
        }

        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        [PropertyOrder(14)]
        public ushort[] SF_3_DAC
        {
            get
            {
                return this.sF_3_DAC;
            }
            set
            {
                this.sF_3_DAC = value;
            }
        }

        /// <summary>
        /// The setter stores the reference, so changing the array afterwards changes what this
        /// request holds.
        /// </summary>
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [PropertyOrder(15)]
        [Description("RF Chipset Vendor agreed content")]
        public ushort[] SF_4_DAC
        {
            get
            {
                return this.sF_4_DAC;
            }
            set
            {
                this.sF_4_DAC = value;
            }
        }

        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        [PropertyOrder(16)]
        public ushort[] SF_5_DAC
        {
            get
            {
                return this.sF_5_DAC;
            }
            set
            {
                this.sF_5_DAC = value;
            }
        }

        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [PropertyOrder(17)]
        [Description("RF Chipset Vendor agreed content")]
        public ushort[] SF_6_DAC
        {
            get
            {
                return this.sF_6_DAC;
            }
            set
            {
                this.sF_6_DAC = value;
            }
        }

        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [PropertyOrder(18)]
        [Description("RF Chipset Vendor agreed content")]
        public ushort[] SF_7_DAC
        {
            get
            {
                return this.sF_7_DAC;
            }
            set
            {
                this.sF_7_DAC = value;
            }
        }

        [PropertyOrder(19)]
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        public ushort[] SF_8_DAC
        {
            get
            {
                return this.sF_8_DAC;
            }
            set
            {
                this.sF_8_DAC = value;
            }
        }

        /// <summary>
        /// Last of the ten subframe arrays; like the others, its setter accepts any length,
        /// including null.
        /// </summary>
        [Editor(typeof(CustomArrayEditor), typeof(UITypeEditor))]
        [Description("RF Chipset Vendor agreed content")]
        [PropertyOrder(20)]
        public ushort[] SF_9_DAC
        {
            get
            {
                return this.sF_9_DAC;
            }
            set
            {
                this.sF_9_DAC = value;
            }
        }
    }
}
