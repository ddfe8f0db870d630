/*
 * Answers a WCDMA TX DAC request; it adds no data to the base response and only reports its
 * sub-block kind.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to a WCDMA TX DAC request.
    /// </summary>
    public sealed class WcdmaTXDacResponse : WcdmaResponseSubBlock
    {

        public WcdmaTXDacResponse()
        {
        }

        public WcdmaTXDacResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaTXDacResponse; }
        }
    }
}
