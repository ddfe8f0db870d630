using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Represents an WcdmaRXRssiResponse <see cref="SubBlock"/> that can be used in <see cref="Nokia.NtaBlockLibrary.ResponseCollections.SubBlockResponse"/>
    /// in <see cref="Nokia.NtaBlockLibrary.ResponseCollections.BlockResponse"/>.
    /// </summary>
    public sealed class WcdmaRXRssiResponse : WcdmaResponseSubBlock
    {
        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="WcdmaRXRssiResponse"/> using the given values.
        /// </summary>
        public WcdmaRXRssiResponse() : base()
        {
        }
        
        /// <summary>
        /// Private, so outside code that supplies band and channel must also pass an RSSI value
        /// through the public overload.
        /// </summary>
        private WcdmaRXRssiResponse(WcdmaBand band, ushort channel) 
	        : base(band, channel)
	    {
	    }

        /// <summary>
        /// The RSSI value is assigned only after the base has stored band and channel.
        /// </summary>
        public WcdmaRXRssiResponse(WcdmaBand band, ushort channel, short rssi)
            : base(band, channel)
        {
            this.RSSIValue = rssi;
        }

        /// <summary>
        /// RSSIValue stays 0 on this path.
        /// </summary>
        public WcdmaRXRssiResponse(int status, int info)
            : base(status, info)
	    {
	    }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns current subblock type: WcdmaRXRssiResponse.
        /// Can be used confirm the instance data type.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXRssiResponse; }
        }
        #endregion

        /// <summary>
        /// Reads 0 unless set by the three-argument constructor or assigned afterwards.
        /// </summary>
        public short RSSIValue { get; set; }
    }
}
