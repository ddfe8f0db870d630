using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// WcdmaTXDbmResponse
    /// </summary>
    public sealed class WcdmaTXDbmResponse : WcdmaResponseSubBlock
    {
        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDbmResponse" /> class.
        /// </summary>
        public WcdmaTXDbmResponse()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDbmResponse" /> class.
        /// </summary>
        /// <param name="rfBand">RF band to be used.</param>
        /// <param name="channel">Channel number to be used.</param>
        public WcdmaTXDbmResponse(WcdmaBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="WcdmaTXDbmResponse" /> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        public WcdmaTXDbmResponse(int status, int info) : base(status, info)
        {
        }

        /// <summary>
        /// The subblock type
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // A fixed tag. Band, channel and status/info are handled by WcdmaResponseSubBlock. The
            // channel here is a ushort, while WcdmaTXDbmRequest takes a string.
            get { return SubBlockType.WcdmaTXDbmResponse; }
        }
    }
}
