using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;
using System.ComponentModel;


namespace Nokia.NtaBlockLibrary
{
	/// <summary>
	/// This subblock is used for transmitting the arbritrary data
    /// The data can be of various technologies.
	/// </summary>
	[TypeConverter(typeof(PropertySorter))]
    public sealed class ArbTXResponse : ResponseSubBlockData
	{
		public ArbTXResponse() : base() {}

        public ArbTXResponse(List<ushort> data) : base(data) {}
        public ArbTXResponse(int status, int info, List<ushort> data)
            : base(status, info, data)
        { }


		public ArbTXResponse(int status, int info) 
            : base(status, info)
        { }

		/// <summary>
		/// Fixed type tag for this response. The constructors pass status, info and the ushort data
		/// words to ResponseSubBlockData unchanged.
		/// </summary>
		public override SubBlockType SubBlockType
		{
			get { return SubBlockType.ArbTXResponse; }
		}
    }
}
