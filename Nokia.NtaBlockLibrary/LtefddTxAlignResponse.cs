namespace Nokia.NtaBlockLibrary
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	
	using Nokia.NtaBlockLibrary.UISupport;

	/// <summary>
	/// Align response for LTE TX
	/// </summary>
	public sealed class LtefddTXAlignResponse: ResponseSubBlockData
	{
		#region Construction
		/// <summary>
		/// Creates a new instance of LtefddTXAlignResponse.
		/// </summary>
		public LtefddTXAlignResponse()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LtefddTXAlignResponse"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public LtefddTXAlignResponse(List<ushort> data)
			: base(data)
		{
		}
		
        /// <summary>
        /// Initializes a new instance of the <see cref="LtefddTXAlignResponse"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        /// <param name="data">The data.</param>
		public LtefddTXAlignResponse(int status, int info, List<ushort> data)
			: base(status, info, data)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="LtefddTXAlignResponse"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        public LtefddTXAlignResponse(int status, int info)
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
            // Fixed type tag. The payload is the inherited Data list. The (status, info)
            // constructor keeps the base's empty list, while the data constructors store the
            // caller's list as given.
            get { return SubBlockType.LtefddTXAlignResponse; }
        }
        #endregion						

		#region ICloneable Members
        /// <summary>
        /// Clone this object.
        /// </summary>
		/// <returns>A new object containing the cloned data.</returns>
		public override object Clone()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
