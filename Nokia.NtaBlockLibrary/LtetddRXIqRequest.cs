namespace Nokia.NtaBlockLibrary
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// Setup a complex IQ measurement for a specific LTE radio frame.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(PropertySorter))]
	public sealed class LtetddRXIqRequest : LtetddSubBlock, ISerializable
	{
		#region Construction

		/// <summary>
		/// Creates a new instance of LtetddRXIqRequest.
		/// </summary>
		public LtetddRXIqRequest()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LtetddRXIqRequest"/> class.
		/// </summary>
		/// <param name="rfBand">The rf band.</param>
		/// <param name="channel">The channel.</param>
		private LtetddRXIqRequest(LteBand rfBand, string channel)
			: base(rfBand, channel)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LtetddRXIqRequest"/> class.
		/// </summary>
		/// <param name="rfBand">The band.</param>
		/// <param name="channel">The channel.</param>
		/// <param name="expectedLevel">Expected Level[dBm].</param>
		/// <param name="radioFrameActivity">The radio frame activity.</param>
		/// <param name="rfSignalPath">The RF signal path.</param>
		/// <param name="iqSelect">The IQ select.</param>
		public LtetddRXIqRequest(LteBand rfBand, string channel, Int16 expectedLevel, LteSubFrames radioFrameActivity, RFSignalPath rfSignalPath, IQSelect iqSelect)
			: base(rfBand, channel)
		{
			// These assignments run only after the base constructor has accepted the band and set
			// the channel.
			this.ExpectedLevel = expectedLevel;
			this.RadioFrameActivity = radioFrameActivity;
			this.RFSignalPath = rfSignalPath;
			this.IQSelect = iqSelect;
		}
		#endregion

		#region Fields

		/// <summary>
		/// Radio frame activity bit mask (use LteSubFrames enums)
		/// </summary>
		[NonSerialized]
		private LteSubFrames radioFrameActivity;

		/// <summary>
		/// IQSelect
		/// </summary>
		private IQSelect iqSelect;

		/// <summary>
		/// Expected RX power, in dBm, at the device antenna.
		/// </summary>
		private Int16 expectedLevel;

		/// <summary>
		/// RFSignalPath
		/// </summary>
		private RFSignalPath rfSignalPath;

		/// <summary>
		/// System Bandwidth
		/// </summary>
		private Int16 bandwidth;

		/// <summary>
		/// Sub Block Type ID
		/// </summary>
		[PropertyOrder(0)]
		public override SubBlockType SubBlockType
		{
			// Fixed type tag, shown first in the property grid.
			get { return SubBlockType.LtetddRXIqRequest; }
		}

		/// <summary>
		/// RFSIgnalPath
		/// </summary>
		[Description("RF Signal Path" +
			"\r\n"+
			"\n0: MainPath" +
			"\r\n"+
			"1: DiversityPath")]
		[PropertyOrder(3)]
		public RFSignalPath RFSignalPath
		{
			get { return this.rfSignalPath; }
			set { this.rfSignalPath = value; }
		}

		/// <summary>
		/// System Bandwidth in MHz
		/// </summary>
		[PropertyOrder(4), Description("Bandwidth" +
			"\r\n"+
			"\n0 = 1.4 MHz" +
			"\r\n"+
			"1 = 3 MHz"+
			"\r\n"+
			"2 = 5 MHz"+
			"\r\n"+
			"3 = 10 MHz"+
			"\r\n"+
			"4 = 15 MHz"+
			"\r\n"+
			"5 =  = 20 MHz")]
		public Int16 Bandwidth
		{
			// A raw code from 0 to 5, as listed in the description, not a value in MHz. No
			// constructor sets it, so it stays 0 unless set here.
			get { return bandwidth; }
			set { bandwidth = value; }
		}


		/// <summary>
		/// Part of a Power Measurement Request
		/// Declares which radio frames to be made measurment on
		/// </summary>
		[XmlIgnore()]
		[PropertyOrder(5), Description("Activity bit mask for each sub frame" +
			"\r\n"+
			"\nIf activity = 0 then no activity should be made for this frame but response will still be received")]
		[Editor(typeof(FlagEnumUIEditor),typeof(System.Drawing.Design.UITypeEditor))]
		public LteSubFrames RadioFrameActivity
		{
			// Ignored by XML, and the field is NonSerialized. XML carries this mask through
			// RadioFrameActivityAsInt16 instead.
			get { return this.radioFrameActivity; }
			set { this.radioFrameActivity = value; }
		}

		/// <summary>
		/// Property needed for serialization process.
		/// </summary>
		[Browsable(false)]
		[XmlElement("RadioFrameActivity")]
		public Int16 RadioFrameActivityAsInt16
		{
			get
			{
				// Bit 15 of the mask becomes the sign bit. For example, mask 0x8000 is written as
				// -32768.
				return (Int16)this.radioFrameActivity;
			}
			set
			{
				// Going through UInt16 turns the sign bit back into bit 15, so -1 reads back as
				// 0xFFFF and the full 16-bit mask survives the round trip.
				this.radioFrameActivity = (LteSubFrames)((UInt16)value);
			}
		}
		
		/// <summary>
		/// IQ Select property
		/// </summary>
		[PropertyOrder(6), Description("IQ type" +
			"\r\n"+
			"\n0: IQ" +
			"\r\n"+
			"1: I" +
			"\r\n"+
			"2: Q")]
		public IQSelect IQSelect
		{
			get { return this.iqSelect; }
			set { this.iqSelect = value; }
		}

		/// <summary>
		/// This property defines the signal level in [dBm] the device must adjust its power saturation settings for.
		/// The power saturation setting determines where the 0 dB target lies within the automatic gain control (AGC) range.
		/// </summary>
		/// <example>E.G. gain value: low  signal --> larger gain or high signal --> lower gain => equivalent to decreasing/increasing the receiver level in [dBm].</example>
		[PropertyOrder(7), Description("Expected level at the device antenna [dBm]" +
			"\r\n"+
			"\n(modem will find AGC setting for expected input level)" +
			"\r\nInterpreted value = Value (Q8)" +
			"\r\nAvailable Range: [-128 ,127.996] dBm" +
			"\r\nResolution:  1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 ExpectedLevel
		{
			// Q8 value: dBm = value / 256. For example, -12800 is -50 dBm, -32768 is -128 dBm and
			// 32767 is about 127.996 dBm.
			get { return expectedLevel; }
			set { expectedLevel = value; }
		}
		#endregion
	}
}
