using System;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a GSM RX gain calibration: the measured values in Data.
    /// </summary>
    public sealed class GsmRXGainCalibResponse : ResponseSubBlockData
    {

        public GsmRXGainCalibResponse()
        {
        }

        /// <summary>
        /// Sets only status and info; the measured values go into the inherited Data afterwards.
        /// </summary>
        public GsmRXGainCalibResponse(int status, int info)
            : base(status, info)
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXGainCalibResponse; }
        }
    }
}
