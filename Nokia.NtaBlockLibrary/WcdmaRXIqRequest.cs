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
    public sealed class WcdmaRXIqRequest : WcdmaSubBlock, ISerializable
    {
        #region Variable Declaration

        [NonSerialized]
        private ushort duration;
        private IQSelect iqSelect;
        private short expectedLevel;
        private RFSignalPath rfSignalPath;

        #endregion
        #region Constructors

        public WcdmaRXIqRequest()
        {
        }

        /// <summary>
        /// Band and channel only; the measurement settings keep their defaults until assigned.
        /// </summary>
        public WcdmaRXIqRequest(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Argument order puts duration before expectedLevel, the reverse of LtefddRXRssiRequest.
        /// </summary>
        public WcdmaRXIqRequest(WcdmaBand rfBand, string channel, IQSelect iqSelect, ushort duration, short expectedLevel, RFSignalPath rfSignalPath)
            : base(rfBand, channel)
        {
            this.IQSelect = iqSelect;
            this.Duration = duration;
            this.ExpectedLevel = expectedLevel;
            this.RFSignalPath = rfSignalPath;
        }
        #endregion
        #region Methods

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXIqRequest; }
        }

        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]        
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }
        
        /// <summary>
        /// Counted in chips at 3.84 Mcps: 3840 is 1 ms, and the ushort maximum of 65535 is about
        /// 17.0667 ms.
        /// </summary>
        [PropertyOrder(4)]
        [Description("Duration for which measurement is to be made\r\n\n" +
                        "Unit of measure: W-CDMA chip time (i.e. 1 / (3.84*10^6) s)\r\n" +
                        "Available range: [0, 17.0667] ms\r\n" +
                        "Resolution: 1 / (3.84*10^6) s/bit")]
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

        [PropertyOrder(5)]
        [Description("IQ type\r\n\n0: IQ\r\n1: I\r\n2: Q")]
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
        /// Q8 fixed point, where the value divided by 256 gives dBm; for example, -5120 means -20
        /// dBm.
        /// </summary>
        [PropertyOrder(6)]
        [Description("Expected level at the device antenna [dBm]\r\n\n" +
                      "(modem will find AGC setting for expected input level)\r\n" +
                      "Interpreted value = Value (Q8)\r\n" +
                      "Available Range: [-128.996 ,127.996] dBm\r\n" +
                      "Resolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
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
        #endregion
    }
}
