/*
 * Response sub-block for a WCDMA RX gain calibration that passes its status and info code, or its
 * list of 16-bit data words, straight to ResponseSubBlockData.
 */
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class WcdmaRXGainCalibResponse : ResponseSubBlockData
    {
        #region | Constructor |
        public WcdmaRXGainCalibResponse()
            : base()
        {
        }

        /// <summary>
        /// Unlike the LTE alignment responses, no constructor here takes status, info and data
        /// together.
        /// </summary>
        public WcdmaRXGainCalibResponse(List<ushort> data)
            : base(data)
        {

        }

        public WcdmaRXGainCalibResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region | Overwrites of ResponseSubBlockData |
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WcdmaRXGainCalibResponse;
            }
        }

        #endregion

        public override object Clone()
        {
            throw new System.NotImplementedException();
        }
    }
}
