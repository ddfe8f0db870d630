/*
 * Holds a TD-SCDMA receive RSSI response: one signed 16-bit reading for each time slot from TS0 to
 * TS6, plus the RF signal path. Construction goes through the TdScdmaResponseSubBlock base, either
 * with a status and info pair or with band and channel. Only the band-and-channel form fills the
 * readings. The signal path is set only through its property, so it keeps its default until
 * assigned.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    public sealed class TdScdmaRXRssiResponse : TdScdmaResponseSubBlock
    {
        private Int16 rssiTs0;
        private Int16 rssiTs1;
        private Int16 rssiTs2;
        private Int16 rssiTs3;
        private Int16 rssiTs4;
        private Int16 rssiTs5;
        private Int16 rssiTs6;

        private RFSignalPath rfSignalPath;

        public TdScdmaRXRssiResponse ()
        {}

        // hide extra class from Devs
        private TdScdmaRXRssiResponse(int status, int info, TdScdmaBand rfBand, UInt16 channel)
            : base(rfBand, channel)
        {
        }

        /// <summary>
        /// Passes status and info to the base and leaves every reading at zero.
        /// </summary>
        public TdScdmaRXRssiResponse(int status, int info)
            : base (status, info)
        { }

        /// <summary>
        /// Copies the TS0 to TS6 readings into their properties after the base has taken band and
        /// channel.
        /// </summary>
        public TdScdmaRXRssiResponse(TdScdmaBand rfBand, UInt16 channel, Int16 rssiTs0, Int16 rssiTs1, Int16 rssiTs2, 
            Int16 rssiTs3, Int16 rssiTs4, Int16 rssiTs5, Int16 rssiTs6, Int16 rssiTs7)
            : base(rfBand, channel)
        {
            this.RssiTs0 = rssiTs0;
            this.RssiTs1 = rssiTs1;
            this.RssiTs2 = rssiTs2;
            this.RssiTs3 = rssiTs3;
            this.RssiTs4 = rssiTs4;
            this.RssiTs5 = rssiTs5;
            this.RssiTs6 = rssiTs6;
        }

        /// <summary>
        /// Fixed tag identifying this response kind.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXRssiResponse; }
        }
     
        public Int16 RssiTs0 { get { return rssiTs0; } set { rssiTs0 = value; } }
        public Int16 RssiTs1 { get { return rssiTs1; } set { rssiTs1 = value; } }
        public Int16 RssiTs2 { get { return rssiTs2; } set { rssiTs2 = value; } }
        public Int16 RssiTs3 { get { return rssiTs3; } set { rssiTs3 = value; } }
        public Int16 RssiTs4 { get { return rssiTs4; } set { rssiTs4 = value; } }
        public Int16 RssiTs5 { get { return rssiTs5; } set { rssiTs5 = value; } }
        public Int16 RssiTs6 { get { return rssiTs6; } set { rssiTs6 = value; } }

        /// <summary>
        /// Not set by any constructor, so callers must assign it explicitly when the path matters.
        /// </summary>
        public RFSignalPath RfSignalPath { get { return rfSignalPath; } set { rfSignalPath = value; } }
    }

}
