namespace Nokia.NtaBlockLibrary
{
    using Nokia.NtaBlockLibrary.UISupport;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;

    [TypeConverter(typeof(PropertySorter)), Serializable]
    public sealed class LtefddRXIqRequest : LtefddSubBlock, ISerializable
    {
        [NonSerialized()]
        private RFSignalPath rfSignalPath;
        private ushort bandwidth;
        private ushort duration;
        private IQSelect iqSelect;
        private short expectedLevel;

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LtefddRXIqRequest;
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

        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        [PropertyOrder(4)]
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
        /// Raw microsecond count per the description: 1000 is 1 ms, and the stated 25 ms limit is
        /// 25000. The setter does not enforce that limit.
        /// </summary>
        [PropertyOrder(5)]
        [Description("Specifies the duration of time for which the measurement is to be made. \r\n\nUnit of measure: N * 1 µs)\r\nValid Range: [0;25]ms\r\nResolution: e.g. 1 µs/bit")]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        public ushort Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                this.duration = value;
            }
        }

        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        [PropertyOrder(6)]
        public IQSelect IQSelect
        {
            get
            {
                return this.iqSelect;
            }
            set
            {
                this.iqSelect = value;
            }
        }

        /// <summary>
        /// Q8 fixed point, where dBm = value / 256. For example, -10 dBm is stored as -2560, and
        /// the short range -32768..32767 gives -128 to 127.996 dBm.
        /// </summary>
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter)), PropertyOrder(7)]
        public short ExpectedLevel
        {
            get
            {
                return this.expectedLevel;
            }
            set
            {
                this.expectedLevel = value;
            }
        }

        public LtefddRXIqRequest()
        {
        }

        private LtefddRXIqRequest(LteBand rfBand, string channel) : base(rfBand, channel)
        {
        }

        public LtefddRXIqRequest(LteBand rfBand, string channel, short expectedLevel, ushort duration, RFSignalPath rfSignalPath, IQSelect iqSelect) : base(rfBand, channel)
        {
            this.ExpectedLevel = expectedLevel;
            this.Duration = duration;
            this.RFSignalPath = rfSignalPath;
            this.IQSelect = iqSelect;
        }

        /// <summary>
        /// Enum.Parse matches the band name case-sensitively and also accepts a numeric string. An
        /// unknown name throws ArgumentException and null throws ArgumentNullException, both before
        /// the base constructor runs.
        /// </summary>
        public LtefddRXIqRequest(string strRFBand, string channel, short expectedLevel, ushort duration, RFSignalPath rfSignalPath, IQSelect iqSelect) : base((LteBand)Enum.Parse(typeof(LteBand), strRFBand), channel)
        {
            this.ExpectedLevel = expectedLevel;
            this.Duration = duration;
            this.RFSignalPath = rfSignalPath;
            this.IQSelect = iqSelect;
        }
    }
}
