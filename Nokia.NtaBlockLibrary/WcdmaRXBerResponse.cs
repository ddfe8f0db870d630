namespace Nokia.NtaBlockLibrary 
{
	using System;
	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// Used for certification purposes to test performance against 3GPP TS 25.101 requirements.
	/// </summary>
	public sealed class WcdmaRXBerResponse	: WcdmaResponseSubBlock
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of WcdmaRXBerResponse.
		/// </summary>
		public WcdmaRXBerResponse() : base()
		{

		}

		/// <summary>
		/// Private constructor
		/// </summary>
		private WcdmaRXBerResponse(WcdmaBand rfBand, ushort channel)
			: base(rfBand, channel)
		{
		}

		/// <summary>
		/// Creates a new instance of WcdmaRXBerResponse.
		/// </summary>
		public WcdmaRXBerResponse(WcdmaBand rfBand, ushort channel, Int16 ber)
			: base(rfBand, channel)
		{
			// Stored as the raw Int16, with no scaling in this class.
			this.Ber = ber;
		}
		/// <summary>
		/// Creates a new instance of WcdmaRXBerResponse.
		/// </summary>
		public WcdmaRXBerResponse(int status, int info) : base(status, info)
		{
		}
		#endregion

		#region Fields
		#region SubBlockType
		/// <summary>
		/// SubBlockType
		/// </summary>
		public override SubBlockType SubBlockType
		{
			// Fixed type tag for this response.
			get {return SubBlockType.WcdmaRXBerResponse;}
		}
		#endregion

	
		/// <summary>
		/// Zero unless set through the three-argument constructor or the property.
		/// </summary>
		private Int16 ber;

		public Int16 Ber
		{
			get { return ber; }
			set { ber = value; }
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
