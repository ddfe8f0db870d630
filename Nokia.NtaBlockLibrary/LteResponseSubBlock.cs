using System;
using System.ComponentModel;                       // requierd for TypeConverter usage

using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// A ResponseSubBlock that can have RF channel and band as the acknowledgement.
	/// </summary>
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public abstract class LteResponseSubBlock : ResponseSubBlock
	{
        /// <summary>
        /// Constructor using default values.
        /// </summary>
        public LteResponseSubBlock()
        {
        }

        /// <summary>
        /// Constructor using given status and info.
        /// </summary>
        /// <param name="status">Status.</param>
        /// <param name="info">Info.</param>
        protected LteResponseSubBlock(int status, int info)
            : base(status, info)
        {
        }

		/// <summary>
        /// Constructor using given RF band and channel.
		/// </summary>

        public LteResponseSubBlock(LteBand rfBand, UInt16 lteChannel)
		{
			// This constructor chains to the parameterless base, so Status and Info stay 0.
			this.RFBand = rfBand;
            this.LteChannel = lteChannel;
		}

        /// <summary>
        /// In the property grid LteChannel (order 1) is listed before RFBand (order 10), the
        /// reverse of the field order.
        /// </summary>
        private LteBand rfBand;
        private UInt16 lteChannel;        	

		/// <summary>
        /// Request RF band.
		/// </summary>
		[Description( "Band" +
            "\r\n" +
            "\n0=band_I, 1=band_II, 2=band_III, ..." +
            "\r\n")]
        [PropertyOrder(10)]
		public LteBand RFBand
		{
			get  { return this.rfBand;}	
			set  { this.rfBand = value; }
		}

        /// <summary>
        /// Request RF channel.
        /// </summary>
        [Description("LTE channel" +
            "\r\n" +
            "\n3gpp E-UTRA" +
            "\r\n")]
        [PropertyOrder(1)]
        public UInt16 LteChannel
        {
            get { return this.lteChannel; }
            set { this.lteChannel = value; }
        }        
	}
}
