/*
 * Lte TX dBm response that adds only its SubBlockType tag. Unlike the request classes here, it
 * takes the channel as a ushort, which it passes to LteResponseSubBlock.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class LteTXDbmResponse : LteResponseSubBlock
    {
        public LteTXDbmResponse()
        {
        }

        public LteTXDbmResponse(LteBand rfBand, ushort channel) : base(rfBand, channel)
        {
        }

        public LteTXDbmResponse(int status, int info) : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LteTXDbmResponse;
            }
        }
    }
}
