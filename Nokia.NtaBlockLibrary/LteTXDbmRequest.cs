/*
 * Describes an LTE transmit request at set dBm levels. It holds the signal path, active subframes,
 * modulation, bandwidth code, resource-block allocation, cyclic prefix, and a separate Q8 power
 * for each of the ten subframes Sf0 to Sf9. The long public constructor forwards band and channel
 * to LteSubBlock and then writes every other value through its property; since each setter here is
 * a plain assignment, the order of those steps has no effect. For XML, the SFActivity flags are
 * written through SFActivityAsInt16 instead of the enum property.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public sealed class LteTXDbmRequest : LteSubBlock, ISerializable
    {
        #region | member variable |
        /// <summary>
        /// NonSerialized keeps this field out of runtime binary serialization.
        /// </summary>
        [NonSerializedAttribute]
        private ushort dataSize;
        private LteModulation modulation;
        private ushort resourceBlocks;
        private ushort resourceBlockStartIndex;
        private ushort cyclicPrefix;
        private short sf0Power;
        private short sf1Power;
        private short sf2Power;
        private short sf3Power;
        private short sf4Power;
        private short sf5Power;
        private short sf6Power;
        private short sf7Power;
        private short sf8Power;
        private short sf9Power;
        private LteSubFrames sFActivity;
        /// <summary>
        /// Stored as short although the constructor takes ushort; the bandwidth codes 0 to 5 fit
        /// either way.
        /// </summary>
        private short bandwidth;
        private RFSignalPath rfSignalPath;
        #endregion

        #region | constructor |
        public LteTXDbmRequest()
			: base()
		{}

        /// <summary>
        /// Private, so callers outside this class must use the parameterless or the full
        /// constructor.
        /// </summary>
        private LteTXDbmRequest(LteBand rfBand, string channel) : base (rfBand,channel)
		{}
		
		public LteTXDbmRequest(LteBand rfBand, string channel, 
			RFSignalPath rfSignalPath,
			LteSubFrames sFActivity,
			LteModulation modulation,
			ushort bandwidth,
			ushort resourceBlocks,
			ushort resourceBlockIndex,
			ushort cyclicPrefix,
			short sf0Power,
			short sf1Power,
			short sf2Power,
			short sf3Power,
			short sf4Power,
			short sf5Power,
			short sf6Power,
			short sf7Power,
			short sf8Power,
			short sf9Power)
            : base(rfBand, channel)
        {
			this.RFSignalPath = rfSignalPath;
			this.SFActivity=sFActivity;
			this.Modulation=modulation;
			// The ushort argument is narrowed unchecked, so values up to 32767 pass unchanged
			// while 40000 would become -25536.
			this.Bandwidth=(short)bandwidth;
			this.ResourceBlocks=resourceBlocks;
			// The parameter named resourceBlockIndex becomes ResourceBlockStartIndex, the first
			// resource block of the allocation.
			this.ResourceBlockStartIndex=resourceBlockIndex;
			this.CyclicPrefix=cyclicPrefix;
			this.Sf0Power=sf0Power;
			this.Sf1Power=sf1Power;
			this.Sf2Power=sf2Power;
			this.Sf3Power=sf3Power;
			this.Sf4Power=sf4Power;
			this.Sf5Power=sf5Power;
			this.Sf6Power=sf6Power;
			this.Sf7Power=sf7Power;
			this.Sf8Power=sf8Power;
			this.Sf9Power=sf9Power;
        }
        #endregion

        #region | overrides |
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LteTXDbmRequest;
            }
        }
        #endregion


        #region | Properties |		
		[PropertyOrder(3)]
		[Description("RF Signal Path\r\n" +
            "\n" +
            "0: MainPath\r\n" +
            "1: DiversityPath")]
		public RFSignalPath RFSignalPath
		{
			get
			{
				return this.rfSignalPath;
			}
			set
			{
				this.rfSignalPath=value;
			}
		}

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this enum directly; SFActivityAsInt16 carries
        /// the same bits under the element name SFActivity instead. FlagEnumUIEditor lets the grid
        /// set each subframe bit.
        /// </summary>
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Activity bit mask for each time-slots\r\n" +
			"\n" +
			"If activity = 0 then no activity should be made for this frame but response will still be received.")]
        [XmlIgnore]
        [PropertyOrder(4)]
		public LteSubFrames SFActivity
		{
			get
			{
				return this.sFActivity;
			}
			set
			{
				this.sFActivity=value;
			}
		}

        /// <summary>
        /// Hidden from the grid and meant for XML; it shares the sFActivity field, so setting
        /// either property changes the other.
        /// </summary>
        [XmlElement("SFActivity")]
        [Browsable(false)]
        public Int16 SFActivityAsInt16
        {
            get { return (Int16) this.sFActivity; }
            // The Int16 is first reinterpreted as UInt16, so -1 read from XML becomes 65535, with
            // all sixteen bits set, before the cast to LteSubFrames.
            set { this.sFActivity = (LteSubFrames)(UInt16)value; }
        }

        /// <summary>
        /// Holds a code, not MHz; the setter does not check it against the listed codes 0 to 5.
        /// </summary>
        [PropertyOrder(5)]
		[Description("Bandwidth\r\n" +
			"\n" +
			"0 = 1.4 MHz\r\n" +
			"1 = 3 MHz\r\n" +
			"2 = 5 MHz\r\n" +
			"3 = 10 MHz\r\n" +
			"4 = 15 MHz\r\n" +
			"5 =  = 20 MHz")]
		public short Bandwidth
		{
			get
			{
				return this.bandwidth;
			}
			set
			{
				this.bandwidth=value;
			}
		}

        /// <summary>
        /// Stored as given with no range check. Together with ResourceBlockStartIndex it sets the
        /// allocated span: 12 blocks starting at 6 cover blocks 6 to 17.
        /// </summary>
        [PropertyOrder(6)]
		[Description("Number of resource blocks used\r\n" +
			"\n" +
			"")]
		public ushort ResourceBlocks
		{
			get
			{
				return this.resourceBlocks;
			}
			set
			{
				this.resourceBlocks=value;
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
				this.resourceBlockStartIndex=value;
			}
		}

        /// <summary>
        /// Stored as a raw number; only 0 and 1 carry the listed meanings, and other values are not
        /// rejected here.
        /// </summary>
        [PropertyOrder(8)]
		[Description("Cyclic Prefix\r\n" +
			"\n" +
			"0 = Normal length\r\n" +
			"1 = Extended length\r\n")]
		public ushort CyclicPrefix
		{
			get
			{
				return this.cyclicPrefix;
			}
			set
			{
				this.cyclicPrefix=value;
			}
		}

        [Description("Modulation Type")]
        [PropertyOrder(9)]
		public LteModulation Modulation
		{
			get
			{
				return this.modulation;
			}
			set
			{
				this.modulation=value;
			}
		}

        /// <summary>
        /// Each SfNPower is the dBm value times 256 in a signed 16-bit word: 5120 means 20 dBm and
        /// -1280 means -5 dBm, and the Int16 limits give the -128 to 127.996 dBm range.
        /// </summary>
        [PropertyOrder(10)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
		[Description("Time-slot #0 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
		public short Sf0Power
		{
			get
			{
				return this.sf0Power;
			}
			set
			{
				this.sf0Power=value;
			}
		}

        /// <summary>
        /// Same Q8 encoding as Sf0Power, for subframe 1; Sf2Power through Sf9Power follow the same
        /// pattern for their subframes.
        /// </summary>
        [PropertyOrder(11)]
        [Description("Time-slot #1 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
		public short Sf1Power
		{
			get
			{
				return this.sf1Power;
			}
			set
			{
				this.sf1Power=value;
			}
		}

        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(12)]
		[Description("Time-slot #2 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
		public short Sf2Power
		{
			get
			{
				return this.sf2Power;
			}
			set
			{
				this.sf2Power=value;
			}
		}

        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(13)]
		[Description("Time-slot #3 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
		public short Sf3Power
		{
			get
			{
				return this.sf3Power;
			}
			set
			{
				this.sf3Power=value;
			}
		}

        [TypeConverter(typeof(Q8dBmTypeConverter))]
		[Description("Time-slot #4 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
        [PropertyOrder(14)]
		public short Sf4Power
		{
			get
			{
				return this.sf4Power;
			}
			set
			{
				this.sf4Power=value;
			}
		}

        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(15)]
		[Description("Time-slot #5 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
		public short Sf5Power
		{
			get
			{
				return this.sf5Power;
			}
			set
			{
				this.sf5Power=value;
			}
		}

        [PropertyOrder(16)]
		[Description("Time-slot #6 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
		public short Sf6Power
		{
			get
			{
				return this.sf6Power;
			}
			set
			{
				this.sf6Power=value;
			}
		}

        [PropertyOrder(17)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
		[Description("Time-slot #7 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
		public short Sf7Power
		{
			get
			{
				return this.sf7Power;
			}
			set
			{
				this.sf7Power=value;
			}
		}

        [TypeConverter(typeof(Q8dBmTypeConverter))]
		[Description("Time-slot #8 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
        [PropertyOrder(18)]
		public short Sf8Power
		{
			get
			{
				return this.sf8Power;
			}
			set
			{
				this.sf8Power=value;
			}
		}

        /// <summary>
        /// Subframe 9 is the last of ten. There is no array form, so code that loops over subframes
        /// must name each of the ten properties.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
		[Description("Time-slot #9 power dBm\r\n" +
			"\n" +
			"Interpreted value = value (Q8)\r\n" +
			"Available Range: [-128, 127.996] dBm\r\n" +
			"Resolution: 1/256 dBm/bit")]
        [PropertyOrder(19)]
		public short Sf9Power
		{
			get
			{
				return this.sf9Power;
			}
			set
			{
				this.sf9Power=value;
			}
		}
        #endregion
    }
}
