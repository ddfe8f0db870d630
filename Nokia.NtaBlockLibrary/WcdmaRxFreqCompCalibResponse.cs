namespace Nokia.NtaBlockLibrary
{
	using System;
	using Nokia.NtaBlockLibrary.UISupport;
	using System.Collections.Generic;

 	/// <summary>
	/// Frequency compensation calibration response.
	/// </summary>
	public sealed class WcdmaRXFreqCompCalibResponse : ResponseSubBlockData
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of WcdmaRXFreqCompCalibResponse.
		/// </summary>
		public WcdmaRXFreqCompCalibResponse()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WcdmaRXFreqCompCalibResponse"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public WcdmaRXFreqCompCalibResponse(List<ushort> data)
			: base(data)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="WcdmaRXFreqCompCalibResponse"/> class.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <param name="info">The info.</param>
		public WcdmaRXFreqCompCalibResponse(int status, int info)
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
			// Fixed type tag. There is no constructor taking status, info and data together, so a
			// payload with status is set through the Data property afterwards.
			get { return SubBlockType.WcdmaRXFreqCompCalibResponse; }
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
