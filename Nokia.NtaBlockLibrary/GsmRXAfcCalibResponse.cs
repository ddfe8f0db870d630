/*
 * Carries a GSM RX AFC calibration response. A list of ushort data is kept by the
 * ResponseSubBlockData base, and this class adds a frequency error and an RSSI value in dBm.
 */
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    public sealed class GsmRXAfcCalibResponse : ResponseSubBlockData
    {
        private short frequencyError;
        private short rssi_dBm;
        private GsmRXAfcCalibResponse(List<ushort> data) : base(data) { }

        /// <summary>
        /// Hands the data list to the base first, then stores the frequency error and the RSSI
        /// through their properties.
        /// </summary>
        public GsmRXAfcCalibResponse(List<ushort> data, short frequencyError, short rssi)
            : base(data)
        {
            this.FrequencyError = frequencyError;
            this.RSSI_dBm = rssi;
        }

        public GsmRXAfcCalibResponse(int status, int info)
            : base(status, info)
        {
        }

        public GsmRXAfcCalibResponse()
        {
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXAfcCalibResponse; }
        }

        public short FrequencyError
        {
            get { return this.frequencyError; }
            set { this.frequencyError = value; }
        }

        public short RSSI_dBm
        {
            get { return this.rssi_dBm; }
            set { this.rssi_dBm = value; }
        }
    }
}
