/*
 * Abstract base for WLAN requests, holding the band/standard code and the channel shared by its
 * subclasses. It writes and reads both values itself, under the keys wlanBand and channel, on top
 * of what SubBlock stores. The XmlInclude attributes let XmlSerializer accept WlanRXTriggerRequest
 * and WlanRXRssiRequest where a WlanRequest is declared.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// abstract request for wlan
    /// </summary>
    [XmlInclude(typeof(WlanRXTriggerRequest))]
    [XmlInclude(typeof(WlanRXRssiRequest))]
    public abstract class WlanRequest : SubBlock, ISerializable
	{
        /// <summary>
        /// constructor of a new wlan request
        /// </summary>
		public WlanRequest()
		{
		}

        /// <summary>
        /// constructor of a new wlan request
        /// </summary>
        /// <param name="wlanBand"></param>
        /// <param name="channel"></param>
		public WlanRequest(WlanBand wlanBand, UInt16 channel)
		{
			this.WlanBand = wlanBand;
			this.Channel = channel;
		}

        /// <summary>
        /// No check is made here; the description gives the valid range per band, for example 0 to
        /// 14 at 2.4 GHz.
        /// </summary>
        [UISupport.PropertyOrder(2)]
        [Description("Channel used for the given band" +
            "\r\n\n" +
            "2.4 GHz : [0; 14]" + "\r\n" +
            "4.9 GHz : [0; 19]" + "\r\n" +
            "5 GHz   : [0; 199]")]
        public UInt16 Channel
        {
            get { return this.channel; }
            set { this.channel = value;}
        }

        /// <summary>
        /// In the listed values, the low byte picks the band (0, 1 or 2 for 2.4, 4.9 and 5 GHz) and
        /// the high byte picks the standard; for example, 0x0602 is 5 GHz with 802.11ac.
        /// </summary>
        [UISupport.PropertyOrder(1)]
        [Description("Choose between: 2.4 / 4.9 / 5 GHz. band and respective standard " +
            "\r\n\n" +
           "Value----Band-------------Standard-----NTALibName" + "\n" +
           "0x0000-----2.4 GHz Band-----CW-----------2.4GHz_CW" + "\n" +
           "0x0200-----2.4 GHz Band-----802.11b------2.4GHz_11b" + "\n" +
           "0x0300-----2.4 GHz Band-----802.11g------2.4GHz_11g" + "\n" +
           "0x0400-----2.4 GHz Band-----802.11n------2.4GHz_11n" + "\n" +
           "0x0700-----2.4 GHz Band-----802.11ad------2.4GHz_11ad" + "\n" +
           "0x0001-----4.9 GHz Band-----CW-----------4.9GHz_CW" + "\n" +
           "0x0501-----4.9 GHz Band-----802.11y------4.9GHz_11y" + "\n" +
           "0x0002-----5 GHz Band-------CW-----------5.0GHz_CW" + "\n" +
           "0x0102-----5 GHz Band-------802.11a------5.0GHz_11a" + "\n" +
           "0x0402-----5 GHz Band-------802.11a------5.0GHz_11n" + "\n" +
           "0x0602-----5 GHz Band-------802.11ac------5.0GHz_11ac" + "\n" +
            "0x0702-----5 GHz Band-------802.11ad------5.0GHz_11ad" + "\n")]
        public WlanBand WlanBand
        {
            get { return this.wlanBand; }
            set { this.wlanBand = value; }
        }

        [NonSerialized]
        private WlanBand wlanBand;
        private UInt16 channel;

        #region ISerializable Members

        /// <summary>
        /// The method is marked new, but because WlanRequest lists ISerializable in its own base
        /// list, the interface maps to this method. It stores SubBlock's data first and then the
        /// two fields by name.
        /// </summary>
        public new  void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("wlanBand", this.wlanBand);
            info.AddValue("channel", this.channel);
        }
      
       
        /// <summary>
        /// This is the deserialization counterpart: its keys must match those written in
        /// GetObjectData, and the base reads its own entries before band and channel are restored.
        /// </summary>
        protected WlanRequest(SerializationInfo info, StreamingContext context)
            : base(info,context)
        {
            this.wlanBand = (WlanBand)info.GetValue("wlanBand", typeof(WlanBand));
            this.channel = info.GetUInt16("channel");
        }

        #endregion
    }
}
