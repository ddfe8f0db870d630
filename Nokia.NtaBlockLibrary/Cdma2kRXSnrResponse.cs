using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a CDMA2000 RX SNR measurement; the power values in Data.
    /// </summary>
    public sealed class Cdma2kRXSnrResponse : ResponseSubBlockData
    {
        /// <summary>
        /// Raw values from the response; no scaling is applied here.
        /// </summary>
        private short snr;
        private short iqDifference;

        public Cdma2kRXSnrResponse()
        {
        }

        /// <summary>
        /// Only status and info reach the base; SNR and IQDifference stay 0 until set.
        /// </summary>
        public Cdma2kRXSnrResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXSnrResponse; }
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
        public short IQDifference
        {
            get { return this.iqDifference; }
            set { this.iqDifference = value; }
        }
    }
}
