using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Waits on an LTE channel for a signal of the given strength.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteRXWaitRequest : LteSubBlock
    {
        private RFSignalPath rfSignalPath;
        private short bandwidth;
        private IQSelect iqSelect;
        private short triggerLevel;
        private ushort timeout;

        /// <summary>
        /// Every field starts at zero and is filled in afterwards through the properties.
        /// </summary>
        public LteRXWaitRequest()
        {
        }

        /// <summary>
        /// Order 0 puts the type first in the PropertySorter grid. This class leaves orders 1 and 2
        /// free and starts its own properties at 3.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXWaitRequest; }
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
        /// Bandwidth
        /// </summary>
        [PropertyOrder(4)]
        [Description("Bandwidth")]
        public short Bandwidth
        {
            get { return this.bandwidth; }
            set { this.bandwidth = value; }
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
        /// Wait for a signal at or above this level at antenna in dBm (Q8)
        /// </summary>
        [PropertyOrder(6)]
        [Description("Wait for a signal at or above this level at antenna in dBm (Q8)")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short TriggerLevel
        {
            // Q8 holds dBm times 256, for example -20480 is -80.0 dBm. The short range is -32768
            // to 32767, which is -128.0 to about 127.996 dBm.
            get { return this.triggerLevel; }
            set { this.triggerLevel = value; }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        [PropertyOrder(7)]
        [Description("Timeout")]
        public ushort Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }
    }
}
