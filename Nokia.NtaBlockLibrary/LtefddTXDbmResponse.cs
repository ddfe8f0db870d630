using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// LtefddTXDbmResponse
    /// </summary>
    public sealed class LtefddTXDbmResponse : LteResponseSubBlock
    {
        /// <summary>
        /// Creates a new instance of the <see cref="LtefddTXDbmResponse" /> class.
        /// </summary>
        public LtefddTXDbmResponse()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="LtefddTXDbmResponse" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        public LtefddTXDbmResponse(LteBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="LtefddTXDbmResponse" /> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        public LtefddTXDbmResponse(int status, int info) : base(status, info)
        {
        }

        /// <summary>
        /// The subblock type
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // A fixed tag for this response. Band, channel and status/info are handled by
            // LteResponseSubBlock. The channel here is a ushort, while the request takes a string.
            get { return SubBlockType.LtefddTXDbmResponse; }
        }
    }
}
