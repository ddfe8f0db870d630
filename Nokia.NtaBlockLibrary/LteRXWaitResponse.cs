/*
 * LTE RX wait response that adds an RSSI reading, kept in Q8 dBm, to the status and info held by
 * its base type.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of an LTE RX wait.
    /// </summary>
    public sealed class LteRXWaitResponse : LteResponseSubBlock
    {
        /// <summary>
        /// Q8 means 1/256 dBm per bit, so -15360 stands for -60 dBm.
        /// </summary>
        private short rssiValue;

        public LteRXWaitResponse()
        {
        }

        public LteRXWaitResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXWaitResponse; }
        }

        /// <summary>
        /// RSSI (Q8 dBm)
        /// </summary>
        public short RSSIValue
        {
            get { return this.rssiValue; }
            set { this.rssiValue = value; }
        }
    }
}
