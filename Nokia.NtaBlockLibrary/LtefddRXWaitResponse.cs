/*
 * Carries an LTE FDD receive wait response: either band and channel or status and info from the
 * base class, plus a signed RSSI value.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    // LTE FDD RX wait response
    public sealed class LtefddRXWaitResponse : LteResponseSubBlock
    {
        private short rssiValue;

        public LtefddRXWaitResponse() { }

        public LtefddRXWaitResponse(int status, int info) : base(status, info) { }

        /// <summary>
        /// Leaves RSSIValue at 0, so it has to be set afterwards.
        /// </summary>
        public LtefddRXWaitResponse(LteBand rfBand, ushort channel)
            : base(rfBand, channel)
        {

        }
        public override SubBlockType SubBlockType { get { return SubBlockType.LtefddRXWaitResponse; } }
        public override Object Clone() { throw new System.NotImplementedException(); }

        public short RSSIValue { get { return this.rssiValue; } set { rssiValue = value; } }
    }
}
