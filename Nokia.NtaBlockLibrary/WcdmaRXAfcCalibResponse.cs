//WcdmaRXAfcCalibResponse.cs

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents WCDMA Non Signalling Rx Automatic Frequency Control Calibration and 
    /// Automatic Gain Control Calibration, Response
    /// </summary>	
    public sealed class WcdmaRXAfcCalibResponse : ResponseSubBlockData
    {
        #region constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public WcdmaRXAfcCalibResponse()
        {
        }

        /// <summary>
        /// Constructor for initializing the RX Auto Frequency Calibration subblock
        /// </summary>
        /// <param name="data"></param>       
        private WcdmaRXAfcCalibResponse(List<ushort> data)
            : base(data)
        {
        }

        /// <summary>
        /// Constructor for initializing the RX Auto Frequency Calibration subblock
        /// </summary>
        /// <param name="data"></param>
        /// <param name="rssi"></param>
        /// <param name="frequencyError"></param>
        public WcdmaRXAfcCalibResponse(List<ushort> data, short rssi, short frequencyError)
            : base(data)
        {
            // The data list goes to the base; RSSI and frequency error are stored unchecked.
            RSSI_dBm = rssi;
            FrequencyError = frequencyError;
        }

        /// <summary>
        /// Constructor with status and info parameters
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public WcdmaRXAfcCalibResponse(int status, int info)
            : base(status, info)
        {
        }
        #endregion

        #region properties

        #region PublicProperties

        /// <summary>
        /// Constant tag for this response; it does not depend on the stored values.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXAfcCalibResponse; }
        }
        #endregion

        public override object Clone()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets or Sets FrequencyError
        /// </summary>
        public short FrequencyError
        {
            // Signed short, so negative values are kept as given. No unit is defined here.
            get { return frequencyError; }
            set { frequencyError = value; }
        }

        /// <summary>
        ///  Gets or Sets RSSI_dBm
        /// </summary>
        public short RSSI_dBm
        {
            // Signed, so negative dBm levels such as -60 fit.
            get { return rssi_dBm; }
            set { rssi_dBm = value; }
        }

        #region PrivateFields

        private short frequencyError;

        private short rssi_dBm;
        #endregion
        #endregion
    }
}
