/*
 * TD-SCDMA RX wait response holding one RSSI value alongside the band, channel, status and info of
 * TdScdmaResponseSubBlock. Clone throws NotImplementedException.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    public sealed class TdScdmaRXWaitResponse : TdScdmaResponseSubBlock
    {
        short rssiValue;



        // A constructor used when serializing from a file.
        /// <summary>
        /// Needed for serialization
        /// </summary>
        public TdScdmaRXWaitResponse()
            : base()
        {
        }


        // A constructor used when serializing to capturing file from a console app.
        private TdScdmaRXWaitResponse(int status, int info
                    , TdScdmaBand band, ushort channel)
            : base(band, channel)
        {

        }

        public TdScdmaRXWaitResponse(int status, int info)
            : base(status, info)
        {

        }


        /// <summary>
        /// Chains to the band-and-channel base constructor, so status and info are not set by this
        /// constructor.
        /// </summary>
        public TdScdmaRXWaitResponse(TdScdmaBand  band, ushort channel, short rssi)
            : base(band, channel)
        {
            this.RSSIValue = rssi;
        }


        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.TdScdmaRXWaitResponse;
            }
        }
        public override object Clone()
        {
            throw new System.NotImplementedException();
        }


        /// <summary>
        /// Raw short stored as given; no scaling is applied here.
        /// </summary>
        public short RSSIValue
        {
            get
            {
                return rssiValue;
            }
            set
            {
                rssiValue = value;
            }
        }
    }
}
