using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Response message for the RFIC_WRITE_REQ sub block.
    /// </summary>
    public sealed class RfIcWriteResponse : ResponseSubBlock
    {
        /// <summary>
        /// Holds 0 after the parameterless constructor and after the (status, info) constructor.
        /// </summary>
        private UInt16 dataLengthWritten;

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public RfIcWriteResponse()
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="dataLengthWritten">Data length written</param>
        public RfIcWriteResponse(UInt16 dataLengthWritten)
        {
                // Chains to the parameterless base constructor, so Status and Info stay 0 and only
                // the length is set.
                this.DataLengthWritten = dataLengthWritten;
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="status">Status.</param>
		/// <param name="info">Info.</param>
		/// <param name="dataLengthWritten">Data length written</param>
        public RfIcWriteResponse(int status, int info, UInt16 dataLengthWritten)
            : base(status, info)
        {
            this.DataLengthWritten = dataLengthWritten;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status">Status.</param>
        /// <param name="info">Info.</param>        
        public RfIcWriteResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Overriden <see cref="SubBlockType" /> property containing the subblock type for <see cref="RfIcWriteResponse" />.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get
            {
                // Fixed for this class, so the type is known from the class alone and not from the
                // Status or Info values.
                return SubBlockType.RfIcWriteResponse;
            }
        }

		/// <summary>
		/// Data written to serial bus interface on data lines LinkOut_DATA[7:0]..
		/// </summary>
		public UInt16 DataLengthWritten 
		{
			get  {return this.dataLengthWritten;}

			set  { this.dataLengthWritten = value;}
		}
    }

}
