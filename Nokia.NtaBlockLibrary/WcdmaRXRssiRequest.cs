using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measures the RSSI on a WCDMA channel.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXRssiRequest : WcdmaSubBlock
    {
        private RFSignalPath rfSignalPath;
        private ushort duration;
        private IQSelect iqSelect;
        private short expectedLevel;

        public WcdmaRXRssiRequest()
        {
        }

        /// <summary>
        /// PropertyOrder 0 puts the sub-block kind first, and this class's own settings take places
        /// 3 to 6.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXRssiRequest; }
        }

        /// <summary>
        /// RF signal path (0: main path, 1: diversity path)
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF signal path (0: main path, 1: diversity path)")]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// Measurement duration
        /// </summary>
        [PropertyOrder(4)]
        [Description("Measurement duration")]
        public ushort Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// IQ selection
        /// </summary>
        [PropertyOrder(5)]
        [Description("IQ selection")]
        public IQSelect IQSelect
        {
            get { return this.iqSelect; }
            set { this.iqSelect = value; }
        }

        /// <summary>
        /// Expected Level at antenna in dBm (Q8)
        /// </summary>
        [PropertyOrder(6)]
        [Description("Expected Level at antenna in dBm (Q8)")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            // The raw value is Q8, 1/256 dBm per unit, and Q8dBmTypeConverter converts it for
            // display; for example, -15360 stands for -15360 / 256 = -60 dBm.
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }
    }
}
