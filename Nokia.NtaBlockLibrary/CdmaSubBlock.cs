using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Represents a CDMA2k sub block which contains used radio band and channel.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class CdmaSubBlock : SubBlock
    {
        /// <summary>
        /// Under field-based binary serialization this field is skipped and comes back as the enum
        /// default.
        /// </summary>
        [NonSerialized]
        private Cdma2kBand rfBand;
        private string channel;

        /// <summary>
        /// Creates a new instance of the <see cref="CdmaSubBlock" /> class.
        /// </summary>
        public CdmaSubBlock()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="CdmaSubBlock" /> class.
        /// </summary>
        /// <param name="rfBand">The cdma2k RF band.</param>
        /// <param name="channel">The RF channel.</param>
        public CdmaSubBlock(Cdma2kBand rfBand, string channel)
        {
            // Both values go through the property setters, which store them without validation;
            // the channel text is not parsed here.
            this.RFBand = rfBand;
            this.Channel = channel;
        }

        /// <summary>
        /// RF band
        /// </summary>
        [PropertyOrder(1)]
        [Description("Band\r\n\nCDMA2K_0: 800 MHz cellular band\r\nCDMA2K_1: 1.8 to 2.0 GHz PCS band\r\n" +
                     "CDMA2K_2 ... CDMA2K_21: see 3GPP2 C.S0057 band classes")]
        public Cdma2kBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        /// <summary>
        /// Channel
        /// </summary>
        [PropertyOrder(2)]
        [Description("Channel\r\n\nChannel number of the band class")]
        public string Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }
    }
}
