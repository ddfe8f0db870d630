using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Runtime.Serialization;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This SubBlock will start a TX ALIGN state using signal on the given frequency. During
    /// this state the device will calibrate its TX-chain using various methods (specified by vendor).
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed  class LteTXAlignRequest : LteSubBlock, ISerializable
    {
        public LteTXAlignRequest()
            : base() { }
        
        private LteTXAlignRequest(LteBand rfBand, string channel)
            : base(rfBand, channel)
        { }
        /// <summary>
        /// Band and channel are handled by LteSubBlock. Duration and pattern are stored as given,
        /// with no range check.
        /// </summary>
        public LteTXAlignRequest(LteBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteTXAlignRequest; }
        }
        /// <summary>
        /// Duration for which measurement is to be made
        /// 
        /// Unit of measure: Duration in LTE sub frames
        /// 
        /// </summary>
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in LTE sub frames\r\n")]
        [PropertyOrder(3)]
        public ushort Duration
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
        /// <summary>
        /// Calibration bit pattern ,vendor specified calibrations, can include self calibrations
        /// </summary>
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [PropertyOrder(4)]
        public ushort ConfigPattern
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

        /// <summary>
        /// Counted in LTE subframes of 1 ms each, so 1000 means 1 s and the ushort maximum of 65535
        /// is about 65.5 s.
        /// </summary>
        private ushort duration;
        /// <summary>
        /// Bit pattern that selects vendor-defined calibrations. Its bits are stored as given and
        /// are not interpreted here.
        /// </summary>
        private ushort configPattern;
    }
}
