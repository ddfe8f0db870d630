using System;
using Nokia.NtaBlockLibrary.Utility;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// BLER and throughput measurement for LTE Tdd 
    /// </summary>
    /// <remarks/>
    public sealed class LtetddRXBlerResponse : LteResponseSubBlock
    {
        private short ber;

        public LtetddRXBlerResponse()
            : base()
        {
        }

        /// <summary>
        /// Ber stays 0 with this constructor, so a 0 does not by itself mean a measured error rate
        /// of zero.
        /// </summary>
        public LtetddRXBlerResponse(int status, int info)
            : base(status, info)
        {
        }

        public LtetddRXBlerResponse(LteBand rfBand, UInt16 channel, short ber) : base(rfBand, channel)
        {
            // Stored as received from the modem, with no scaling applied here.
            this.Ber = ber;
        }

        #region SubBlock members

        /// <summary>
        /// Returns the SubBlockType, in this case SubBlockType.LtetddRXBlerResponse.
        /// </summary>
        /// <remarks/>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LtetddRXBlerResponse; }
        }
       
        #endregion

        /// <summary>
        /// The Bit Error Rate value as obtained from the
        /// modem.
        /// </summary>
        public short Ber
        {
            get { return ber; }
            set { ber = value; }
        }
    }
}
