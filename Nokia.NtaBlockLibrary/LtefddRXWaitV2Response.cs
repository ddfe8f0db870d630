using System.Xml.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// After expected signal arrival on time puts out the information.
    /// If during this block the expected signal doesn't appear the response 
    /// passes away, but status is set to "Sub-block invalid".
    /// NOTE that instrument must know exact block length when releasing
    /// this block.
    /// </summary>
    public sealed class LtefddRXWaitV2Response : LteResponseSubBlock
    {
        private short rssiValue;

        /// <summary>
        /// For XML Serialization only
        /// </summary>
        public LtefddRXWaitV2Response()
        {
        }

        /// <summary>
        /// Short Constructor, status and info only
        /// </summary>
        /// <param name="status"></param>
        /// <param name="info"></param>
        public LtefddRXWaitV2Response(int status, int info)
            : base(status, info)
        {
        }

        /// <summary>
        /// Band and channel go to the LTE response base. RSSIValue stays 0 until it is set.
        /// </summary>
        public LtefddRXWaitV2Response(LteBand rfBand, ushort channel)
            : base(rfBand, channel)
        {
        }

        public override SubBlockType SubBlockType { get { return SubBlockType.LtefddRXWaitV2Response; } }

        /// <summary>
        /// Signed 16-bit value, stored with no scaling or range check in this class.
        /// </summary>
        public short RSSIValue
        {
            get { return rssiValue; }
            set { rssiValue = value; }
        }
    }
}
