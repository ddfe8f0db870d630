using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a GSM RX RSSI measurement: the RSSI of each time slot.
    /// </summary>
    public sealed class GsmRXRssiResponse : GsmResponseSubBlock
    {
        /// <summary>
        /// Each value is dBm in Q8 fixed point, that is value / 256. For example -16000 means -62.5
        /// dBm, and a short spans -128 dBm to just under +128 dBm.
        /// </summary>
        private short rssiTs0;
        private short rssiTs1;
        private short rssiTs2;
        private short rssiTs3;
        private short rssiTs4;
        private short rssiTs5;
        private short rssiTs6;
        private short rssiTs7;

        /// <summary>
        /// Every slot starts at 0, which decodes as 0 dBm, so an unset slot looks the same as a
        /// real 0 dBm reading.
        /// </summary>
        public GsmRXRssiResponse()
        {
        }

        public GsmRXRssiResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXRssiResponse; }
        }

        /// <summary>
        /// RSSI of time slot 0 (Q8 dBm)
        /// </summary>
        public short RssiTs0
        {
            get { return this.rssiTs0; }
            set { this.rssiTs0 = value; }
        }

        /// <summary>
        /// RSSI of time slot 1 (Q8 dBm)
        /// </summary>
        public short RssiTs1
        {
            get { return this.rssiTs1; }
            set { this.rssiTs1 = value; }
        }

        /// <summary>
        /// RSSI of time slot 2 (Q8 dBm)
        /// </summary>
        public short RssiTs2
        {
            get { return this.rssiTs2; }
            set { this.rssiTs2 = value; }
        }

        /// <summary>
        /// RSSI of time slot 3 (Q8 dBm)
        /// </summary>
        public short RssiTs3
        {
            get { return this.rssiTs3; }
            set { this.rssiTs3 = value; }
        }

        /// <summary>
        /// RSSI of time slot 4 (Q8 dBm)
        /// </summary>
        public short RssiTs4
        {
            get { return this.rssiTs4; }
            set { this.rssiTs4 = value; }
        }

        /// <summary>
        /// RSSI of time slot 5 (Q8 dBm)
        /// </summary>
        public short RssiTs5
        {
            get { return this.rssiTs5; }
            set { this.rssiTs5 = value; }
        }

        /// <summary>
        /// RSSI of time slot 6 (Q8 dBm)
        /// </summary>
        public short RssiTs6
        {
            get { return this.rssiTs6; }
            set { this.rssiTs6 = value; }
        }

        /// <summary>
        /// RSSI of time slot 7 (Q8 dBm)
        /// </summary>
        public short RssiTs7
        {
            get { return this.rssiTs7; }
            set { this.rssiTs7 = value; }
        }
    }
}
