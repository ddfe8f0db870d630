namespace Nokia.NtaBlockLibrary 
{
	using System;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// A base response sub block that is used for checking response validity
	/// </summary>
	public abstract class WcdmaResponseSubBlock : ResponseSubBlock
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of WcdmaResponseSubBlock.
		/// </summary>
		public WcdmaResponseSubBlock() : base()
		{
		}

		/// <summary>
		/// Create a validity object
		/// </summary>
		/// <param name="status">Response Status</param>
		/// <param name="info">Response Information</param>
		protected WcdmaResponseSubBlock(int status, int info) : base(status, info)
		{
		}

		/// <summary>
		/// Creates a new instance of the WcdmaResponseSubBlock class.
		/// </summary>
		/// <param name="rfBand">The WCDMA RF Band</param>
		/// <param name="channel">The RF channel</param>
		protected WcdmaResponseSubBlock(WcdmaBand rfBand, ushort channel)				
		{
			// Band and channel are assigned without any checks, unlike the LTE TDD band check. The
			// channel here is numeric rather than a string.
			this.RFBand = rfBand;
			this.Channel = channel;
		}		
		#endregion

		#region Fields
		/// <summary>
		/// No initializer, so the band is the enum's zero value unless set.
		/// </summary>
		private WcdmaBand rfBand;
		/// <summary>
		/// RF band
		/// </summary>
		public WcdmaBand RFBand
		{
			get { return this.rfBand; }
			set { this.rfBand = value; }
		}

		/// <summary>
		/// Channel
		/// </summary>
		private ushort channel;

		/// <summary>
		/// Channel
		/// </summary>
		public ushort Channel
		{
			// A plain ushort, 0 to 65535. The parameterless and (status, info) constructors leave
			// it at 0.
			get { return this.channel; }
			set { this.channel = value; }
		}
		#endregion

		#region ICloneable Members
		public override object Clone()
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
