using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// LtefddTXDbmRequest
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public sealed class LtefddTXDbmRequest : LtefddSubBlock, ISerializable
    {
        [NonSerialized]
        private RFSignalPath rfSignalPath;

        private ushort stepDuration;


        private ushort bandwidth;

        private ushort resourceBlocks;

        private ushort resourceBlockStartIndex;

        private ushort cyclicPrefix;

        private LteModulation modulation;

        /// <summary>
        /// Starts empty so NumberOfSteps reads 0 on a new instance instead of throwing.
        /// </summary>
        private short[] power = new short[0];

        /// <summary>
        /// Creates a new instance of the <see cref="LtefddTXDbmRequest" /> class.
        /// </summary>
        public LtefddTXDbmRequest()
        {
        }


        /// <summary>
        /// Creates a new instance of the <see cref="LtefddTXDbmRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        private LtefddTXDbmRequest(LteBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        ///  Creates a new instance of the <see cref="LtefddTXDbmRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        /// <param name="rfSignalPath">RF signal path to be used</param>
        /// <param name="power">Step Power [dBm]</param> 
        /// <param name="stepDuration">Specifies the duration of time for each of the TX steps.</param>
        /// <param name="numberOfSteps">Number of steps to transmit</param>
        /// <param name="bandwidth">Bandwidth</param>
        /// <param name="resourceBlocks">Number of resource blocks used</param>
        /// <param name="resourceBlockStartIndex">Start number of the resource blocks</param>
        /// <param name="cyclicPrefix">Cyclic Prefix</param>
        /// <param name="modulation">Modulation Type</param>
        public LtefddTXDbmRequest(LteBand rfBand,
                               string channel,
                               RFSignalPath rfSignalPath,
                               ushort stepDuration,
                               ushort numberOfSteps,
                               ushort bandwidth,
                               ushort resourceBlocks,
                               ushort resourceBlockStartIndex,
                               ushort cyclicPrefix,
                               LteModulation modulation,
                               short[] power
                              )
            : base(rfBand, channel)
        {
            // numberOfSteps is never stored. The step count always comes from the length of Power.
            this.RFSignalPath = rfSignalPath;
            this.StepDuration = stepDuration;
            this.Bandwidth = bandwidth;
            this.ResourceBlocks = resourceBlocks;
            this.ResourceBlockStartIndex = resourceBlockStartIndex;
            this.CyclicPrefix = cyclicPrefix;
            this.Modulation = modulation;
            // A null array is accepted here and makes NumberOfSteps throw when read.
            this.Power = power;
		}
		
		#region Properties
		/// <summary>
		/// The subblock type
		/// </summary>
		[UISupport.PropertyOrder(0)]
		public override SubBlockType SubBlockType
        {
            // A fixed tag, the same for every instance of this class.
            get { return SubBlockType.LtefddTXDbmRequest; }
		}
		
	
		/// <summary>
        /// Indicates the RF path, the measurement should be done to
        /// </summary>
        [UISupport.PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            set { rfSignalPath = value; }
            get { return rfSignalPath; }
        }

        /// <summary>
		/// Bandwidth
		/// </summary>
		[UISupport.PropertyOrder(4)]
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        public ushort Bandwidth
        {
            // Stored as a raw code, not MHz. The description maps 0 to 5 onto 1.4 to 20 MHz, and
            // any other ushort is kept as given.
            set { bandwidth = value; }
            get { return bandwidth; }
        }

        /// <summary>
        /// Number of resource blocks used
        /// </summary>
        [UISupport.PropertyOrder(5)]
        [Description("Number of resource blocks used\r\n\n")]
        public ushort ResourceBlocks
        {
            // Any ushort is accepted. Count and start index are not checked against each other or
            // against Bandwidth.
            set { resourceBlocks = value; }
            get { return resourceBlocks; }
        }

        /// <summary>
        /// Start number of the resource blocks
        /// 
        /// </summary>
        [UISupport.PropertyOrder(6)]
        [Description("Start number of the resource blocks")]
        public ushort ResourceBlockStartIndex
        {
            set { resourceBlockStartIndex = value; }
            get { return resourceBlockStartIndex; }
        }

        /// <summary>
        /// Cyclic Prefix
        /// </summary>
        [UISupport.PropertyOrder(7)]
        [Description("Cyclic Prefix\r\n\n0 = Normal length\r\n1 = Extended length\r\n")]
        public ushort CyclicPrefix
        {
            // A raw code: 0 is normal and 1 is extended per the description. Other values are
            // stored unchanged.
            set { cyclicPrefix = value; }
            get { return cyclicPrefix; }
        }
        
        /// <summary>
        /// Modulation Type
        /// </summary>
         [Description("Modulation Type")]
         [UISupport.PropertyOrder(8)]
        public LteModulation Modulation
        {
            set { modulation = value; }
            get { return modulation; }
        }
        
		/// <summary>
        /// Specifies the duration of time for each of the TX steps.
        /// </summary>
        /// <remarks>
        /// Unit of measure: N * 1 µs)
        /// Valid Range: [0;25]ms
        /// Resolution: e.g. 1 µs/bit
        /// </remarks>
        [Description("Specifies the duration of time for each of the TX steps.\r\n\nUnit of measure: N * 1 µs)\r\nValid Range: [0;25]ms\r\nResolution: e.g. 1 µs/bit")]
        [UISupport.PropertyOrder(9)]
        public ushort StepDuration
        {
            // The unit is 1 µs, so the documented 25 ms maximum is 25000. The setter accepts up to
            // 65535 (65.535 ms).
            set { stepDuration = value; }
            get { return stepDuration; }
        }

        /// <summary>
        /// Number of steps to transmit
        /// </summary>
        [UISupport.PropertyOrder(10)]
        [Description("Number of steps to transmit")]
        public ushort NumberOfSteps
        {
            get { 
                // Derived from power, so the step count and the power entries cannot disagree.
                // 65,536 entries would read as 0 after the cast.
                return (ushort)power.Length; 
            }        
        }


        /// <summary>
        /// Step Power [dBm]
        /// </summary>
        /// <remarks>
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.996 ,127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// Array Size: [number of steps]
        /// </remarks>
        [UISupport.PropertyOrder(11)]
        [Description("Step Power [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit\r\nArray Size: [number of steps]")]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        public short[] Power
        {
            // Q8 fixed point, where raw / 256 gives dBm. For example 5120 is 20 dBm and -256 is -1
            // dBm. The short range ends at 32767 / 256 ≈ 127.996 dBm.
            set { power = value; }
            get { return power; }
        }
		#endregion
	}
}
