using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Represents an GsmRXWaitV2Response <see cref="SubBlock"/> that can be used in <see cref="Nokia.NtaBlockLibrary.ResponseCollections.SubBlockResponse"/>
    /// in <see cref="Nokia.NtaBlockLibrary.ResponseCollections.BlockResponse"/>.
    /// </summary>
    public sealed class GsmRXWaitV2Response : GsmResponseSubBlock
    {
        #region Public constructors

        /// <summary>
        /// Creates an instance of <see cref="GsmRXWaitV2Response"/> using the given values.
        /// </summary>
        public GsmRXWaitV2Response() : base()
        {
        }

        /// <summary>
        /// Status and info are forwarded to the base unchanged.
        /// </summary>
        public GsmRXWaitV2Response(int status, int info)
            : base(status, info)
	    {
	    }

        /// <summary>
        /// Band and channel are forwarded to the base; RSSIValue is not set here.
        /// </summary>
        public GsmRXWaitV2Response(GsmBand rfBand, ushort channel) 
	        : base(rfBand, channel)
	    {
	    }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns current subblock type: GsmRXWaitV2Response.
        /// Can be used confirm the instance data type.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXWaitV2Response; }
        }
        #endregion

        /// <summary>
        /// No constructor assigns this, so it reads 0 until set explicitly.
        /// </summary>
        public short RSSIValue { get; set; }
    }
}
