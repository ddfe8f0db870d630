namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Adds no fields; band and channel are held by GsmResponseSubBlock and set through the third
    /// constructor.
    /// </summary>
    public sealed class GsmTXPclResponse : GsmResponseSubBlock
    {
        #region Constructors

        public GsmTXPclResponse()
        {
        }

        public GsmTXPclResponse(int status, int info)
            : base(status, info)
        {
        }

        public GsmTXPclResponse(GsmBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }
       
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmTXPclResponse; }
        }
        #endregion
    }
}
