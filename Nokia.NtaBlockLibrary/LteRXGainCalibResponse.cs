using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of an LTE RX gain calibration: the errors per channel in Data.
    /// </summary>
    public sealed class LteRXGainCalibResponse : ResponseSubBlockData
    {

        public LteRXGainCalibResponse()
        {
        }

        /// <summary>
        /// Status and info pass straight to the base; this class adds only its type tag.
        /// </summary>
        public LteRXGainCalibResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXGainCalibResponse; }
        }
    }
}
