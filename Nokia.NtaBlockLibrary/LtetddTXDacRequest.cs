/*
 * Holds the settings of one LTE TDD transmit request driven by raw DAC values. These are the
 * signal path, the active-subframe mask, bandwidth, resource block count and start, cyclic prefix,
 * modulation, and ten per-subframe DAC tables. The full constructor first checks that DataSize is
 * 1 or 2 and that each of the ten tables has exactly DataSize entries, and only then copies all
 * values in; the parameterless and two-argument constructors skip these checks. Properties carry
 * ordering, description and editor attributes for a property grid, and the subframe mask is
 * exposed twice so that XML serialization writes it as a signed 16-bit number.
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
	[Serializable]
	[TypeConverter(typeof(PropertySorter))]
 	public sealed class LtetddTXDacRequest : LtetddSubBlock, ISerializable
	{
		/// <summary>
		/// The NonSerialized attribute covers only radioFrameActivity, the field directly below it;
		/// the other fields are not marked.
		/// </summary>
		[NonSerialized]
		private LteSubFrames radioFrameActivity;
		private LteModulation modulation;
		/// <summary>
		/// Starts at 0, which the full constructor would reject, so an instance made with the
		/// parameterless or two-argument constructor reports DataSize 0 until it is set.
		/// </summary>
		private UInt16 dataSize = 0;
		private UInt16 bandwidth;
        private UInt16 resourceBlocks;
        private UInt16 resourceBlockStartIndex;
        private UInt16 cyclicPrefix;
		/// <summary>
		/// Ten DAC tables, one for each subframe index 0 to 9. They stay null unless the full
		/// constructor or a setter assigns them, and the full constructor only accepts tables whose
		/// length equals dataSize.
		/// </summary>
		private UInt16[] sF_0_DAC;
        private UInt16[] sF_1_DAC;
        private UInt16[] sF_2_DAC;
        private UInt16[] sF_3_DAC;
        private UInt16[] sF_4_DAC;
        private UInt16[] sF_5_DAC;
        private UInt16[] sF_6_DAC;
		private UInt16[] sF_7_DAC;
		private UInt16[] sF_8_DAC;
		private UInt16[] sF_9_DAC;
		private RFSignalPath rfSignalPath;

		/// <summary>
		/// Creates a new <see cref="LtetddTXDacRequest" /> with <see cref="SubBlockType">SubBlockType</see>
		/// set to <see cref="SubBlockType.LtetddTXDacRequest">SubBlockType.LtetddTXDacRequest</see>.
		/// </summary>
		public LtetddTXDacRequest() { }

		/// <summary>
		/// Internal use only: simplified constructor for processing SubBlockArray without the array entries (dataSize == 0).
		/// </summary>
		/// <param name="band"></param>
		/// <param name="channel"></param>
		private LtetddTXDacRequest(LteBand band, string channel) : base(band, channel) { }

		/// <summary>
		/// Creates a new <see cref="LtetddTXDacRequest" /> with all the fields initialized.
		/// </summary>
		/// <param name="band"></param>
		/// <param name="channel"></param>
		/// <param name="rfSignalPath"></param>
		/// <param name="radioFrameActivity"></param>
		/// <param name="bandwidth"></param>
		/// <param name="resourceBlocks"></param>
		/// <param name="resourceBlockIndex"></param>
		/// <param name="cyclicPrefix"></param>
		/// <param name="modulation"></param>
		/// <param name="dataSize"></param>
		/// <param name="sF_0_DAC"></param>
		/// <param name="sF_1_DAC"></param>
		/// <param name="sF_2_DAC"></param>
		/// <param name="sF_3_DAC"></param>
		/// <param name="sF_4_DAC"></param>
		/// <param name="sF_5_DAC"></param>
		/// <param name="sF_6_DAC"></param>
		/// <param name="sF_7_DAC"></param>
		/// <param name="sF_8_DAC"></param>
		/// <param name="sF_9_DAC"></param>
		public LtetddTXDacRequest(LteBand band, string channel, RFSignalPath rfSignalPath, LteSubFrames radioFrameActivity, UInt16 bandwidth, 
			UInt16 resourceBlocks, UInt16 resourceBlockIndex, UInt16 cyclicPrefix, LteModulation modulation, UInt16 dataSize, UInt16[] sF_0_DAC, 
			UInt16[] sF_1_DAC, UInt16[] sF_2_DAC, UInt16[] sF_3_DAC, UInt16[] sF_4_DAC, UInt16[] sF_5_DAC, UInt16[] sF_6_DAC, UInt16[] sF_7_DAC,
			UInt16[] sF_8_DAC, UInt16[] sF_9_DAC)
			: base(band, channel)
		{
			// Validation runs before any assignment. dataSize must be 1 or 2, so 0 or 3 throws
			// NtaBlockException with the offending value in the message.
			if (dataSize < 1 || dataSize > 2)				throw new NtaBlockException(string.Format("dataSize={0} not supported, valid values are 1=16bit, 2=32bit", dataSize));
			// Each table must hold exactly dataSize entries: with dataSize 2, a table of length 2
			// passes and one of length 1 or 3 throws, naming the table and both lengths. A null
			// table fails at its Length read instead, also before any field is set.
			if (sF_0_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_0_DAC, length={0} must be length=dataSize={1}", sF_0_DAC.Length, dataSize));
			if (sF_1_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_1_DAC, length={0} must be length=dataSize={1}", sF_1_DAC.Length, dataSize));
			if (sF_2_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_2_DAC, length={0} must be length=dataSize={1}", sF_2_DAC.Length, dataSize));
			if (sF_3_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_3_DAC, length={0} must be length=dataSize={1}", sF_3_DAC.Length, dataSize));
			if (sF_4_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_4_DAC, length={0} must be length=dataSize={1}", sF_4_DAC.Length, dataSize));
			if (sF_5_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_5_DAC, length={0} must be length=dataSize={1}", sF_5_DAC.Length, dataSize));
			if (sF_6_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_6_DAC, length={0} must be length=dataSize={1}", sF_6_DAC.Length, dataSize));
			if (sF_7_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_7_DAC, length={0} must be length=dataSize={1}", sF_7_DAC.Length, dataSize));
			if (sF_8_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_8_DAC, length={0} must be length=dataSize={1}", sF_8_DAC.Length, dataSize));
			if (sF_9_DAC.Length != dataSize)				throw new NtaBlockException(string.Format("Input parameter sF_9_DAC, length={0} must be length=dataSize={1}", sF_9_DAC.Length, dataSize));
			// Reached only when all eleven checks pass, so a rejected call stores none of the
			// values below; band and channel were already handled by the base constructor. Writing
			// the field directly here has the same effect as the plain RFSignalPath setter.
			this.rfSignalPath = rfSignalPath;
			this.RadioFrameActivity = radioFrameActivity;
			this.Bandwidth = bandwidth;
			this.ResourceBlocks = resourceBlocks;
			this.ResourceBlockStartIndex = resourceBlockIndex;
			this.CyclicPrefix = cyclicPrefix;
			this.Modulation = modulation;
			// DataSize is stored after the checks, so it agrees with the table lengths at
			// construction. Later setter calls can break that agreement, because no setter checks
			// it.
			this.DataSize = dataSize;
			// The tables are kept by reference, not copied, so changes the caller later makes to
			// the passed arrays show up in this request.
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
		/// Gets the SubBlock Type field.
		/// </summary>
		[PropertyOrder(0)]
		public override SubBlockType SubBlockType { get { return SubBlockType.LtetddTXDacRequest; } }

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
		[Description(@"Activity in each time-slot as a mask representing all time-slots

If activity = 0 then no activity should be made for this frame but response will still be received")]
		[Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
		public LteSubFrames RadioFrameActivity
		{
			get { return radioFrameActivity; }
			set { radioFrameActivity = value; }
		}

		/// <summary>
		/// Hidden from the property grid. Together with XmlIgnore on RadioFrameActivity, this makes
		/// the XML serializer write the subframe mask as a signed 16-bit number under the element
		/// name RadioFrameActivity.
		/// </summary>
		[Browsable(false)]
		[XmlElement("RadioFrameActivity")]
		public Int16 RadioFrameActivityAsInt16
		{
			// Goes through UInt16 so the bit pattern is kept: a mask of 0x8001 becomes 32769 and
			// then, in the default unchecked context, -32767.
			get { return (Int16)((UInt16)radioFrameActivity); }
			// The reverse path restores the same bits, so -32767 read from XML gives back 32769,
			// the 0x8001 mask.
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
		public UInt16 Bandwidth
		{
			// Holds the bandwidth code, 0 to 5 per the description, not a frequency; no range
			// check is made.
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
			get { return resourceBlocks; }
			// Neither this setter nor the ResourceBlockStartIndex setter checks the values against
			// each other or against Bandwidth.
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
		/// dataSize
		/// </summary>
		[PropertyOrder(10)]
		[Description("Size of each sfx_control_code item 1=16bit, 2=32bit")]
		public UInt16 DataSize
		{
			get { return dataSize; }
			// Accepts any value, including 0 or 3. The 1-or-2 rule and the table-length rule are
			// enforced only by the full constructor, so code that fills the object property by
			// property must keep them itself.
			set { dataSize = value; }
		}

		/// <summary>
		/// Time-Slot (#0) DAC Table
		/// </summary>
		[PropertyOrder(11)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_0_DAC
		{
			// Returns the stored array itself, so a caller that edits the returned array changes
			// this request.
			get { return sF_0_DAC; }
			set { sF_0_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#1) DAC Table
		/// </summary>
		[PropertyOrder(12)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_1_DAC
		{
			get { return sF_1_DAC; }
			set { sF_1_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#2) DAC Table
		/// </summary>
		[PropertyOrder(13)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_2_DAC
		{
			get { return sF_2_DAC; }
			set { sF_2_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#3) DAC Table
		/// </summary>
		[PropertyOrder(14)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_3_DAC
		{
			get { return sF_3_DAC; }
			set { sF_3_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#4) DAC Table
		/// </summary>
		[PropertyOrder(15)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_4_DAC
		{
			get { return sF_4_DAC; }
			set { sF_4_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#5) DAC Table
		/// </summary>
		[PropertyOrder(16)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_5_DAC
		{
			get { return sF_5_DAC; }
			set { sF_5_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#6) DAC Table
		/// </summary>
		[PropertyOrder(17)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_6_DAC
		{
			get { return sF_6_DAC; }
			set { sF_6_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#7) DAC Table
		/// </summary>
		[PropertyOrder(18)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_7_DAC
		{
			get { return sF_7_DAC; }
			set { sF_7_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#8) DAC Table
		/// </summary>
		[PropertyOrder(19)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_8_DAC
		{
			get { return sF_8_DAC; }
			set { sF_8_DAC = value; }
		}

		/// <summary>
		/// Time-Slot (#9) DAC Table
		/// </summary>
		[PropertyOrder(20)]
		[Description("RF Chipset Vendor agreed content")]
		[Editor(typeof(ArrayEditor), typeof(UITypeEditor))]
		public UInt16[] SF_9_DAC
		{
			// Like the other nine tables, this setter takes any array or null without comparing
			// its length to DataSize.
			get { return sF_9_DAC; }
			set { sF_9_DAC = value; }
		}
	}
}
