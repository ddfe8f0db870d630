/*
 * Holds the settings of one LTE TDD transmit request given as per-subframe power levels. These are
 * the signal path, the active-subframe mask, modulation, a bandwidth code, resource block count
 * and start, cyclic prefix, and ten signed Q8 power values in dBm, one per subframe 0 to 9. The
 * full constructor copies each argument into its property without checks, narrowing the bandwidth
 * from UInt16 to Int16; the parameterless and two-argument constructors leave these fields at
 * their defaults. The subframe mask is exposed both as a flags enum for the grid editor and as an
 * Int16 that XML serialization uses under the same element name.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Nokia.NtaBlockLibrary.UISupport;
using ArrayEditor = Nokia.NtaBlockLibrary.UISupport.CustomArrayEditor;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
	[TypeConverter(typeof(PropertySorter))]
 	public sealed class LtetddTXDbmRequest : LtetddSubBlock, ISerializable
	{
		/// <summary>
		/// The NonSerialized attribute covers only dataSize; every field below it, including the
		/// ten powers and the subframe mask, is unmarked.
		/// </summary>
		[NonSerialized]
		private UInt16 dataSize = 0;
		private LteModulation modulation;
        private UInt16 resourceBlocks;
        private UInt16 resourceBlockStartIndex;
        private UInt16 cyclicPrefix;
		/// <summary>
		/// Ten subframe powers, for subframes 0 to 9, each a raw signed Q8 value. The dBm value is
		/// the stored integer divided by 256, so 2560 is 10.0 dBm and -384 is -1.5 dBm.
		/// </summary>
		private Int16 sf0Power;
        private Int16 sf1Power;
        private Int16 sf2Power;
        private Int16 sf3Power;
        private Int16 sf4Power;
        private Int16 sf5Power;
        private Int16 sf6Power;
        private Int16 sf7Power;
        private Int16 sf8Power;
        private Int16 sf9Power;
		/// <summary>
		/// Bit mask of active subframes; this one field backs both RadioFrameActivity and
		/// RadioFrameActivityAsInt16.
		/// </summary>
		private LteSubFrames radioFrameActivity;
		/// <summary>
		/// Stored as Int16 although the constructor takes a UInt16, unlike the DAC request, which
		/// keeps bandwidth as UInt16.
		/// </summary>
		private Int16 bandwidth;
		private RFSignalPath rfSignalPath;

		/// <summary>
        /// Creates a new <see cref="LtetddTXDbmRequest" /> with <see cref="SubBlockType">SubBlockType</see>
        /// set to <see cref="SubBlockType.LtetddTXDbmRequest">SubBlockType.LtetddTXDbmRequest</see>.
		/// </summary>
        public LtetddTXDbmRequest() { }

		/// <summary>
		/// Internal use only: simplified constructor for processing SubBlockArray without the array entries (dataSize == 0).
		/// </summary>
		/// <param name="rfBand"></param>
		/// <param name="channel"></param>
		private LtetddTXDbmRequest(LteBand rfBand, string channel) : base(rfBand, channel) { }

		/// <summary>
		/// Creates a new <see cref="LtetddTXDbmRequest" /> with all the fields initialized.
		/// </summary>
		/// <param name="rfBand"></param>
		/// <param name="channel"></param>
		/// <param name="rfSignalPath"></param>
		/// <param name="radioFrameActivity"></param>
		/// <param name="modulation"></param>
		/// <param name="bandwidth"></param>
		/// <param name="resourceBlocks"></param>
		/// <param name="resourceBlockIndex"></param>
		/// <param name="cyclicPrefix"></param>
		/// <param name="sf0Power"></param>
		/// <param name="sf1Power"></param>
		/// <param name="sf2Power"></param>
		/// <param name="sf3Power"></param>
		/// <param name="sf4Power"></param>
		/// <param name="sf5Power"></param>
		/// <param name="sf6Power"></param>
		/// <param name="sf7Power"></param>
		/// <param name="sf8Power"></param>
		/// <param name="sf9Power"></param>
		public LtetddTXDbmRequest(LteBand rfBand, string channel, RFSignalPath rfSignalPath, LteSubFrames radioFrameActivity, LteModulation modulation, 
            UInt16 bandwidth, UInt16 resourceBlocks, UInt16 resourceBlockIndex, UInt16 cyclicPrefix, Int16 sf0Power, Int16 sf1Power, Int16 sf2Power,
            Int16 sf3Power, Int16 sf4Power, Int16 sf5Power, Int16 sf6Power, Int16 sf7Power, Int16 sf8Power, Int16 sf9Power)
            : base(rfBand, channel)
		{
			// Every argument goes through its property setter, and none of the setters check
			// ranges or combinations, so any values the caller passes are stored as given.
			this.RFSignalPath = rfSignalPath;
            this.RadioFrameActivity = radioFrameActivity;
            this.Modulation = modulation;
            // The cast narrows UInt16 to Int16. The listed codes 0 to 5 pass unchanged, while an
            // input of 40000 would be stored as 40000 - 65536 = -25536 in the default unchecked
            // context.
            this.Bandwidth = (Int16)bandwidth;
			this.ResourceBlocks = resourceBlocks;
			this.ResourceBlockStartIndex = resourceBlockIndex;
			this.CyclicPrefix = cyclicPrefix;
			// Powers are passed in raw Q8 form, not converted: to ask for 23 dBm a caller passes
			// 23 × 256 = 5888.
			this.Sf0Power = sf0Power;
			this.Sf1Power = sf1Power;
			this.Sf2Power = sf2Power;
			this.Sf3Power = sf3Power;
			this.Sf4Power = sf4Power;
			this.Sf5Power = sf5Power;
			this.Sf6Power = sf6Power;
			this.Sf7Power = sf7Power;
			this.Sf8Power = sf8Power;
            this.Sf9Power = sf9Power;
            
		}

		/// <summary>
		/// Gets the SubBlock Type field.
		/// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.LtetddTXDbmRequest; } }

		/// <summary>
		/// RF signal path
		/// </summary>
		[PropertyOrder(3)]
		[Description(@"RF Signal Path

0: MainPath
1: DiversityPath")]
		public RFSignalPath RFSignalPath
		{
			get { return rfSignalPath; }
			set { rfSignalPath = value; }
		}

		/// <summary>
		/// radioFrameActivity
		/// </summary>
		[XmlIgnore]
		[PropertyOrder(4)]
		[Description(@"Activity bit mask for each time-slots

If activity = 0 then no activity should be made for this frame but response will still be received.")]
		[Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
		public LteSubFrames RadioFrameActivity
		{
			get { return radioFrameActivity; }
			set { radioFrameActivity = value; }
		}

		/// <summary>
		/// Hidden from the grid and used for XML. With XmlIgnore on RadioFrameActivity, the
		/// serializer writes and reads the mask through this Int16 under the element name
		/// RadioFrameActivity.
		/// </summary>
		[Browsable(false)]
		[XmlElement("RadioFrameActivity")]
		public Int16 RadioFrameActivityAsInt16
		{
			// The UInt16 step keeps the bit pattern: a mask with only bit 15 set, 0x8000, is
			// written as -32768.
			get { return (Int16)((UInt16)radioFrameActivity); }
			// Reading -32768 back goes through UInt16 32768, restoring the same 0x8000 mask.
			set { radioFrameActivity = (LteSubFrames)((UInt16)value); }
		}
		
		/// <summary>
		/// Bandwidth
		/// </summary>
		[PropertyOrder(5)]
		[Description(@"Bandwidth

0 = 1.4 MHz
1 = 3 MHz
2 = 5 MHz
3 = 10 MHz
4 = 15 MHz
5 =  = 20 MHz")]
		public Int16 Bandwidth
		{
			// Returns the bandwidth code as stored; there is no check that it lies in the 0 to 5
			// range the description lists.
			get { return bandwidth; }
			set { bandwidth = value; }
		}

		/// <summary>
		/// resourceBlocks
		/// </summary>
		[PropertyOrder(6)]
		[Description(@"Number of resource blocks used

")]
		public UInt16 ResourceBlocks
		{
			// ResourceBlocks and ResourceBlockStartIndex are stored independently, with no check
			// that the blocks fit the selected bandwidth.
			get { return resourceBlocks; }
			set { resourceBlocks = value; }
		}
		
		/// <summary>
		/// Resource Block Start Index
		/// </summary>
		[PropertyOrder(7)]
		[Description("Start number of the resource blocks")]
		public UInt16 ResourceBlockStartIndex
		{
			get { return resourceBlockStartIndex; }
			set { resourceBlockStartIndex = value; }
		}

		/// <summary>
		/// Cyclic Prefix
		/// </summary>
		[PropertyOrder(8)]
		[Description(@"Cyclic Prefix

0 = Normal length
1 = Extended length
")]
		public UInt16 CyclicPrefix
		{
			get { return cyclicPrefix; }
			set { cyclicPrefix = value; }
		}
		
		/// <summary>
		/// LTE Modulation type
		/// </summary>
		[PropertyOrder(9)]
		[Description(@"Modulation Type")]
		public LteModulation Modulation
		{
			get { return modulation; }
			set { modulation = value; }
		}
		
		/// <summary>
		/// Time-slot #0 power
		/// </summary>
		[PropertyOrder(10)]
		[Description("Time-slot #0 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf0Power
		{
			// The field keeps the raw integer. Its full Int16 range, -32768 to 32767, spans
			// -128.000 to about 127.996 dBm, which is where the described range comes from.
			get { return sf0Power; }
			set { sf0Power = value; }
		}

		/// <summary>
		/// Time-slot #1 power
		/// </summary>
		[PropertyOrder(11)]
		[Description("Time-slot #1 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf1Power
		{
			get { return sf1Power; }
			set { sf1Power = value; }
		}

		/// <summary>
		/// Time-slot #2 power
		/// </summary>
		[PropertyOrder(12)]
		[Description("Time-slot #2 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf2Power
		{
			get { return sf2Power; }
			set { sf2Power = value; }
		}

		/// <summary>
		/// Time-slot #3 power
		/// </summary>
		[PropertyOrder(13)]
		[Description("Time-slot #3 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf3Power
		{
			get { return sf3Power; }
			set { sf3Power = value; }
		}

		/// <summary>
		/// Time-slot #4 power
		/// </summary>
		[PropertyOrder(14)]
		[Description("Time-slot #4 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf4Power
		{
			// Each subframe follows the same pattern: the setter stores the raw Q8 value with no
			// limit beyond what Int16 allows.
			get { return sf4Power; }
			set { sf4Power = value; }
		}

		/// <summary>
		/// Time-slot #5 power
		/// </summary>
		[PropertyOrder(15)]
		[Description("Time-slot #5 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf5Power
		{
			get { return sf5Power; }
			set { sf5Power = value; }
		}

		/// <summary>
		/// Time-slot #6 power
		/// </summary>
		[PropertyOrder(16)]
		[Description("Time-slot #6 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf6Power
		{
			get { return sf6Power; }
			set { sf6Power = value; }
		}

		/// <summary>
		/// Time-slot #7 power
		/// </summary>
		[PropertyOrder(17)]
		[Description("Time-slot #7 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf7Power
		{
			get { return sf7Power; }
			set { sf7Power = value; }
		}

		/// <summary>
		/// Time-slot #8 power
		/// </summary>
		[PropertyOrder(18)]
		[Description("Time-slot #8 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf8Power
		{
			get { return sf8Power; }
			set { sf8Power = value; }
		}

		/// <summary>
		/// Time-slot #9 power
		/// </summary>
		[PropertyOrder(19)]
		[Description("Time-slot #9 power dBm\r\n" +
			@"
Interpreted value = value (Q8)
Available Range: [-128, 127.996] dBm
Resolution: 1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 Sf9Power
		{
			// Each power is stored apart from RadioFrameActivity; nothing here clears or skips a
			// subframe's power when its mask bit is off.
			get { return sf9Power; }
			set { sf9Power = value; }
		}
	}
}
