using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;



namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Wait for a signal that is stronger or equal to the given expected level at antenna in dBm.
    /// If during this block the expected signal doesn't appear the block passes away, but 
    /// status is set to "Sub-block invalid".
    /// NOTE that instrument must know exact block length when releasing this block.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXWaitV2Request : WcdmaSubBlock
    {
        #region private fields
        ushort timeout;
        short triggerLevel;
        RFSignalPath rfSignalPath;
        TriggerMode triggerMode;
        #endregion

        #region constructors

        /// <summary>
        /// For XML Serialization only
        /// </summary>
        public WcdmaRXWaitV2Request()
        {
        }

        private WcdmaRXWaitV2Request(WcdmaBand rfBand, string channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Instantiate a WcdmaRXWaitV2Request
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        /// <param name="rfSignalPath"></param>
        /// <param name="triggerLevel"></param>
        /// <param name="triggerMode"></param>
        /// <param name="timeout"></param>
        public WcdmaRXWaitV2Request(WcdmaBand rfBand,
                                    string channel,
                                    RFSignalPath rfSignalPath,
                                    short triggerLevel,
                                    TriggerMode triggerMode,
                                    ushort timeout)
            : base(rfBand, channel)
        {
            // All four values are stored as given. None of these setters checks a range, and their
            // order does not matter.
            TriggerLevel = triggerLevel;
            Timeout = timeout;
            TriggerMode = triggerMode;
            RFSignalPath = rfSignalPath;
        }
        #endregion
        /// <summary>
        /// SubBlockType
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXWaitV2Request; }
        }

        /// <summary>
        /// RF Signal Path
        /// 0: MainPath
        /// 1: DiversityPath
        /// </summary>
        [PropertyOrder(3)]
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            // Stored unchecked, so enum values beyond MainPath and DiversityPath pass through.
            set { rfSignalPath = value; }
        }


        /// <summary>
        /// Wait for a signal that is stronger or equal to the given expected level at antenna in dBm.
        /// Must be given with enough margin!
        /// 
        /// Interpreted value = Value (Q8)
        /// Available Range: [-128.996 ;127.996] dBm
        /// Resolution:  1/256 dBm/bit
        /// </summary>
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Wait for a signal that is stronger or equal to the given expected level at antenna in dBm.\r\nMust be given with enough margin!r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short TriggerLevel
        {
            // Q8 fixed point, where dBm = value / 256. For example, -25600 is -100 dBm and 384 is
            // 1.5 dBm. The short limits give -128 dBm up to 32767 / 256 ≈ 127.996 dBm.
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }


        /// <summary>
        /// Trigger Mode
        /// 0 = Rising edge, 1 = Falling edge
        /// </summary>
        [PropertyOrder(5)]
        [Description("Trigger Mode :\r\n0 = Rising edge, 1 = Falling edge")]
        public TriggerMode TriggerMode
        {
            // Stored unchecked, so values other than the two documented edges are kept as given.
            get { return triggerMode; }
            set { triggerMode = value; }
        }

        /// <summary>
        /// Timeout.
        /// Available Range: [0; 17.0667] ms
        /// Resolution: 1/3.84*10^6 s/bit
        /// </summary>
        [PropertyOrder(6)]
        [Description("Timeout, specifies the duration of time for which the measurement is to be made\r\n\nAvailable Range: [0; 17.0667] ms\r\nResolution: 1/3.84*10^6 s/bit")]
        public ushort Timeout
        {
            // Counts 3.84 MHz clock periods, so 3840 is 1 ms. The ushort maximum of 65535 gives
            // 65535 / 3840 ≈ 17.0667 ms, which is the documented upper bound.
            get { return timeout; }
            set { timeout = value; }
        }
    }
}
