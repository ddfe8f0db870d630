/*
 * Response sub-block for Cdma2k TX DAC results: it adds no data of its own, only the fixed
 * SubBlockType tag, and it forwards band/channel or status/info to the base.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class Cdma2kTXDacResponse : Cdma2kResponseSubBlock
    {
        public Cdma2kTXDacResponse()
        {
        }

        public Cdma2kTXDacResponse(Cdma2kBand rfBand, string channel) : base(rfBand, channel)
        {
        }

        public Cdma2kTXDacResponse(int status, int info) : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.Cdma2kTXDacResponse;
            }
        }
    }
}
