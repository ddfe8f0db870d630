/*
 * Holds the settings for a WCDMA call request: band, downlink UARFCN, a reference measurement
 * channel rate, and Q8 dBm levels for TX closed-loop power and RX downlink level. The RMC property
 * accepts only the five listed data rates, but the five-argument constructor writes fields
 * directly and skips that check.
 */
namespace Nokia.NtaBlockLibrary
{
    using System;
    using System.ComponentModel;
    using Nokia.NtaBlockLibrary.UISupport;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    [System.SerializableAttribute()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public sealed class WcdmaCallRequest : SubBlock, ISerializable
    {

        #region | member variable |
        /// <summary>
        /// NonSerialized affects only binary serialization; the band is still exposed through the
        /// public RFBand property.
        /// </summary>
        [NonSerializedAttribute]
        private WcdmaBand rfBand;
        /// <summary>
        /// Kept as a string with no parsing or range check here.
        /// </summary>
        private string downLinkChannel;
        short txClosedLoopPower;
        short rxDownlinkLevel;
        /// <summary>
        /// Defaults to 12.2, the first rate the RMC setter accepts.
        /// </summary>
        float rmc = 12.2f;
        #endregion
        #region | constructor |
        public WcdmaCallRequest()
            : base()
        {
        }
        #endregion

        #region | overrides |
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WcdmaCallRequest;
            }
        }
        #endregion

        #region | SubBlock properties |
        [PropertyOrder(1)]
        [Description("Wcdma Band")]
        public WcdmaBand RFBand
        {
            get
            {
                return rfBand;
            }
            set
            {
                rfBand = value;
            }
        }
        [PropertyOrder(2)]
        [Description("3gpp uarfcn")]
        public string DownLinkChannel
        {
            get
            {
                return downLinkChannel;
            }
            set
            {
                downLinkChannel = value;
            }
        }

        [Description("Reference measurement channels defined data rates of \r\n" +
            "12.2 (default) / 64 / 144 / 384 / 2048 kbit/s")]
        [PropertyOrder(3)]
        public float RMC
        {
            get { return rmc; }
            set 
            {
                // Exact float comparison: the value must equal one of the five float constants, so
                // 12.25 or 128 throws NotSupportedException and the current rate stays.
                if (value == 12.2f || value == 64.0f || value == 144.0f || value == 384.0f || value == 2048.0f)
                {
                    rmc = value;
                }
                else
                {
                    throw new NotSupportedException("RMC values can be any of 12.2 / 64.0 / 144.0 / 384.0 / 2048.0 ");
                }
            }
        }

        /// <summary>
        /// The value is dBm times 256 in a signed 16-bit word: -5120 means -20 dBm and 2560 means
        /// 10 dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [PropertyOrder(4)]
        [Description("Interpreted value = " +
            "Value (Q8)\r\n" +
            "Unit of measure [dBm]\r\n" +
            "Available Range: [-128.996 ,127.996] dBm\r\n" +
            "Resolution:  1/256 dBm/bit\r\n")]
        public short TXClosedLoopPower
        {
            get 
            {
                return txClosedLoopPower;
            }
            set
            {
                txClosedLoopPower = value;
            }
        }

        /// <summary>
        /// Same Q8 encoding as TXClosedLoopPower; the Int16 limits -32768 and 32767 correspond to
        /// -128 and about 127.996 dBm.
        /// </summary>
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Interpreted value = " +
            "Value (Q8)\r\n" +
            "Unit of measure [dBm]\r\n" +
            "Available Range: [-128.996 ,127.996] dBm\r\n" +
            "Resolution:  1/256 dBm/bit\r\n")]
        [PropertyOrder(5)]
        public short RxDownlinkLevel
        {
            get 
            {
                return rxDownlinkLevel;
            }
            set
            {
                rxDownlinkLevel = value;
            }
        }
        #endregion

        #region | constructor |
        /// <summary>
        /// Assigns the fields directly, so a rate such as 100 is stored without the RMC check; the
        /// implicit base() call runs first.
        /// </summary>
        public WcdmaCallRequest(WcdmaBand wcdmaBand, string downLinkChannel, float rmc, short txClosedLoopPower, short rxDownlinkLevel)
        {
            this.rfBand = wcdmaBand;
            this.downLinkChannel = downLinkChannel;
            this.rmc = rmc;
            this.txClosedLoopPower = txClosedLoopPower;
            this.rxDownlinkLevel = rxDownlinkLevel;
        }
        #endregion
    }
}
