using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    #region LtetddRXAlignResponse (C:LTE B:0x2002)

    ///<summary>
    /// LTETDD rx align response data.
    ///</summary>
    public sealed class LtetddRXAlignResponse : ResponseSubBlockData
    {
        /// <summary>
        /// Empty constructor so item can be created in Nokia Call Processor.
        /// </summary>
        public LtetddRXAlignResponse()
        {
        }

        ///<summary>
        /// Constructor for use by NCP programmers.  Sets all properties to valid and necessary values.
        ///</summary>
        public LtetddRXAlignResponse(List<ushort> data)
            : base(data) { }


        /// <summary>
        /// Status and info go to the base together with the data words.
        /// </summary>
        public LtetddRXAlignResponse(int status, int info, List<ushort> data)
            : base(status, info, data) { }


        /// <summary>
        /// Only status and info are set; the data is left to the base default.
        /// </summary>
        public LtetddRXAlignResponse(int status, int info)
            : base(status, info) { }

        /// <summary>
        /// The type of sub-block.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Fixed per class; it identifies this sub-block as the LTE TDD Rx align response.
            get { return SubBlockType.LtetddRXAlignResponse; }
        }
    }


    #endregion

    #region TdScdmaResponseSubBlock

    /// <summary>
    /// Base of the TD-SCDMA responses that carry the band and the channel.
    /// </summary>
    public abstract class TdScdmaResponseSubBlock : ResponseSubBlock
    {
        #region private variables
        private TdScdmaBand rfBand;
        private ushort channel;
        #endregion

        /// <summary>
        /// The class is abstract, so only derived classes can call this, even though it is public.
        /// </summary>
        public TdScdmaResponseSubBlock()
        {
        }

        protected TdScdmaResponseSubBlock(int status, int info) : base(status, info) { }

        /// <summary>
        /// Sets only band and channel; status and info keep the values the base parameterless
        /// constructor gives them.
        /// </summary>
        public TdScdmaResponseSubBlock(TdScdmaBand rfBand, ushort channel)
        {
            RFBand = rfBand;
            Channel = channel;
        }

        public TdScdmaBand RFBand
        {
            get { return rfBand; }
            set { rfBand = value; }
        }

        public ushort Channel
        {
            get { return channel; }
            set { channel = value; }
        }
    }

    #endregion

    #region TdScdmaRXWaitV2Response (C:TDSCDMA B:0x4008)
    public sealed class TdScdmaRXWaitV2Response : TdScdmaResponseSubBlock
    {
        #region The private member variables the message includes

        /// <summary>
        /// Result of the measurement from TD-SCDMA chipset
        /// <para>Unit of Measure: 0.1dBm</para>
        /// </summary>
        private short rssiValue;
        #endregion

        public TdScdmaRXWaitV2Response()
        {
        }

        /// <summary>
        /// Private, and only band and channel reach the base; status and info are not passed on.
        /// </summary>
        private TdScdmaRXWaitV2Response(int status, int info, TdScdmaBand band, ushort channel)
            : base(band, channel)
        {
        }

        /// <summary>
        /// Band, channel and RSSI keep their default values.
        /// </summary>
        public TdScdmaRXWaitV2Response(int status, int info)
            : base(status, info)
        {
        }

        /// <param name="rssi">Result of the measurement from TD-SCDMA chipset<para>Unit of Measure: 0.1dBm</para></param>
        public TdScdmaRXWaitV2Response(TdScdmaBand band, ushort channel, short rssi)
            : base(band, channel)
        {
            // Stored in 0.1 dBm steps, so -853 means -85.3 dBm.
            RSSIValue = rssi;
        }

        /// <summary>
        /// The type of sub-block.
        /// </summary>
        public override SubBlockType SubBlockType
        {
            // Fixed per class; it identifies this sub-block as the TD-SCDMA Rx wait V2 response.
            get { return SubBlockType.TdScdmaRXWaitV2Response; }
        }
        public short RSSIValue
        {
            get { return rssiValue; }
            set { rssiValue = value; }
        }
    }
    #endregion
}
