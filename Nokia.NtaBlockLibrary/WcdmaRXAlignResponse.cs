namespace Nokia.NtaBlockLibrary
{
	using System;
	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// An alignmentresponse is used to indicate OK, Warning and Error responsescorresponding some AGC-related issues and return a set of AGC values if needed 
	/// or for indication purposes (e.g., CMWB AGC).
	/// </summary>
	public sealed class WcdmaRXAlignResponse	: ResponseSubBlockData
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of WcdmaRXAlignResponse.
		/// </summary>
		public WcdmaRXAlignResponse()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WcdmaRXAlignResponse"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public WcdmaRXAlignResponse(System.Collections.Generic.List<ushort> data)
			: base(data)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WcdmaRXAlignResponse"/> class.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <param name="info">The info.</param>
		/// <param name="data">The data.</param>
		public WcdmaRXAlignResponse(int status, int info, System.Collections.Generic.List<ushort> data)
			: base(status, info, data)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WcdmaRXAlignResponse"/> class.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <param name="info">The info.</param>
		public WcdmaRXAlignResponse(int status, int info)
			: base(status, info)
        {
        }

		#endregion

		#region Fields

		/// <summary>
		/// Sub Block Type ID
		/// </summary>
		public override SubBlockType SubBlockType
		{
			// Fixed type tag. The AGC values travel in the inherited Data list, and Clone is
			// inherited from ResponseSubBlockData.
			get { return SubBlockType.WcdmaRXAlignResponse; }
		}
		#endregion						
	}
}
