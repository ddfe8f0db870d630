namespace Nokia.NtaBlockLibrary
{
	using System;
	using System.Xml.Serialization;

	using System.ComponentModel;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	using Nokia.NtaBlockLibrary.UISupport;
	using Nokia.NtaBlockLibrary.Utility;
	
	/// <summary>
	/// Bit Error Rate for the received LTE signal
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(PropertySorter))]
	public sealed class LtetddRXBlerRequest : LtetddSubBlock, ISerializable
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of LtetddRXBlerRequest.
		/// </summary>
		public LtetddRXBlerRequest()
			: base()
		{
		}

		/// <summary>
		/// Private constructor
		/// </summary>
		/// <param name="rfBand">The rf band.</param>
		/// <param name="channel">The channel.</param>
		private LtetddRXBlerRequest(LteBand rfBand, string channel)
			: base(rfBand, channel)
		{			
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LtetddRXBlerRequest"/> class.
		/// </summary>
		/// <param name="rfBand">The RF band.</param>
		/// <param name="channel">The channel.</param>
		/// <param name="rfSignalPath">The RF signal path.</param>
		/// <param name="expectedLevel">The expected level.</param>
		/// <param name="amountOfbits">The amount of BIT.</param>
		/// <param name="sequence">The sequence.</param>
		/// <param name="duration">The duration.</param>
		/// <param name="configPattern">The config pattern.</param>
		public LtetddRXBlerRequest(LteBand rfBand, string channel, RFSignalPath rfSignalPath, Int16 expectedLevel, UInt16 amountOfbits, UInt16 sequence, UInt16 duration, UInt16 configPattern)
			: base(rfBand, channel)
		{
			// These assignments go through the setters, so an out-of-range amountOfbits or
			// sequence throws NotSupportedException from this constructor and no instance is
			// returned.
			this.RFSignalPath = rfSignalPath;
			this.ExpectedLevel = expectedLevel;
			this.Duration = duration;
			this.ConfigPattern = configPattern;
			this.AmountOfBits = amountOfbits;
			this.Sequence = sequence;
		}

		#endregion

		#region Fields

		private UInt16 duration;

		private UInt16 configPattern;

		private RFSignalPath rfSignalPath;

		/// <summary>
		/// Raw Q8 value at 1/256 dBm per step: -12800 means -50.0 dBm. The short range spans -128.0
		/// to about 127.996 dBm.
		/// </summary>
		private Int16 expectedLevel;

		/// <summary>
		/// Both defaults meet the setter rules: 10000 is the lower bound and 9 is an allowed
		/// sequence. A parameterless instance is therefore valid as it stands.
		/// </summary>
		private UInt16 amountOfBits = 10000;

		private UInt16 sequence = 9;

		/// <summary>
		/// Sub Block Type ID
		/// </summary>
		[PropertyOrder(0)]
		public override SubBlockType SubBlockType
		{
			get { return SubBlockType.LtetddRXBlerRequest; }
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
		/// This property defines the signal level in [dBm] the device must adjust its power saturation settings for.
		/// The power saturation setting determines where the 0 dB target lies within the automatic gain control (AGC) range.
		/// </summary>
		/// <example>E.G. gain value: low  signal --> larger gain or high signal --> lower gain => equivalent to decreasing/increasing the receiver level in [dBm].</example>
		[PropertyOrder(4), Description("Expected level at the device antenna [dBm]" +
			"\r\n"+
			"\n(modem will find AGC setting for expected input level)" +
			"\r\nInterpreted value = Value (Q8)" +
			"\r\nAvailable Range: [-128.996 ,127.996] dBm" +
			"\r\nResolution:  1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
		public Int16 ExpectedLevel
		{
			get { return expectedLevel; }
			set {expectedLevel = value;}
		}

		/// <summary>
		/// Number of bits for the measurement
		/// </summary>
		[PropertyOrder(5), Description("Available Range: [10000 – 30000] bits")]
		public UInt16 AmountOfBits
		{
			get { return amountOfBits; }
			set
			{
				// A ushort cannot be negative, so these checks limit the value to 10000..30000,
				// with both ends accepted. On a throw the previous count is kept.
				if(value < 10000 || value > 30000)
				{
					throw new NotSupportedException("Please define the Amounts of Bits between 10000 to 30000.");
				}
				amountOfBits = value;
			}
			
		}
		
		/// <summary>
		/// Sequence
		/// </summary>
		[PropertyOrder(6), Description("Pseudorandom binary sequence {9, 11, 15, 16}")]
		public UInt16 Sequence
		{
			get { return sequence; }
			set
			{
				// Only these four values pass. Anything else, including 0, throws and keeps the
				// previous sequence.
				if(value != 9 && value != 11 && value != 15 && value != 16)
				{
					throw new NotSupportedException("Possible values of Sequence is 9, 11, 15 or 16.");
				}
				sequence = value;
			}

		}

		/// <summary>
		/// Duration, in LTE Radio Frames, for which Bler measurement is to be made
		/// </summary>
		[PropertyOrder(7), Description("Duration for which measurement is to be made" +
			"\r\n"+
			"\nUnit of measure: Duration in LTE Sub frames (1ms)" +
			"\r\n")]
		public UInt16 Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		/// <summary>
		/// Configuration pattern for the Vendor.
		/// </summary>
		[PropertyOrder(8)]
		[Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
		public UInt16 ConfigPattern
		{
			get { return configPattern; }
			set { configPattern = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Get Expected level in dBm
		/// </summary>
		/// <returns>returns expected level</returns>
		public double GetExpectedLevelInDbm()
		{
			// Q8 to dBm at 1/256 dBm per step, so a raw 2560 gives 10.0.
			double returnValue = Utility.NumberConversions.ConvertQ8ToDouble(this.expectedLevel);
			return returnValue;
		}

    /// <summary>
    /// Get measurment time in milliseconds
    /// </summary>
    /// <returns>measurement time</returns>
    public double GetTimeInMilliseconds()
    {
        // Duration counts 1 ms subframes, so the value is already in milliseconds with no scaling:
        // 40 subframes returns 40.0.
        double var = this.duration;
        return var;
    }
	#endregion
	}
}
