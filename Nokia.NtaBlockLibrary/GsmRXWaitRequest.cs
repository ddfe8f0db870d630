using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// handles GSM rx wait request commands
    /// </summary>
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public sealed class GsmRXWaitRequest : GsmSubBlock, ISerializable
	{
        /// <summary>
        /// returns a new GSM RX wait request
        /// </summary>
		public GsmRXWaitRequest()
        {
        }

        /// <summary>
        /// returns a new GSM RX wait request for the given band and channel
        /// </summary>
        /// <param name="band"></param>
        /// <param name="channel"></param>
        private GsmRXWaitRequest(GsmBand band, string channel)
            : base(band, channel)
        {
        }

        /// <summary>
        /// returns a new GSM RX wait request
        /// </summary>
        /// <param name="band"></param>
        /// <param name="channel"></param>
        /// <param name="triggerLevel"></param>
        /// <param name="timeout"></param>
        /// <param name="rfSignalPath"></param>
        public GsmRXWaitRequest(GsmBand band, string channel, Int16 triggerLevel, UInt16 timeout, RFSignalPath rfSignalPath)
            : base(band, channel)
		{
			// Band and channel are handled by GsmSubBlock before these assignments run.
			this.TriggerLevel = triggerLevel;
			this.Timeout = timeout;
            this.RFSignalPath = rfSignalPath;
        }

        /// <summary>
        /// returns a new GSM RX wait request
        /// </summary>
        /// <param name="band"></param>
        /// <param name="channel"></param>
        /// <param name="triggerLevel"></param>
        /// <param name="timeout"></param>
        /// <param name="rfSignalPath"></param>
        public GsmRXWaitRequest(string band, string channel, Int16 triggerLevel, UInt16 timeout, RFSignalPath rfSignalPath)
            : base(band, channel)
        {
            // Same as the constructor above, but the band is passed as a string and given to
            // GsmSubBlock.
            this.TriggerLevel = triggerLevel;
            this.Timeout = timeout;
            this.RFSignalPath = rfSignalPath;
        }
		
		/// <summary>
		/// value of the subblock type
		/// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
		{
			get
			{
                return SubBlockType.GsmRXWaitRequest;
			}
		}
		
		/// <summary>
        /// value of the signal path
		/// </summary>
        [UISupport.PropertyOrder(3)]
        [Description("RF Signal Path" +
            "\r\n\n" +
            "0: MainPath" + "\r\n" +
            "1: DiversityPath")]
        public RFSignalPath RFSignalPath
		{
            get { return this.rfSignalPath; }
            set { this.rfSignalPath = value; }
		}

        /// <summary>
        /// value of the trigger level
        /// </summary>
        [Description("Expected signal level at the device antenna, wait occurs until level exceeds this level." +
            "\r\n" + "Interpreted value = Value (Q8)" +
            "\r\n" + "Available Range: [-128.000 ,127.996] dBm" +
            "\r\n" + "Resolution:  1/256 dBm/bit")]
        [UISupport.PropertyOrder(4)]
        [TypeConverter(typeof(UISupport.Q8dBmTypeConverter))]
        public Int16 TriggerLevel
		{
			get{return this.triggerLevel;}
			set{this.triggerLevel = value;}
		}
		
		/// <summary>
		/// value of the timeout
		/// </summary>
        [UISupport.PropertyOrder(5)]
        [Description("Time out in GSM Frames" +
            "\r\n\n" +
            "Available range: [0, 302.47] s" +
            "Resolution: 1250*48/(13*10^6) s/bit")]
        public UInt16 Timeout
		{
			get{return this.timeout;}
			set{this.timeout = value;}
		}

        [NonSerialized]
        private UInt16 timeout;
        private Int16 triggerLevel;
        private RFSignalPath rfSignalPath;
  }
}
