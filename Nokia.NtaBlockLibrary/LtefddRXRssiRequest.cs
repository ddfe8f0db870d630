using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Periodic
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LtefddRXRssiRequest : LtefddSubBlock, ISerializable
    {
        #region Variable Declaration

        [NonSerialized]
        private RFSignalPath rfSignalPath;

        private ushort bandwidth;
        private ushort duration;
        private IQSelect iqSelect;
        private short expectedLevel;

        #endregion

        #region Constructors

        public LtefddRXRssiRequest()
        {
        }

        /// <summary>
        /// Private, so callers must use the full constructor and supply every measurement setting.
        /// </summary>
        private LtefddRXRssiRequest(LteBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Bandwidth is not a parameter and stays 0 unless set afterwards. Argument order puts
        /// expectedLevel before duration, the reverse of WcdmaRXIqRequest.
        /// </summary>
        public LtefddRXRssiRequest(LteBand rfBand, string channel, IQSelect iqSelect, short expectedLevel, ushort duration, RFSignalPath rfSignalPath)
            : this(rfBand, channel)
        {
            this.IQSelect = iqSelect;
            this.ExpectedLevel = expectedLevel;
            this.Duration = duration;
            this.RFSignalPath = rfSignalPath;
        }
        #endregion

        #region Properties        

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtefddRXRssiRequest; }
        }

        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]        
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// An index into the table in the description, not MHz; for example, 3 selects 10 MHz.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Bandwidth\r\n\n0 = 1.4 MHz\r\n1 = 3 MHz\r\n2 = 5 MHz\r\n3 = 10 MHz\r\n4 = 15 MHz\r\n5 =  = 20 MHz")]
        public ushort Bandwidth
        {
            get { return this.bandwidth; }
            set { this.bandwidth = value; }
        }

        /// <summary>
        /// Counted in 1 µs units, so the 25 ms upper bound is 25000, below the ushort maximum of
        /// 65535.
        /// </summary>
        [PropertyOrder(5)]
        [Editor(typeof(FlagEnumUIEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Specifies the duration of time for which the measurement is to be made. \r\n\n" +
                      "Unit of measure: N * 1 µs)\r\n" +
                      "Valid Range: [0;25]ms\r\n" +
                      "Resolution: e.g. 1 µs/bit")]
        public ushort Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        [PropertyOrder(6)]
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
        public IQSelect IQSelect
        {
            get { return this.iqSelect; }
            set { this.iqSelect = value; }
        }

        /// <summary>
        /// Q8 fixed point, where the stored value divided by 256 gives dBm; for example, -2560
        /// means -10 dBm.
        /// </summary>
        [PropertyOrder(7)]
        [Description("Expected level at the device antenna [dBm]\r\n\n" +
                      "(modem will find AGC setting for expected input level)\r\n" +
                      "Interpreted value = Value (Q8)\r\n" +
                      "Available Range: [-128.996 ,127.996] dBm\r\n" +
                      "Resolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }

        #endregion
    }
}
