using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a GSM RX SNR measurement; the power values in Data.
    /// </summary>
    public sealed class GsmRXSnrResponse : ResponseSubBlockData
    {
        /// <summary>
        /// Raw 16-bit values with no scaling applied here. The class derives from
        /// ResponseSubBlockData, not GsmResponseSubBlock, so no band or channel travels with the
        /// result.
        /// </summary>
        private short snr;
        private short iqDifference;

        public GsmRXSnrResponse()
        {
        }

        public GsmRXSnrResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXSnrResponse; }
        }

        /// <summary>
        /// Signal to noise ratio
        /// </summary>
        public short Snr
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
