using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    ///<summary>
    ///This response is blob received in response to the TDSCDMA RX Gain build block.
    ///The response contains a List<ushort> of values that was encoded by the firmware
    ///</summary>
    public sealed class TdScdmaRXGainCalibResponse : ResponseSubBlockData
    {
        #region Construction
        public TdScdmaRXGainCalibResponse()
        {
        }
        /// <summary>
        /// The data list is the firmware-encoded payload and is handed to the base without
        /// decoding.
        /// </summary>
        public TdScdmaRXGainCalibResponse(int status, int info, List<ushort> data) :
            base(status, info, data)
        {
        }

        public TdScdmaRXGainCalibResponse(int status, int info) :
            base(status, info)
        {
        }
        #endregion

        #region Public
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXGainCalibResponse; }
        }
        #endregion
    }
}
