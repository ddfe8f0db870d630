using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// RfInformResponse
    /// </summary>
    public sealed class RfInformResponse : ResponseSubBlock
    {
        /// <summary>
        /// Creates a new instance of the <see cref="RfInformResponse" /> class.
        /// </summary>
        public RfInformResponse()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="RfInformResponse" /> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="info">The info.</param>
        public RfInformResponse(int status, int info) : base(status, info)
        {
        }

        /// <summary>
        /// The subblock type
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // A fixed tag. Unlike the band-specific responses, this class offers only the
            // status/info constructor.
            get { return SubBlockType.RfInformResponse; }
        }
    }
}
