using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to an LTE TX DAC request.
    /// </summary>
    public sealed class LteTXDacResponse : LteResponseSubBlock
    {

        public LteTXDacResponse()
        {
        }

        /// <summary>
        /// Carries only the base status and info. This response has no payload fields.
        /// </summary>
        public LteTXDacResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteTXDacResponse; }
        }
    }
}
