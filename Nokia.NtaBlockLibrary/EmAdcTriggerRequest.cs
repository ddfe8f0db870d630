/*
 * Describes a request to wait on an EM ADC logical channel until its reading reaches a trigger
 * level, in a given charge mode and bounded by a timeout. Unlike the radio requests it derives
 * straight from SubBlock, so it carries no band or channel, and its own properties start at order
 * 1.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Waits until an EM ADC channel reaches the trigger level.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class EmAdcTriggerRequest : SubBlock
    {
        private EmAdcLogicalChannel logicalChannel;
        private EmChargeMode chargeMode;
        /// <summary>
        /// Unsigned raw level with no conversion or range check; it is 0 when left unset.
        /// </summary>
        private uint triggerLevel;
        /// <summary>
        /// A ushort, so the largest timeout it can hold is 65535.
        /// </summary>
        private ushort timeout;

        public EmAdcTriggerRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.EmAdcTriggerRequest; }
        }

        /// <summary>
        /// ADC logical channel
        /// </summary>
        [PropertyOrder(1)]
        [Description("ADC logical channel")]
        public EmAdcLogicalChannel LogicalChannel
        {
            get { return this.logicalChannel; }
            set { this.logicalChannel = value; }
        }

        /// <summary>
        /// Charge mode
        /// </summary>
        [PropertyOrder(2)]
        [Description("Charge mode")]
        public EmChargeMode ChargeMode
        {
            get { return this.chargeMode; }
            set { this.chargeMode = value; }
        }

        /// <summary>
        /// Trigger level
        /// </summary>
        [PropertyOrder(3)]
        [Description("Trigger level")]
        public uint TriggerLevel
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
