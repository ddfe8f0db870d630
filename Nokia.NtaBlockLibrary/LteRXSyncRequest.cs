/*
 * Lte RX sync request: the point list goes to LteSubBlockPoints, and this class adds only a
 * timeout.
 */
namespace Nokia.NtaBlockLibrary
{
    using Nokia.NtaBlockLibrary.UISupport;
    using System.Collections.Generic;
    using System.ComponentModel;

    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteRXSyncRequest : LteSubBlockPoints
    {
        private ushort timeout;

        public LteRXSyncRequest()
        {
        }

        public LteRXSyncRequest(ushort timeout, List<LteRXPoint> points) : base(points)
        {
            Timeout = timeout;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.LteRXSyncRequest;
            }
        }

        /// <summary>
        /// Raw count at 10 ms per bit, per the description: 100 means 1 s, and the ushort maximum
        /// 65535 means 655.35 s. The value is not range-checked.
        /// </summary>
        [Description("Unit of measure: LTE Frametime\r\n\nAvailable range: [0, 655.36] sResolution : 10ms/bit")]
        [PropertyOrder(10)]
        public ushort Timeout
        {
            get
            {
                return this.timeout;
            }
            set
            {
                this.timeout = value;
            }
        }
    }
}
