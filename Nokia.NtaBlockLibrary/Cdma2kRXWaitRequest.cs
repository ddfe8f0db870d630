using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.TranslationSupport;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;



namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Representation of Cdma2kRXWaitRequest subblock (inherited from CdmaSubBlock)
    /// </summary>
    /// <remarks>Summary>Representation of Cdma2kRXWaitRequest subblock (inherited from CdmaSubBlock)<Summary>
    /// <remarks>Summary>Representation of Cdma2kRXWaitRequest subblock (inherited from CdmaSubBlock)<Summary>
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXWaitRequest : CdmaSubBlock
    {
        private RFSignalPath rfSignalPath;

        /// <summary>
        /// Q8 fixed point: the raw value divided by 256 gives dBm. For example, -20480 means -80
        /// dBm, 256 means 1 dBm and 1 means 1/256 dBm.
        /// </summary>
        private short triggerLevel;
        /// <summary>
        /// Counted in CDMA2K frames of 20 ms: 50 is one second, and the ushort maximum 65535 is
        /// about 1310.7 seconds.
        /// </summary>
        private ushort timeout;

        public Cdma2kRXWaitRequest() { }


        private Cdma2kRXWaitRequest(Cdma2kBand rfBand, String channel)
            : base(rfBand, channel)
        {
        }
        /// <summary>
        /// timeOut arrives as a short and is cast to ushort with no range check, so a negative
        /// value wraps around. For example, -1 becomes 65535 frames, the longest possible wait.
        /// </summary>
        public Cdma2kRXWaitRequest(Cdma2kBand rfBand, String channel, RFSignalPath rfSignal, short triggerLevel, short timeOut) : 
            base(rfBand, channel)
        {
            this.Channel = channel;
            this.RFSignalPath = rfSignal;
            // Stored as raw Q8, so pass -12800 for a trigger at -50 dBm.
            this.TriggerLevel = triggerLevel;
            this.Timeout = (ushort)timeOut;
        }
        #region SubBlock Members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.Cdma2kRXWaitRequest.
        /// </summary>
        /// <remarks/>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXWaitRequest; }
        }
       
        #endregion

        /// <summary>
        /// Type of the RF signal path
        /// </summary>
        /// <remarks>Summary>Type of the RF signal path<Summary>
        /// <remarks>Summary>Type of the RF signal path<Summary>
        /// <remarks/>
        [Description("RF Signal Path\r\n\n0: MainPath\r\n1: DiversityPath")]
        [PropertyOrder(3)]
        public RFSignalPath RFSignalPath
        {
            get { return rfSignalPath; }
            set { rfSignalPath = value; }
        }


        /// <summary>
        /// Trigger Level
        /// </summary>
        /// <remarks>Summary>Trigger Level<Summary>
        /// <remarks>Summary>Trigger Level<Summary>
        /// <remarks/>
         [Description(" Wait for a signal that is stronger or equal to the given expected level at antenna in dBm. (Must be given with enough margin!)Trigger Level [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128; 127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public short TriggerLevel
        {
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }

        /// <summary>
        /// Timeout
        /// </summary>
        /// <remarks>Summary>Timeout<Summary>
        /// <remarks>Summary>Timeout<Summary>
        /// <remarks/>
        [Description("Unit of measure: CDMA2K frame time\r\n\nAvailable Range: [0;1310,72]s Resolution: 20 ms/bit")]
        [PropertyOrder(5)]
        public ushort Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }


    }
}
