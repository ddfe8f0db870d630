/*
 * Describes a GSM transmit alignment request. Band and channel come from the base class, and this
 * class adds a measurement duration and a calibration bit pattern, both stored as given.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    // Tx Alignment
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class GsmTXAlignRequest : GsmSubBlock, ISerializable
    {
        private ushort duration;
        private ushort configPattern;

        public GsmTXAlignRequest() { }

        /// <summary>
        /// Sets only band and channel, leaving duration and pattern at 0.
        /// </summary>
        private GsmTXAlignRequest(GsmBand rfBand, string channel) : base(rfBand, channel) { }

        public GsmTXAlignRequest(GsmBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            Duration = duration;
            ConfigPattern = configPattern;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.GsmTXAlignRequest; } }
        /// <summary>
        /// The description counts this duration in 3.84 MHz clock ticks, so 3840 ticks is 1 ms and
        /// the ushort maximum of 65535 is about 17 ms.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in 3.84 MHz clock ticks\r\n")]
        public ushort Duration { get { return this.duration; } set { duration = value; } }

        [PropertyOrder(4)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public ushort ConfigPattern { get { return this.configPattern; } set { configPattern = value; } }

    }
}
