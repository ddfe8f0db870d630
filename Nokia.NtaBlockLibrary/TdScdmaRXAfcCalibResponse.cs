using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a TD-SCDMA RX AFC calibration; the air interface data in Data.
    /// </summary>
    public sealed class TdScdmaRXAfcCalibResponse : ResponseSubBlockData
    {
        /// <summary>
        /// No constructor takes the frequency error, so it stays 0 until FrequencyError is set.
        /// </summary>
        private short frequencyError;

        public TdScdmaRXAfcCalibResponse()
        {
        }

        public TdScdmaRXAfcCalibResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXAfcCalibResponse; }
        }

        /// <summary>
        /// Frequency error
        /// </summary>
        public short FrequencyError
        {
            get { return this.frequencyError; }
            set { this.frequencyError = value; }
        }
    }
}
