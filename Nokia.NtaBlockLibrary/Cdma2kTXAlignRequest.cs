/*
 * Describes a request to align a CDMA2000 TX device, adding a measurement duration and a
 * calibration bit pattern to the band and channel kept by the CdmaSubBlock base. PropertySorter,
 * together with the PropertyOrder values, lays the properties out in a property grid with the sub
 * block type first.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Align CDMA1x TX device to minimize errors.  
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kTXAlignRequest : CdmaSubBlock
    {
        ushort duration;
        ushort configPattern;

        public Cdma2kTXAlignRequest()
        {
        }

        private Cdma2kTXAlignRequest(Cdma2kBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Band and channel go to the base; duration and pattern are stored through their
        /// properties.
        /// </summary>
        public Cdma2kTXAlignRequest(Cdma2kBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }

        [PropertyOrderAttribute(0)]
        public override NtaBlockLibrary.SubBlockType SubBlockType
        {
            get
            {
                return NtaBlockLibrary.SubBlockType.Cdma2kTXAlignRequest;
            }
        }

        /// <summary>
        /// Counted in 1.2288 MHz clock ticks, so 1229 ticks is about 1 ms and the largest 16-bit
        /// value, 65535, is about 53.3 ms.
        /// </summary>
        [PropertyOrderAttribute(3)]
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in 1.2288 MHz Clock ticks\r\n")]
        public UInt16 Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [PropertyOrderAttribute(4)]
        public UInt16 ConfigPattern
        {
            get
            {
                return configPattern;
            }
            set
            {
                configPattern = value;
            }
        }
    }
}
