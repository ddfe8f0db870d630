using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a TD-SCDMA RX frequency compensation calibration: the air interface data in Data.
    /// </summary>
    public sealed class TdScdmaRXFreqCompCalibResponse : ResponseSubBlockData
    {

        public TdScdmaRXFreqCompCalibResponse()
        {
        }

        /// <summary>
        /// No constructor takes data; Data has to be filled in after construction.
        /// </summary>
        public TdScdmaRXFreqCompCalibResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXFreqCompCalibResponse; }
        }
    }
}
