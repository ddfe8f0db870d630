/*
 * Describes a frame error rate measurement to run on a CDMA2000 channel, with the band and channel
 * inherited from CdmaSubBlock. It holds only settings: signal path, expected level, bit count,
 * sequence, duration and pattern are plain fields with no checks, so any value in each type's
 * range is accepted and passed on as is.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measures the frame error rate on a CDMA2000 channel.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXFerRequest : CdmaSubBlock
    {
        private RFSignalPath rfSignalPath;
        /// <summary>
        /// Held in Q8, 256 units per dBm, so -60 dBm is kept as -15360; the converter on
        /// ExpectedLevel lets the value be entered and shown in dBm.
        /// </summary>
        private short expectedLevel;
        private ushort amountOfBits;
        private ushort sequence;
        private ushort duration;
        private ushort configPattern;

        public Cdma2kRXFerRequest()
        {
        }

        /// <summary>
        /// Order 0 lists the block kind first; this class's own properties start at 3 because the
        /// inherited RFBand and Channel take orders 1 and 2.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXFerRequest; }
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
        /// Expected Level at antenna in dBm (Q8)
        /// </summary>
        [PropertyOrder(4)]
        [Description("Expected Level at antenna in dBm (Q8)")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }

        /// <summary>
        /// Amount of bits
        /// </summary>
        [PropertyOrder(5)]
        [Description("Amount of bits")]
        public ushort AmountOfBits
        {
            get { return this.amountOfBits; }
            set { this.amountOfBits = value; }
        }

        /// <summary>
        /// Sequence
        /// </summary>
        [PropertyOrder(6)]
        [Description("Sequence")]
        public ushort Sequence
        {
            get { return this.sequence; }
            set { this.sequence = value; }
        }

        /// <summary>
        /// Duration
        /// </summary>
        [PropertyOrder(7)]
        [Description("Duration")]
        public ushort Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// Configuration pattern
        /// </summary>
        [PropertyOrder(8)]
        [Description("Configuration pattern")]
        public ushort ConfigPattern
        {
            get { return this.configPattern; }
            set { this.configPattern = value; }
        }
    }
}
