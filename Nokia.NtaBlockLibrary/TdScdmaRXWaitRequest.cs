using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Waits on a TD-SCDMA channel for a signal of the given strength.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXWaitRequest : TdScdmaSubBlock
    {
        /// <summary>
        /// Q8 dBm at 1/256 dBm per bit, so -20480 waits for a signal at -80 dBm or stronger.
        /// </summary>
        private short triggerLevel;
        private ushort timeout;

        /// <summary>
        /// Band, channel and signal path come from TdScdmaSubBlock and are set through its
        /// properties.
        /// </summary>
        public TdScdmaRXWaitRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXWaitRequest; }
        }

        /// <summary>
        /// Wait for a signal at or above this level at antenna in dBm (Q8)
        /// </summary>
        [PropertyOrder(3)]
        [Description("Wait for a signal at or above this level at antenna in dBm (Q8)")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short TriggerLevel
        {
            get { return this.triggerLevel; }
            set { this.triggerLevel = value; }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        [PropertyOrder(4)]
        [Description("Timeout")]
        public ushort Timeout
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }
    }
}
