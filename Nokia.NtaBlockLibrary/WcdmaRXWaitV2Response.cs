/*
 * Carries a version 2 W-CDMA receive wait response: either band and channel or status and info
 * from the base class, plus a signed RSSI value.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    // W-CDMA RX WAIT response V2
    public sealed class WcdmaRXWaitV2Response : WcdmaResponseSubBlock
    {
        private short rssiValue;

        public WcdmaRXWaitV2Response() { }

        /// <summary>
        /// Sets only band and channel, leaving RSSIValue at 0.
        /// </summary>
        private WcdmaRXWaitV2Response(WcdmaBand rfBand, ushort channel) : base(rfBand, channel) { }

        public WcdmaRXWaitV2Response(WcdmaBand rfBand, ushort channel, short rssi)
            : base(rfBand, channel)
        {

            RSSIValue = rssi;

        }
        /// <summary>
        /// Fills only status and info, so RSSIValue also stays 0 here.
        /// </summary>
        public WcdmaRXWaitV2Response(int status, int info) : base(status, info) { }
        public override SubBlockType SubBlockType { get { return SubBlockType.WcdmaRXWaitV2Response; } }
        public override Object Clone() { throw new System.NotImplementedException(); }

        public short RSSIValue { get { return this.rssiValue; } set { rssiValue = value; } }
    }
}
