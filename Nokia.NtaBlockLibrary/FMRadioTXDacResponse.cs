using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Answer to an FM radio TX DAC request.
    /// </summary>
    public sealed class FMRadioTXDacResponse : ResponseSubBlock
    {

        public FMRadioTXDacResponse()
        {
        }

        /// <summary>
        /// Adds no fields; status and info are passed to ResponseSubBlock.
        /// </summary>
        public FMRadioTXDacResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.FMRadioTXDacResponse; }
        }
    }
}
