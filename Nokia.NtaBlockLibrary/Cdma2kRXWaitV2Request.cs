using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Security.Permissions;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary {
    /// <summary>
    /// This class can be used to specify the configuration of a trigger signal 
    /// detection measurement. 
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXWaitV2Request : CdmaSubBlock {
        /// <summary>
        /// Creates an instance of <see cref="Cdma2kRXWaitV2Request"/>.
        /// </summary>
        public Cdma2kRXWaitV2Request() {

        }

        #region Public Properties

        /// <summary>
        /// Defines RFSub Block type for Cdma2k RXWait. By default it is Cdma2kRXWaitV2Request.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType {
            // Fixed type tag for this request; every instance reports Cdma2kRXWaitV2Request
            // whatever its field values.
            get { return SubBlockType.Cdma2kRXWaitV2Request; }
        }

        /// <summary>
        /// Defines RF signal path type for Cdma2k RXWait.
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// Defines wait level for Cdma2k RXWait.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        [Description("" +
            " Wait for a signal that is stronger or equal to the given expected level at antenna in dBm. (Must be given with enough margin!)" +
            "Trigger Level [dBm]\r\n\n" +
            "Interpreted value = Value (Q8)\r\n" +
            "Available Range: [-128; 127.996] dBm\r\n" +
            "Resolution:  1/256 dBm/bit")]
        public short TriggerLevel {
            // Q8 fixed point, raw value = dBm × 256. A trigger at -70 dBm is -17920; the signal
            // must reach at least this level to trigger.
            get { return this.triggerLevel; }
            set { this.triggerLevel = value; }
        }

        /// <summary>
        /// Defines edge type for Cdma2k RXWait.
        /// </summary>
        [Description("Trigger Mode :\r\n0 = Rising edge, 1 = Falling edge")]
        [PropertyOrder(5)]
        public TriggerMode TriggerMode {
            get { return this.triggerMode; }
            set { this.triggerMode = value; }
        }

        /// <summary>
        /// Defines timeout value for Cdma2k RXWait.
        /// </summary>
        [PropertyOrder(6)]
        [Description("Unit of measure: CDMA2K frame time\r\n\n" +
                "Available Range: [0;1310,72]s Resolution: 20 ms/bit")]
        public UInt16 Timeout {
            // Counted in 20 ms CDMA2K frames. The maximum 65535 frames gives 65535 × 20 ms =
            // 1310.7 s; for example, 50 frames is 1 s.
            get { return this.timeout; }
            set { this.timeout = value; }
        }
        #endregion

        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="Cdma2kRXWaitV2Request"/> using given values.
        /// </summary>
        private Cdma2kRXWaitV2Request(Cdma2kBand rfBand, string channel)
            : base(rfBand, channel) {
        }

        /// <summary>
        /// Creates an instance of <see cref="Cdma2kRXWaitV2Request"/> using given values.
        /// </summary>
        public Cdma2kRXWaitV2Request(Cdma2kBand rfBand, string channel, RFSignalPath rfSignal, short triggerLevel, TriggerMode triggerMode, short timeOut)
            : base(rfBand, channel) {
            // The band is only handed to the base constructor. Channel is passed there and also
            // assigned again through its property.
            this.Channel = channel;
            this.RFSignalPath = rfSignal;
            this.TriggerLevel = triggerLevel;
            this.TriggerMode = triggerMode; 
            // timeOut is a short, and this cast runs in the default unchecked context. A negative
            // value wraps, so -1 becomes 65535 frames, about 1310.7 s.
            this.Timeout = (UInt16)timeOut;
        }

     

        #endregion

        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        RFSignalPath rfSignalPath;
        private short triggerLevel;
        private TriggerMode triggerMode;
        private UInt16 timeout;
        #endregion
    }
}
