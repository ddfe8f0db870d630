using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Waits on a GSM channel for a signal of the given strength (version 2).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class GsmRXWaitV2Request : GsmSubBlock
    {
        private RFSignalPath rfSignalPath;
        /// <summary>
        /// Stored as raw Q8 (value / 256 dBm), so a level of -90 dBm is held as -23040. The type
        /// converter affects only how the property grid shows and parses it.
        /// </summary>
        private short triggerLevel;
        private TriggerMode triggerMode;
        /// <summary>
        /// No unit is given here; as a ushort it tops out at 65535.
        /// </summary>
        private ushort timeout;

        public GsmRXWaitV2Request()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXWaitV2Request; }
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
        /// Wait for a signal at or above this level at antenna in dBm (Q8)
        /// </summary>
        [PropertyOrder(4)]
        [Description("Wait for a signal at or above this level at antenna in dBm (Q8)")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short TriggerLevel
        {
            get { return this.triggerLevel; }
            set { this.triggerLevel = value; }
        }

        /// <summary>
        /// Trigger mode
        /// </summary>
        [PropertyOrder(5)]
        [Description("Trigger mode")]
        public TriggerMode TriggerMode
        {
            get { return this.triggerMode; }
            set { this.triggerMode = value; }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        [PropertyOrder(6)]
        [Description("Timeout")]
        public ushort Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }
    }
}
