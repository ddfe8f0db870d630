using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a WCDMA RX SNR measurement; the power values in Data.
    /// </summary>
    public sealed class WcdmaRXSnrResponse : ResponseSubBlockData
    {
        private short snr;
        private short iqDifference;

        public WcdmaRXSnrResponse()
        {
        }

        /// <summary>
        /// This constructor leaves SNR and IqDifference at 0, so a zero alone does not show that a
        /// value was measured.
        /// </summary>
        public WcdmaRXSnrResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXSnrResponse; }
        }

        /// <summary>
        /// Signal to noise ratio
        /// </summary>
        public short SNR
        {
            get { return this.snr; }
            set { this.snr = value; }
        }

        /// <summary>
        /// IQ difference
        /// </summary>
        public short IqDifference
        {
            get { return this.iqDifference; }
            set { this.iqDifference = value; }
        }
    }
}
