/*
 * Holds an FM radio receive RSSI reading as a signed 16-bit value, together with the status and
 * info codes that the base class keeps.
 */
using System;

namespace Nokia.NtaBlockLibrary
{
    // FM Radio RX RSSI measurement response block
    public sealed class FMRadioRXRssiResponse : ResponseSubBlock
    {
        private short rssi;

        public FMRadioRXRssiResponse() { }
        public FMRadioRXRssiResponse(int status, int info) : base(status, info) { }
        /// <summary>
        /// Leaves status and info to the base parameterless constructor and sets only the reading.
        /// </summary>
        public FMRadioRXRssiResponse(short rssi)
        {
            this.RSSI = rssi;
        }

        public override SubBlockType SubBlockType { get { return SubBlockType.FMRadioRXRssiResponse; } }
        public override Object Clone() { throw new System.NotImplementedException(); }

        public
        short
        RSSI
        {
            get { return this.rssi; }
            set { this.rssi = value; }
        }
    }
}
