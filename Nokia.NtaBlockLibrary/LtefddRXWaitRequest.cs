using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// The LtefddRXWaitRequest subblock is used to wait a specific 
    /// signal strength on a specified LTE FDD band.
    /// 
    /// Resolution:  10 ms/bit
    /// Available Range: [0, 655.36] ms 
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXWaitRequest : LtefddSubBlock, ISerializable
    {
        /// <summary>
        /// Every field stays zero until it is set through the properties.
        /// </summary>
        public LtefddRXWaitRequest()
            : base()
        {
        }

        /// <summary>
        /// Used by the string-band constructor once the band name has been parsed.
        /// </summary>
        private LtefddRXWaitRequest(LteBand band, string channel)
            : base(band, channel)
        {
        }

        /// <summary>
        /// Bandwidth is not set here and stays 0, which the description maps to 1.4 MHz.
        /// </summary>
        public LtefddRXWaitRequest(LteBand band, string channel, IQSelect iqSelect, short triggerLevel, ushort timeout, RFSignalPath rfSignalPath)
            : base(band, channel)
        {
            this.IQSelect = iqSelect;
            this.TriggerLevel = triggerLevel;
            this.Timeout = timeout;
            this.RFSignalPath = rfSignalPath;
        }
        /// <summary>
        /// The band name must match an LteBand member name exactly, with case counted, or a numeric
        /// value. Otherwise Enum.Parse throws ArgumentException before the chained constructor
        /// runs.
        /// </summary>
        public LtefddRXWaitRequest(string band, string channel, IQSelect iqSelect, short triggerLevel, ushort timeout, RFSignalPath rfSignalPath)
            : this((LteBand)Enum.Parse(typeof(LteBand), band), channel)
        {
            this.IQSelect = iqSelect;
            this.TriggerLevel = triggerLevel;
            this.Timeout = timeout;
            this.RFSignalPath = rfSignalPath;
        }
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {

            get { return SubBlockType.LtefddRXWaitRequest; }
        }
        /// <summary>
        /// RF Signal Path
        /// 
        /// 0: MainPath
        /// 1: DiversityPath
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {

            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        /// <summary>
        /// Bandwidth
        /// 
        /// 0 = 1.4 MHz
        /// 1 = 3 MHz
        /// 2 = 5 MHz
        /// 3 = 10 MHz
        /// 4 = 15 MHz
        /// 5 =  = 20 MHz
        /// </summary>
        [PropertyOrder(4)]
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        public ushort Bandwidth
        {

            get { return bandwidth; }
            set { bandwidth = value; }
        }
        private ushort bandwidth;
        [NonSerialized]
        private ushort timeout;

        /// <summary>
        /// IQ type
        /// 
        /// 0: IQ
        /// 1: I
        /// 2: Q
        /// </summary>
        [PropertyOrder(5)]
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        public IQSelect IQSelect
        {
            get
            {
                return iqSelect;
            }
            set
            {
                iqSelect = value;
            }
        }

        /// <summary>
        /// Expected signal level at the device antenna, wait occurs until level exceeds this level.
        /// 
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.000 ,127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// </summary>
        [PropertyOrder(6)]
        [Description("Expected signal level at the device antenna, wait occurs until level exceeds this level.\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.000 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.Q8dBmTypeConverter))]
        public short TriggerLevel
        {

            // Q8 dBm, which is dBm times 256. For example -17920 means -70.0 dBm.
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }

        private short triggerLevel;

        private RFSignalPath rfSignalPath;

        /// <summary>
        /// Time out in LTE Frames
        /// 
        /// Available range: [0, 655.36] s
        /// Resolution: 10 ms/bit
        /// </summary>
        [PropertyOrder(7)]
        [Description("Time out in LTE Frames\r\n\nAvailable range: [0, 655.36] sResolution: 10 ms/bit")]
        public ushort Timeout
        {
            // One unit is 10 ms. For example 100 gives 1 s, and the ushort maximum of 65535 gives
            // 655.35 s.
            get { return timeout; }
            set { timeout = value; }
        }
        private IQSelect iqSelect;
    }


}
