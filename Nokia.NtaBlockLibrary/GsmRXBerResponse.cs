using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a GSM RX BER measurement.
    /// </summary>
    public sealed class GsmRXBerResponse : GsmResponseSubBlock
    {
        /// <summary>
        /// Raw 16-bit bit error rate; nothing here scales it or checks its range.
        /// </summary>
        private short ber;

        public GsmRXBerResponse()
        {
        }

        public GsmRXBerResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXBerResponse; }
        }

        /// <summary>
        /// Bit error rate
        /// </summary>
        public short Ber
        {
            get { return this.ber; }
            set { this.ber = value; }
        }
    }
}
