using System;
using System.ComponentModel;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Base for GSM results that also report the band and channel they apply to.
    /// </summary>
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public abstract class GsmResponseSubBlock : ResponseSubBlock
    {
        /// <summary>
        /// returns a new GSM subBlock response
        /// </summary>
        public GsmResponseSubBlock()
        {
        }

        /// <summary>
        /// returns a new GSM subBlock response
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        protected GsmResponseSubBlock(int status, int info)
           : base(status, info)
       {
       }

        /// <summary>
        /// returns a new GSM subBlock response
        /// </summary>
        /// <param name="rfBand"></param>
        /// <param name="channel"></param>
        public GsmResponseSubBlock(GsmBand rfBand, UInt16 channel)
		{
            // This constructor takes no status or info; those stay at the base defaults.
            this.RFBand = rfBand;
			this.Channel = channel;
		}
		
        /// <summary>
        /// Order 10 places RFBand after Channel (order 1) in the grid, although it is declared
        /// first.
        /// </summary>
        [UISupport.PropertyOrder(10)]
        [Description("Band" +
            "\r\n\n" +
            "0=GSM850, 1=GSM900, 2=GSM1800, 3=GSM1900" +
            "\r\n")]
        public GsmBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }

        /// <summary>
        /// The listed ranges are not enforced; any UInt16 is accepted.
        /// </summary>
        [UISupport.PropertyOrder(1)]
        [Description("ETSI channel" +
            "\r\n\n" +
            "(975-1023, 0-124, 128-251, 512-885)" +
            "\r\n")]
        public UInt16 Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }

        private GsmBand rfBand;
        private UInt16 channel;
    }

    /// <summary>
    /// Result of a GSM RX wait.
    /// </summary>
    public sealed class GsmRXWaitResponse : GsmResponseSubBlock
    {
        /// <summary>
        /// Q8 dBm is value / 256, so -23040 means -90 dBm.
        /// </summary>
        private short rssiValue;

        public GsmRXWaitResponse()
        {
        }

        public GsmRXWaitResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXWaitResponse; }
        }

        /// <summary>
        /// RSSI (Q8 dBm)
        /// </summary>
        public short RSSIValue
        {
            get { return this.rssiValue; }
            set { this.rssiValue = value; }
        }
    }
}
