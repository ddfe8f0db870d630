/*
 * Describes a TD-SCDMA TX align request. The band and channel go to TdScdmaSubBlock, and this
 * class adds a measurement duration and a calibration bit pattern, which the grid shows after the
 * block tag.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// TDSCDMA 
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdscdmaTXAlignRequest : TdScdmaSubBlock, ISerializable
    {
        #region Construction

        public TdscdmaTXAlignRequest()
        {

        }

        private TdscdmaTXAlignRequest(TdScdmaBand rfBand, string channel) :
            base(rfBand, channel) { }

        public TdscdmaTXAlignRequest(TdScdmaBand rfBand, string channel, ushort duration, ushort configPattern) :
            base(rfBand, channel)
        {
            // The base constructor has already stored band and channel before these two values are
            // set.
            Duration = duration;
            ConfigPattern = configPattern;
        }
        #endregion

        #region Public

        [PropertyOrder(0)]

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaTXAlignRequest; }
        }

        /// <summary>
        /// At the 3.84 MHz tick rate in the description, 3840 ticks last 1 ms, and the largest
        /// value, 65535, lasts about 17.07 ms.
        /// </summary>
        private ushort duration;
        [Description("Duration for which measurement is to be made\r\n" +
                     "\nUnit of measure: Duration in 3.84 MHz clock ticks\r\n")]
        [PropertyOrder(3)]
        public ushort Duration
        { get { return this.duration; } set { this.duration = value; } }

        private ushort configPattern;
        [PropertyOrder(4)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public ushort ConfigPattern
        { get { return this.configPattern; } set { this.configPattern = value; } }

        #endregion



     

    }
}
