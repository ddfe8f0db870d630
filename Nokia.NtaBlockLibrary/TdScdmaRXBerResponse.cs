//TdScdmaRXBerResponse.cs

using System;
using System.Xml.Serialization;
using Nokia.NtaBlockLibrary.UISupport;



namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// This class represents response subblock for TD-SCDMA RX BER
    /// </summary>
    public sealed class TdScdmaRXBerResponse : TdScdmaResponseSubBlock
    {
        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public TdScdmaRXBerResponse()
        {
        }

        /// <summary>
        /// Constructor for initializing the BER Response subblock
        /// </summary>
        private TdScdmaRXBerResponse(int status, int info, TdScdmaBand band, ushort channel)
            : base(band, channel)
        {
        }

        /// <summary>
        /// Constructor for initializing the BER Response subblock
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public TdScdmaRXBerResponse(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Constructor for initializing the BER Response subblock
        /// </summary>
        /// <param name="band"></param>
        /// <param name="channel"></param>
        /// <param name="ber"></param>
        public TdScdmaRXBerResponse(TdScdmaBand band, ushort channel, short ber)
            : base(band, channel)
        {
            // Band and channel go to the base; status and info are not set by this constructor.
            this.Ber = ber;
        }
        #endregion

        #region properties
        #region PublicProperties
       
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXBerResponse; }
        }
        #endregion


        public override object Clone()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stored as given with no range check. It stays 0 unless this property or the band,
        /// channel and ber constructor sets it.
        /// </summary>
        public short Ber
        {
            get { return ber; }
            set { ber = value; }
        }

        private short ber;
        #endregion
    }
}
