using System;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.TranslationSupport;
using Nokia.NtaBlockLibrary.Utility;



namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Representation of LteRXAlignRequest subblock (inherited from LteSubBlock)
    /// </summary>
    /// <remarks>Summary>Representation of LteRXAlignRequest subblock (inherited from LteSubBlock)<Summary>
    /// <remarks>Summary>Representation of LteRXAlignRequest subblock (inherited from LteSubBlock)<Summary>
    /// </remarks>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteRXAlignRequest : LteSubBlock, ISerializable
    {
        private ushort duration;
        private ushort configPattern;
        private RFSignalPath rfSignalPath;
        /// <summary>
        /// Q8 fixed point at 1/256 dBm per bit, so -12800 stands for -50 dBm.
        /// </summary>
        private short expectedLevel;


        /// <summary>
        /// Leaves every field at zero: Duration 0, ConfigPattern 0, ExpectedLevel 0 dBm, and signal
        /// path 0, which the description lists as MainPath.
        /// </summary>
        public LteRXAlignRequest() { }

        /// <summary>
        /// Sets only band and channel; the remaining fields keep their zero defaults.
        /// </summary>
        private LteRXAlignRequest(LteBand rfBand, String channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Initializes an instance of LteRXAlignRequest 
        /// </summary>
        /// <remarks>Summary>Initializes an instance of LteRXAlignRequest <Summary>
        /// <remarks>Summary>Initializes an instance of LteRXAlignRequest <Summary>
        /// <remarks/>
        public LteRXAlignRequest(LteBand rfBand, string channel, ushort duration,  ushort configPattern)
            : base(rfBand, channel)
        {
            // RFSignalPath and ExpectedLevel are not constructor arguments. They stay 0 (main
            // path, 0 dBm) until set through their properties.
            this.Duration = duration;
            this.ConfigPattern = configPattern;
        }

        #region SubBlock Members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.LteRXAlignRequest.
        /// </summary>
        /// <remarks/>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed tag for this sub block type; PropertyOrder(0) lists it first.
            get { return SubBlockType.LteRXAlignRequest; }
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
        /// The expected signal level including possible external attenuation.Modem uses this value
        /// for signal conditioning setup before measurement.
        /// </summary>
        /// <remarks>Summary>Expected signal level<Summary>
        /// <remarks>Summary>Expected signal level<Summary>
        /// </remarks>
        [PropertyOrder(4)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Expected level at the device antenna [dBm]\r\n\n(modem will find AGC setting for expected input level)\r\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short ExpectedLevel
        {
            get { return expectedLevel; }
            set { expectedLevel = value; }
        }
        /// <summary>
        /// Duration for which measurement is to be made.
        /// </summary>
        /// <remarks>Summary>Duration for which measurement is to be made<Summary>
        /// <remarks>Summary>Duration for which measurement is to be made<Summary>
        /// <remarks/>
        [PropertyOrder(5)]
        [Description("Duration for which measurement is to be made\r\n\nUnit of measure: Duration in LTE Sub frames (1ms)\r\n")]
        public ushort Duration
        {
            get { return duration; }
            set { duration = value; }
        }

        /// <summary>
        /// Calibration parameters encoded into 16-bit word ,bit pattern of parameter configuration for modem
        /// </summary>
        /// <remarks>Summary> Calibration parameters encoded into 16-bit word ,bit pattern of parameter configuration for modem<Summary>
        /// <remarks>Summary> Calibration parameters encoded into 16-bit word ,bit pattern of parameter configuration for modem<Summary>
        /// </remarks>
        [Description("Calibration bit pattern ,vendor specified calibrations, can include self calibrations")]
        [PropertyOrder(6)]
        public ushort ConfigPattern
        {
            // Stored as a raw 16-bit word; no bit of the pattern is checked here.
            get { return configPattern; }
            set { configPattern = value; }
        }

        /// <summary>
        /// Get expected level in dBm
        /// </summary>
        /// <returns>expected level in dBm</returns>
        public double GetExpectedLevelInDbm()
        {
            // Converts the Q8 raw value to dBm. For example, -7680 gives -30.0 and 128 gives 0.5.
            double res = NumberConversions.ConvertQ8ToDouble(expectedLevel);
            return res;
        }

        /// <summary>
        /// Get time in miliseconds.
        /// </summary>
        /// <returns>time in ms</returns>
        public double GetTimeInMilliseconds()
        {
            // Duration counts 1 ms sub frames, so the count is already in milliseconds: 40 gives
            // 40.0.
            double res = duration;
            return res;
        }



    }
}
