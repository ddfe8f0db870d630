using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// FDD receive-wait request. It waits until the signal crosses TriggerLevel in the TriggerMode
    /// direction, or until Timeout frames pass.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXWaitV2Request : LtefddSubBlock, ISerializable
    {
        [NonSerialized]
        private UInt16 timeout;

        private TriggerMode triggerMode;

        private Int16 triggerLevel;
        private RFSignalPath rfSignalPath;
        private IQSelect iqSelect;
        private UInt16 bandwidth;


        /// <summary>
        /// Creates a new <see cref="LtefddRXWaitV2Request" /> with <see cref="SubBlockType">SubBlockType</see>
        /// set to <see cref="SubBlockType.LtefddRXWaitV2Request">SubBlockType.LtefddRXWaitV2Request</see>.
        /// </summary>
        public LtefddRXWaitV2Request() { }

        /// <summary>
		/// Internal use only: simplified constructor for processing SubBlockArray without the array entries (dataSize == 0).
		/// </summary>
		/// <param name="band"></param>
		/// <param name="channel"></param>
		private LtefddRXWaitV2Request(LteBand band, string channel) : base(band, channel) { }
		
		/// <summary>
		/// Creates a new <see cref="LtefddRXWaitV2Request" /> with all fields initialized.
		/// </summary>
		/// <param name="band">The band type.</param>
		/// <param name="channel">The E-UTRA center channel.</param>
		/// <param name="rfSignalPath">The RF signal path.</param>
		/// <param name="bandwidth">The bandwidth.</param>
		/// <param name="iqSelect">The IQ type.</param>
		/// <param name="triggerLevel">
		/// Expected signal level at the device antenna. Uses Q8 format. Unit is dBm.
		/// </param>
		/// <param name="triggerMode">The trigger mode.</param>
		/// <param name="timeout">Time out in LTE Frames.</param>
		public LtefddRXWaitV2Request(LteBand band, string channel, RFSignalPath rfSignalPath, UInt16 bandwidth, IQSelect iqSelect, Int16 triggerLevel, TriggerMode triggerMode, UInt16 timeout)
            : base(band, channel)
        {
            // Assignment goes through the property setters, which check nothing, so out-of-range
            // enum or bandwidth values are stored as given.
            TriggerLevel = triggerLevel;
            Timeout = timeout;
            this.RFSignalPath = rfSignalPath;
            this.IQSelect = iqSelect;
            this.Bandwidth = bandwidth;
            this.TriggerMode = triggerMode;
        }

        /// <summary>
        /// Gets the SubBlock Type field.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.LtefddRXWaitV2Request; } }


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
		/// Bandwidth
		/// </summary>
		[PropertyOrder(4)]
        [Description(@"Bandwidth

0 = 1.4 MHz
1 = 3 MHz
2 = 5 MHz
3 = 10 MHz
4 = 15 MHz
5 =  = 20 MHz")]
        public UInt16 Bandwidth
        {
            // Holds the bandwidth code 0 to 5 from the description, not a frequency. For example,
            // 3 means 10 MHz.
            get { return bandwidth; }
            set { bandwidth = value; }
        }


        [PropertyOrder(5)]
        [Description(@"IQ type

0: IQ
1: I
2: Q")]
        public IQSelect IQSelect
        {
            get { return iqSelect; }
            set { iqSelect = value; }
        }
        
		/// <summary>
		/// Expected signal level at the device antenna, wait occurs until level exceeds this level.
		/// </summary>
		/// <remarks>Uses Q8 format. Unit is dBm.</remarks>
		[PropertyOrder(6)]
        [Description("Expected signal level at the device antenna, wait occurs until level exceeds this level." +
			@"
Interpreted value = Value (Q8)
Available Range: [-128.000 ,127.996] dBm
Resolution:  1/256 dBm/bit")]
		[TypeConverter(typeof(Q8dBmTypeConverter))]
        public Int16 TriggerLevel
        {
            // Raw Q8 value in 1/256 dBm steps. For example, -256 is -1.0 dBm, 2560 is 10.0 dBm,
            // and the Int16 limits give -128.0 to 127.996 dBm.
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }


        [PropertyOrder(7)]
        [Description(@"Trigger Mode :
0 = Rising edge, 1 = Falling edge")]
        public TriggerMode TriggerMode
        {
            get { return triggerMode; }
            set { triggerMode = value; }
        }


        /// <summary>
        /// Time out in LTE Frames
        /// </summary>
        [PropertyOrder(8)]
        [Description("Time out in LTE Frames\r\n" +
                @"
Available range: [0, 655.36] s" + "Resolution: 10 ms/bit")]
        public UInt16 Timeout
        {
            // Counted at 10 ms per step, so 100 is 1 s and the UInt16 maximum of 65535 is 655.35
            // s.
            get { return timeout; }
            set { timeout = value; }
        }
    }
}
