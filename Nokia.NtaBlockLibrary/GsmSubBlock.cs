using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Text;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Represents a GsmSubBlock which contains used radio band and channel.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public abstract class GsmSubBlock : SubBlock, ISerializable
    {
        /// <summary>
        /// Marked NonSerialized, yet GetObjectData writes rfBand and the serialization constructor
        /// reads it back, so the band still round-trips.
        /// </summary>
        [NonSerialized]
        private GsmBand rfBand;

        /// <summary>
        /// The setter stores any string, including null or empty. The ARFCN ranges listed on
        /// Channel are not checked here.
        /// </summary>
        private string channel;
        
        /// <summary>
        /// Creates a new instance of the <see cref="GsmSubBlock" /> class.
        /// </summary>
        public GsmSubBlock()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="GsmSubBlock" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used;</param>
        public GsmSubBlock(GsmBand rfBand, string channel)
        {
            this.RFBand = rfBand;
            // Any exception from the Channel setter is rethrown as a plain Exception with message
            // "invalid channel", keeping the original as the inner exception.
            try
            {
                this.Channel = channel;
            }
            catch (Exception ex)
            {
                throw new Exception("invalid channel", ex);
            }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="GsmSubBlock" /> class.
        /// </summary>
        /// <param name="strRFBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        public GsmSubBlock(string strRFBand, string channel)
        {
            // The band is parsed outside the try, so a bad band string raises its own exception
            // unwrapped, not "invalid channel".
            GsmBand rfBand = StringConversions.Convert(strRFBand);
            this.RFBand = rfBand;
            try
            {
                this.Channel = channel;
            }
            catch (Exception ex)
            {
                throw new Exception("invalid channel", ex);
            }
        }

        #region Properties
        /// <summary>
        /// The RF band to be used.
        /// </summary>
        [Description("Band")]
        [UISupport.PropertyOrder(1)]
        public GsmBand RFBand 
        {
            set { rfBand= value; }
            get { return rfBand; }    
        }

        /// <summary>
        /// The channel number in ARFCN (absolute radio frequency carrier number) to be used.
        /// <example>
        /// <para>GSM 850:  128-251</para>
        /// <para>GSM 900:  975-1023 | 0-124 </para>
        /// <para>GSM1800: 512-885 </para>
        /// <para>GSM1900: 512-810 </para>
        /// </example>
        /// </summary>
        [UISupport.PropertyOrder(2)]
        [Description("ETSI Channel\r\n\nGSM 850:  128-251\r\nGSM 900:  975-1023 | 0-124\r\nGSM1800: 512-885\r\nGSM1900: 512-810\r\n")]
        public string Channel 
        {
            set { channel = value; }
            get { return channel; }    
        }
        #endregion

        /// <summary>
        /// Base data is written first, then "rfBand" and "channel". These key names must match what
        /// the protected constructor below reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("rfBand", rfBand);
            info.AddValue("channel", channel);
        }

        /// <summary>
        /// needed for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected GsmSubBlock(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

            // Keys and types must match GetObjectData. A missing key makes SerializationInfo
            // throw.
            rfBand = (GsmBand)info.GetValue("rfBand", typeof(GsmBand));
            channel = info.GetString("channel");
        }
    }
}
