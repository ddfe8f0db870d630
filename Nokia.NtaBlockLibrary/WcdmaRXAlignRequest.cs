/*
 * WCDMA receive alignment request. Band and channel come from the WcdmaSubBlock base. This class
 * adds a signal path, an expected Q8 input level, a duration in clock ticks and a configuration
 * bit pattern. The public full constructor sets only duration and pattern, so RFSignalPath and
 * ExpectedLevel keep their defaults until their setters are used.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXAlignRequest : WcdmaSubBlock, ISerializable
    {		
        #region Fields

        private ushort duration;
        private ushort configPattern;
        private RFSignalPath rfSignalPath;
        private short expectedLevel;

        #endregion

        #region Constructors

        public WcdmaRXAlignRequest()
        {
        }

        /// <summary>
        /// Private, so only code inside this class can call it; all four added values stay at their
        /// defaults.
        /// </summary>
        private WcdmaRXAlignRequest(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        public WcdmaRXAlignRequest(WcdmaBand rfBand, string channel,  ushort duration, ushort configPattern)
            : base(rfBand, channel)
        {
			this.Duration = duration;
            this.ConfigPattern = configPattern;
        }


        #endregion

        #region Properties

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WcdmaRXAlignRequest;
            }
        }

        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }

        /// <summary>
        /// Signed Q8 fixed point, where dBm = value / 256, so -15360 means -60 dBm.
        /// </summary>
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short ExpectedLevel
        {
            get { return expectedLevel; }
            set { expectedLevel = value; }
        }

        /// <summary>
        /// Counts 3.84 MHz clock ticks per the description, so 3840 ticks is 1 ms and the ushort
        /// maximum of 65535 is about 17.07 ms.
        /// </summary>
        [PropertyOrder(5)]

        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in 3.84 MHz clock ticks\r\n")]
        public ushort Duration
        {
            get { return duration; }
            set
            {
                 duration = value; 
            }
        }

        [PropertyOrder(6)]
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        public ushort ConfigPattern
        {
            get { return configPattern; }
            set { configPattern = value; }
        }
        #endregion

    }
}
