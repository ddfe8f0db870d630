/*
 * Carries the WCDMA RX wait response: the band and channel go to WcdmaResponseSubBlock, and the
 * measured RSSI is kept in RSSIValue. The (status, info) constructor leaves RSSIValue at 0.
 */
namespace Nokia.NtaBlockLibrary
{
    public sealed class WcdmaRXWaitResponse : WcdmaResponseSubBlock
    {
        #region Construction

        public WcdmaRXWaitResponse()
        {
        }

        private WcdmaRXWaitResponse(WcdmaBand rfBand, ushort channel) :
                base(rfBand, channel) { }

        /// <summary>
        /// Sets RSSIValue after the base has stored the band and channel.
        /// </summary>
        public WcdmaRXWaitResponse(WcdmaBand rfBand, ushort channel, short rssi)
            : base(rfBand, channel)
        {
            RSSIValue = rssi;
        }

        public WcdmaRXWaitResponse(int status, int info) :
                base(status, info) { }

        #endregion
        #region Public

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXWaitResponse; }
        }


        short rssiValue;
        public short RSSIValue
        {
            get { return this.rssiValue; }
            set { this.rssiValue = value; }
        }

        #endregion
    }
}
