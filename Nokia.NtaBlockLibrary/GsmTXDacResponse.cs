/*
 * Carries the GSM TX DAC response with a fixed block tag. Its constructors pass either status and
 * info, or band and channel, straight to GsmResponseSubBlock.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class GsmTXDacResponse : GsmResponseSubBlock
    {
        #region Construction
        public GsmTXDacResponse()
        {
        }

        public GsmTXDacResponse(int status, int info) :
            base(status, info) { }
        public GsmTXDacResponse(GsmBand band, ushort channel)
            : base(band, channel)
        {
        }

        #endregion

        #region Public
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmTXDacResponse; }
        }
        #endregion
    }
}
