/*
 * Abstract base for GSM call-init response sub-blocks that adds a band and a BCCH channel to the
 * base response data. It reports GsmCallInitResponse as its sub-block type unless a subclass
 * overrides that again.
 */
using System;
using System.Drawing.Design;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public abstract class GsmCallInitResponse : ResponseSubBlock
    {
        #region Fields
        private GsmBand rfBand;
        private ushort bcchChannel;
        #endregion

        #region Constructors
        public GsmCallInitResponse()
        {
        }

        protected GsmCallInitResponse(int status, int info)
            : base(status, info)
        {

        }

        /// <summary>
        /// Passes nothing to the base constructor, so the base response fields keep their defaults.
        /// Band and channel go through setters that store them without checks.
        /// </summary>
        public GsmCallInitResponse(GsmBand rfBand, ushort bcchChannel)
        {
            this.RFBand = rfBand;
            this.BcchChannel = bcchChannel;
        }
        #endregion

        #region Properties

        public override SubBlockType SubBlockType
        {
	        get 
	        { 
		        return SubBlockType.GsmCallInitResponse;
	        }
        }

        [Description("Band\r\n\n0=GSM850, 1=GSM900, 2=GSM1800, 3=GSM1900\r\n")]
        [PropertyOrder(10)]
        public GsmBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }
        /// <summary>
        /// The setter takes any ushort; the channel ranges in the description are not enforced
        /// here.
        /// </summary>
        [Description("ETSI channel\r\n\n(975-1023, 0-124, 128-251, 512-885)\r\n")]
        [PropertyOrder(20)]
        public ushort BcchChannel
        {
            get { return bcchChannel; }
            set { bcchChannel = value; }
        }
        #endregion
    }
}
