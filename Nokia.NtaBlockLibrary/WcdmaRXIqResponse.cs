using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Result of a WCDMA RX IQ measurement: the I and/or Q samples.
    /// </summary>
    public sealed class WcdmaRXIqResponse : WcdmaResponseSubBlock
    {
        private IQSelect iqSelect;
        private List<short> iValues;
        private List<short> qValues;

        public WcdmaRXIqResponse()
        {
        }

        public WcdmaRXIqResponse(int status, int info)
            : base(status, info)
        {
        }

        public WcdmaRXIqResponse(WcdmaBand rfBand, ushort channel, IQSelect iqSelect, List<short> iValues, List<short> qValues)
            : base(rfBand, channel)
        {
            // The lists are kept by reference, not copied, so later changes the caller makes to
            // them show through IValues and QValues.
            this.IQSelect = iqSelect;
            this.IValues = iValues;
            this.QValues = qValues;
        }

        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXIqResponse; }
        }

        /// <summary>
        /// Which samples were returned
        /// </summary>
        public IQSelect IQSelect
        {
            get { return this.iqSelect; }
            set { this.iqSelect = value; }
        }

        /// <summary>
        /// I samples
        /// </summary>
        public List<short> IValues
        {
            get { return this.iValues; }
            set { this.iValues = value; }
        }

        /// <summary>
        /// Q samples
        /// </summary>
        public List<short> QValues
        {
            get { return this.qValues; }
            set { this.qValues = value; }
        }
    }
}
