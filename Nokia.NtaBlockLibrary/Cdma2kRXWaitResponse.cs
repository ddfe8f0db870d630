/*
 * Answer to a CDMA2000 wait request: status and info go to the Cdma2kResponseSubBlock base, and
 * the measured RSSI is kept as a Q8 dBm value.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a CDMA2000 RX wait.
    /// </summary>
    public sealed class Cdma2kRXWaitResponse : Cdma2kResponseSubBlock
    {
        /// <summary>
        /// Q8: divide by 256 for dBm, so -23040 is -90 dBm.
        /// </summary>
        private short rssiValue;

        public Cdma2kRXWaitResponse()
        {
        }

        public Cdma2kRXWaitResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXWaitResponse; }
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
