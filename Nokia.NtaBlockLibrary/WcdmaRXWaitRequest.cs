using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.Properties;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This SubBlock is used to wait a specific signal strength (triggerLevel) on a
    /// WCDMA band.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXWaitRequest  : WcdmaSubBlock    
    {
        public WcdmaRXWaitRequest()
            : base()
        { }
     
        private WcdmaRXWaitRequest(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        { }
        /// <summary>
        /// Band and channel go to WcdmaSubBlock. Trigger level, timeout and signal path are set
        /// through the properties without range checks.
        /// </summary>
        public WcdmaRXWaitRequest(WcdmaBand rfBand, string channel, short triggerLevel, ushort timeout, RFSignalPath rfSignalPath)
            : base(rfBand, channel)
        {
            this.TriggerLevel = triggerLevel;
            this.Timeout = timeout;
            this.RFSignalPath = rfSignalPath;
        }


        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXWaitRequest; }
        }
        /// <summary>
        /// RF Signal Path
        /// 
        /// 0: MainPath
        /// 1: DiversityPath
        /// </summary>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }


        /// <summary>
        /// Wait for a signal that is stronger or equal to the given expected level at antenna in dBm.
        /// Must be given with enough margin!r
        /// 
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.996 ,127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// </summary>
        [Description("Wait for a signal that is stronger or equal to the given expected level at antenna in dBm.\r\nMust be given with enough margin!r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        public short TriggerLevel
        {
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }

        /// <summary>
        /// Timeout, specifies the duration of time for which the measurement is to be made
        /// 
        /// Available Range: [0; 17.0667] ms
        /// Resolution: 1/3.84*10^6 s/bit
        /// </summary>
        [Description("Timeout, specifies the duration of time for which the measurement is to be made\r\n\nAvailable Range: [0; 17.0667] ms\r\nResolution: 1/3.84*10^6 s/bit")]
        [PropertyOrder(5)]
        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        /// <summary>
        /// Counts WCDMA chips of 1/3.84 MHz each, so 3840 is 1 ms and 65535 is about 17.07 ms.
        /// </summary>
        private ushort timeout;
        /// <summary>
        /// Q8 fixed point, value/256 dBm: -90 dBm is stored as -23040. The short range covers about
        /// -128 to 127.996 dBm.
        /// </summary>
        private short triggerLevel;
        private RFSignalPath rfSignalPath;
    }
}
