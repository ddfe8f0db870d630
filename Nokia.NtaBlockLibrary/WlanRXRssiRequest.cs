/*
 * Requests a WLAN received-signal-strength measurement, adding only the measurement time to what
 * WlanRequest holds.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Measures the received signal strength on a WLAN channel.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class WlanRXRssiRequest : WlanRequest
    {
        private ushort time;

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public WlanRXRssiRequest() : base()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WlanRXRssiRequest;
            }
        }

        [PropertyOrder(3)]
        [Description("Measurement time [ms]\r\n\nRange: [0; 65535] ms")]
        public ushort Time
        {
            // Time is in milliseconds, and a ushort spans exactly the stated range of 0 to 65535
            // ms, so no value needs a range check.
            get { return time; }
            set { time = value; }
        }
    }
}
