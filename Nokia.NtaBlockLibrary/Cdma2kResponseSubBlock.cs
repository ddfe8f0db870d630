namespace Nokia.NtaBlockLibrary 
{
	using System;
	using System.ComponentModel;
	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// A base response sub block that is used for checking response validity.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(PropertySorter))]
	public abstract class Cdma2kResponseSubBlock : ResponseSubBlock
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of Cdma2kResponseSubBlock.
		/// </summary>
		public Cdma2kResponseSubBlock() : base()
		{
		}

		/// <summary>
		/// Create a validity object
		/// </summary>
		/// <param name="status">Response Status</param>
		/// <param name="info">Response Information</param>
		protected Cdma2kResponseSubBlock(int status, int info) : base(status, info)
		{
		}

		/// <summary>
		/// Creates a new instance of the Cdma2kResponseSubBlock class.
		/// </summary>
		/// <param name="rfBand">The cdma2k RF band.</param>
		/// <param name="channel">The RF channel.</param>
		public Cdma2kResponseSubBlock(Cdma2kBand rfBand, string channel)				
		{
			// This constructor implicitly chains to the parameterless base constructor, so status
			// and info keep their defaults.
			this.RFBand = rfBand;
            this.Channel = channel;
		}		
		#endregion

        #region Fields
        /// <summary>
        /// RF band
        /// </summary>
        [PropertyOrder(10), Description(
            "Band" +
            "\r\n" +
            "\nCDMA2K_0: 800 MHz cellular band" +
            "\r\nCDMA2K_1: 1.8 to 2.0 GHz PCS band" +
            "\r\nCDMA2K_2: 872 to 960 MHz TACS band" +
            "\r\nCDMA2K_3: 832 to 925 MHz JTACS band" +
            "\r\nCDMA2K_4: 1.75 to 1.87 GHz Korean PCS band" +
            "\r\nCDMA2K_5: 450 MHz NMT band" +
            "\r\nCDMA2K_6: 2 GHz IMT-2000 band" +
            "\r\nCDMA2K_7: 700 MHz band" +
            "\r\nCDMA2K_8: 1800 MHz band" +
            "\r\nCDMA2K_9: 900 MHz band" +
            "\r\nCDMA2K_10: Secondary 800 MHz band" +
            "\r\nCDMA2K_11: 400 MHz European PAMR band" +
            "\r\nCDMA2K_12: 800 MHz PAMR band" +
            "\r\nCDMA2K_13: 2.5 GHz IMT-2000 Extension Band" +
            "\r\nCDMA2K_14: US PCS 1.9GHz Band" +
            "\r\nCDMA2K_15: AWS Band" +
            "\r\nCDMA2K_16: US 2.5GHz Band" +
            "\r\nCDMA2K_18: 700MHz Public Safety Band" +
            "\r\nCDMA2K_19: Lower 700MHz Band" +
            "\r\nCDMA2K_20: L-Band" +
            "\r\nCDMA2K_21: S-Band" +
            "\r\n")]
        public Cdma2kBand RFBand
        {
            get { return this.rfBand; }
            set { this.rfBand = value; }
        }
        /// <summary>
        /// OptionalField lets a serialized stream without rfBand still deserialize. The band then
        /// keeps its enum default.
        /// </summary>
        [System.Runtime.Serialization.OptionalField]
        private Cdma2kBand rfBand;

        /// <summary>
        /// Channel
        /// </summary>
        [PropertyOrder(2), Description(
            "Channel" +
            "\r\n" +
            "\nChannel number, definition per 3GPP UARFCN")]
        public string Channel
        {
            get { return this.channel; }
            set { this.channel = value; }
        }
        /// <summary>
        /// The channel is kept as text and not parsed here. GetFrequency_Hz(Cdma2kBand, string,
        /// Direction) throws InvalidOperationException for non-numeric text.
        /// </summary>
        private string channel;
        #endregion
    }
}
