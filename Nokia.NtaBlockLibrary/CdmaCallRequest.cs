/*
 * Holds the parameters for setting up a CDMA call as a subblock: protocol, band, downlink channel
 * and two Q8 power levels. The values are filled either by the five-argument constructor or one at
 * a time through the properties after the empty constructor. The properties are plain reads and
 * writes with no range checks, so any Int16 or string is kept exactly as given. SubBlockType
 * always returns CdmaCallRequest, which tags this subblock kind.
 */
using System;
using Nokia.NtaBlockLibrary.TranslationSupport;
using Nokia.NtaBlockLibrary.UISupport;
using Nokia.NtaBlockLibrary.Utility;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// A class containing parameters information to assing into a call (including call setup)
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class CdmaCallRequest : SubBlock, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Only this field carries NonSerialized; the band, channel and power fields do not.
        /// </summary>
        [NonSerialized]
        private CdmaProtocol protocol;
        private Cdma2kBand rfBand;
        /// <summary>
        /// The channel is kept as text and is not parsed or checked here, so a null or empty value
        /// is stored as is.
        /// </summary>
        private string downLinkChannel;
        /// <summary>
        /// Q8 fixed point, as the property description states: 1/256 dBm per bit, so a stored 5120
        /// means 20 dBm and -2560 means -10 dBm.
        /// </summary>
        private Int16 txClosedLoopPower;
        /// <summary>
        /// Uses the same Q8 encoding as the TX power field.
        /// </summary>
        private Int16 rxDownlinkLevel;

        #region Constructors
        /// <summary>
        /// Initializes an empty instance of CdmaCallRequest
        /// </summary>
        public CdmaCallRequest()
            : base()
        {
        }

       
        #endregion


        #region Subblock properties
        /// <summary>
        /// Gets the Subblock type of this subblock.
        /// </summary>
        /// <remarks/>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.CdmaCallRequest; }
        }


        [PropertyOrder(1)]
        [Description("0=cdma, 1=cdma2k")]
        public CdmaProtocol Protocol
        {
            get { return this.protocol; }
            set { this.protocol = value; }
        }

        [PropertyOrder(2)]
        [Description("Band,  0=band_0, 1=band_1, 2=band_2, ..")]
        public Cdma2kBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }

        [PropertyOrder(3)]
        [Description("3gpp cdma channel")]
        public string DownLinkChannel
        {
            get { return downLinkChannel; }
            set { downLinkChannel = value; }
        }

        /// <summary>
        /// TX loop RF output power
        /// </summary>
        /// <remarks/>
        [PropertyOrder(4)]
        [Description("Interpreted value = Value (Q8)\r\nUnit of measure [dBm]\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit\r\n")]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public Int16 TXClosedLoopPower
        {
            get { return this.txClosedLoopPower; }
            set { this.txClosedLoopPower = value; }
        }

        /// <summary>
        /// Power level for signal generator
        /// </summary>
        /// <remarks/>
        [Description("Interpreted value = Value (Q8)\r\nUnit of measure [dBm]\r\nAvailable Range: [-128.996 ,127.996] dBm\r\nResolution:  1/256 dBm/bit\r\n")]
        [PropertyOrder(5)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        public Int16 RxDownlinkLevel
        {
            get { return rxDownlinkLevel; }
            set { rxDownlinkLevel = value; }
        }
        #endregion


        /// <summary>
        /// Copies each argument straight into its field without validation, with cdmaBand going to
        /// rfBand. It sets all five values at once, unlike the empty constructor.
        /// </summary>
        public CdmaCallRequest(CdmaProtocol protocol, Cdma2kBand cdmaBand, String downLinkChannel, Int16 txClosedLoopPower, Int16 rxDownlinkLevel )
        {
            this.protocol = protocol;
            this.rfBand = cdmaBand;
            this.downLinkChannel = downLinkChannel;
            this.txClosedLoopPower = txClosedLoopPower;
            this.rxDownlinkLevel = rxDownlinkLevel;
        }

  
    }
}
