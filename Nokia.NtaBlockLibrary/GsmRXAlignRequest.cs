using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// GsmRXAlignRequest
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public sealed class GsmRXAlignRequest : GsmSubBlock, ISerializable
    {
        private ushort duration;

        private ushort configPattern;

        private RFSignalPath rfSignalPath;
        
        /// <summary>
        /// 0 in Q8 means 0 dBm, so ExpectedLevel defaults to 0 dBm.
        /// </summary>
        private short expectedLevel = 0;

        /// <summary>
        /// Creates a new instance of the <see cref="GsmRXAlignRequest" /> class.
        /// </summary>
        public GsmRXAlignRequest()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="GsmRXAlignRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        private GsmRXAlignRequest(GsmBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="GsmRXAlignRequest" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        /// <param name="duration">Duration for which measurement is to be made</param>
        /// <param name="configPattern">AGC setting external path + LNA-C-gain Default 0</param>
        public GsmRXAlignRequest(GsmBand rfBand, string channel, ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
            // Only Duration and ConfigPattern are set here; RFSignalPath and ExpectedLevel keep
            // their defaults (enum value 0 and 0 dBm).
            this.Duration = duration;
            this.ConfigPattern = configPattern;     
        }
        #region Properties
        /// <summary>
        /// The subblock type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXAlignRequest; }
        }

        /// <summary>
        /// Indicates the RF path, the measurement should be done to
        /// </summary>
        [UISupport.PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            set { rfSignalPath = value; }
            get { return rfSignalPath; }
        }

        /// <summary>
        /// The expected level, the power measurment should occur
        /// </summary>
        /// <remarks>
        /// Unit of measure: Q8 encoded dBm
        /// Available Range: -128.996 to +127.996
        /// Resolution: 1/256 dBm/bit
        /// </remarks>
        [UISupport.PropertyOrder(4)]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            // Stored as raw Q8 at 1/256 dBm per bit: -2560 means -10 dBm and 1 means about 0.004
            // dBm; 32767 gives the 127.996 dBm top.
            set { expectedLevel = value;}
            get { return expectedLevel; }
        }

        /// <summary>
        /// Duration for which measurement is to be made
        /// </summary>
        /// <remarks>
        /// Unit of measure: Duration in number of GSM frame 
        /// </remarks>
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in number of GSM frame \r\n")]
        [UISupport.PropertyOrder(5)]
        public ushort Duration
        {
            set { duration = value; }
            get { return duration; }
        }

        /// <summary>
        /// Configuration settings for external path and LNA-C-gain.
        /// </summary>
        /// <remarks>
        /// Bit 12:5: LNA-C gain exponent  (internal network)
        /// Bit 4: Enable of external RF switch
        /// Bit 3:0: External RF path settings (external network)
        /// Default 0
        /// </remarks>
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [UISupport.PropertyOrder(6)]
        public ushort ConfigPattern
        {
            // Bits 12:5 hold the LNA-C gain exponent, bit 4 enables the external RF switch, bits
            // 3:0 pick the external path. Example: 0x0015 sets bit 4 and path 5 with exponent 0;
            // exponent 3 adds 3 << 5 = 0x0060.
            set { configPattern = value; }
            get { return configPattern; }
        }
        #endregion

        /// <summary>
        /// Returns the ExpectedLevel in dBm.
        /// </summary>
        /// <returns>dBm</returns>
        public double GetExpectedLevelInDbm()
        {
            // Converts the raw Q8 field, so -2560 gives -10.0.
            double val = NumberConversions.ConvertQ8ToDouble(expectedLevel);
            return val;
        }

        /// <summary>
        /// Returns the Measurment Duration in Milliseconds.
        /// </summary>
        /// <returns>ms</returns>
        public double GetTimeInMilliseconds()
        {
            // Frames times the GSM frame length in seconds, times 1000 for ms; a Duration of 0
            // gives 0 ms.
            double val = duration * SignalAdaption.Constant.gsmFrameTimeSec * 1000;
            return val;
        }
    }
}
