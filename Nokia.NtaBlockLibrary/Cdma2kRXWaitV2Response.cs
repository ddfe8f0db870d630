namespace Nokia.NtaBlockLibrary 
{
	using System;
	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// A delay source can pause the sequencer operation for a specified amount of time. Used as a synchronization aid etc.
	/// 
	/// This sub block provides the validity report and the wait time duration.
	/// </summary>
	public sealed class Cdma2kRXWaitV2Response : Cdma2kResponseSubBlock
	{

      #region Construction
        /// <summary>
      /// Create a RX wait response
        /// </summary>
      /// <remarks>This will create a RX wait response with default values</remarks>
      public Cdma2kRXWaitV2Response() : base()
	    {
	    }

	    /// <summary>
      /// Create a RX wait response
        /// </summary>
        /// <param name="status">Response Status</param>
      /// <param name="info">Response Information</param>
      public Cdma2kRXWaitV2Response(int status, int info) : base(status, info)
	    {
	    }

      /// <summary>
      /// Create a RX wait response
      /// </summary>
      /// <param name="rfBand">Cdma2K band</param>
      /// <param name="channel">Channel</param>
      public Cdma2kRXWaitV2Response(Cdma2kBand rfBand, string channel) : base(rfBand, channel)
	    {
	    }
	    #endregion


      #region Fields
			/// <summary>
			/// Sub Block Type ID
			/// </summary>
			public override SubBlockType SubBlockType
			{
				// Fixed type tag for this sub block. It has no setter and is the same for every
				// instance.
				get { return SubBlockType.Cdma2kRXWaitV2Response; }
			}
      

      /// <summary>
      /// RSSI Value : -65.5..60dBm
      /// </summary>
      public Int16 RSSIValue
		{
			get {return this.rssiValue;}
        set {this.rssiValue = value;}
		}
      /// <summary>
      /// Kept as a raw Int16. The setter takes any value with no scaling and no check against the
      /// range given in the summary.
      /// </summary>
      private Int16 rssiValue;
      #endregion


      #region ICloneable Members

      public override object Clone()
      {
          throw new NotImplementedException();
      }

      #endregion
  }
}
