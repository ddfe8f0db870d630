using System;
using System.Security.Permissions;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class can be used to specify the configuration of a RX Statistics operation. This class also contains Input and Output 
    /// parameters for the measurement.  
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXAlignRequest : CdmaSubBlock
    {

        #region Public Properties

        /// <summary>
        /// Defines RFSub Block type for Cdma2k RXAlign. By default it is Cdma2kRXAlignRequest.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed type tag for this request; the value does not depend on any field, so every
            // instance reports Cdma2kRXAlignRequest.
            get { return SubBlockType.Cdma2kRXAlignRequest; }
        }

        /// <summary>
        /// Defines RF signal path type for Cdma2k RXAlign.
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
        }

        /// <summary>
        /// Defines expected signal level for Cdma2k RXAlign.
        /// </summary>
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected level at the device antenna [dBm]\r\n\n" +
                     "(modem will find AGC setting for expected input level)\r\n" +
                     "Interpreted value = Value (Q8)\r\n" +
                     "Available Range: [-128.996 ,127.996] dBm\r\n" +
                     "Resolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            // Q8 fixed point: the raw short is dBm times 256. For example, -60 dBm is stored as
            // -15360, and the short range gives -32768/256 = -128 up to 32767/256 ≈ 127.996 dBm.
            get { return this.expectedLevel; }
            set { this.expectedLevel = value; }
        }

        /// <summary>
        /// Defines duration for Cdma2k RXAlign.
        /// </summary>
        [Description("Specifies the duration of time for which the measurement is to be made\r\n\n" +
                     "Unit of measure: CDMA2K chip time (1/1.2288MHz)\r\n" +
                     "Available Range: [0;53.333]ms \r\nResolution:   s/bit")]
        [PropertyOrder(5)]
        public UInt16 Duration
        {
            // Counted in CDMA2K chips at 1.2288 MHz. The maximum 65535 chips is 65535 / 1228800 s
            // ≈ 53.33 ms, which is the upper end of the described range.
            get { return this.duration; }
            set { this.duration = value; }
        }

        /// <summary>
        /// Defines Config pattern for Cdma2k RXAlign.
        /// </summary>
        [PropertyOrder(6)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public UInt16 ConfigPattern
        {
            // Passed through as given; no bit of the pattern is checked or interpreted here.
            get { return this.configPattern; }
            set { this.configPattern = value; }
        }

        #endregion

        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="Cdma2kRXAlignRequest"/> using given values.
        /// </summary>
        private Cdma2kRXAlignRequest(Cdma2kBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }
        
        #endregion

        /// <summary>
        /// Creates an instance of <see cref="Cdma2kRXAlignRequest"/>.
        /// </summary>
        public Cdma2kRXAlignRequest()
        {

        }
        /// <summary>
        /// Creates an instance of <see cref="Cdma2kRXAlignRequest"/> using given values.
        /// </summary>
        public Cdma2kRXAlignRequest(Cdma2kBand rfBand, string channel, RFSignalPath rfSignal, UInt16 duration, short expectedLevel)
            : base(rfBand, channel)
        {
            // ConfigPattern is not a parameter, so an instance built here keeps ConfigPattern at 0
            // until it is set afterwards.
            this.RFBand = rfBand;
            this.Channel = channel;
            this.RFSignalPath = rfSignal;
            this.Duration = duration;
            this.ExpectedLevel = expectedLevel;
        }

        #region Private members

        /// <remarks>NonSerialized attribute should be added to all fields in 'serializable' classes
        /// that does not implement parameterless constructor or don't need to be serialized
        /// (e.g. calculated fields).</remarks>
        [NonSerialized]
        private UInt16 duration;
        private UInt16 configPattern;
        short expectedLevel;
        private RFSignalPath rfSignalPath;

        #endregion
    }
}
