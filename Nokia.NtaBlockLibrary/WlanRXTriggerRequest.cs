/*
 * Requests that the WLAN receiver wait for a signal at or above a trigger level, giving up after a
 * timeout; both settings are added to WlanRequest.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Waits until the WLAN receiver sees a signal at or above the trigger level.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class WlanRXTriggerRequest : WlanRequest
    {
        private short triggerLevel;
        private ushort timeout;

        /// <summary>
        /// Needed for serialization
        /// </summary>
        public WlanRXTriggerRequest() : base()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WlanRXTriggerRequest;
            }
        }

        [PropertyOrder(3)]
        [TypeConverter(typeof(Q8dBmTypeConverter))]
        [Description("Trigger Level [dBm]\r\n\nInterpreted value = Value (Q8)\r\nAvailable Range: [-128; 127.996] dBm\r\nResolution:  1/256 dBm/bit")]
        public short TriggerLevel
        {
            // TriggerLevel is Q8: the short divided by 256 gives dBm, so its range -32768 to 32767
            // maps to -128 to 127.996 dBm; for example, -17920 means -70 dBm.
            get { return triggerLevel; }
            set { triggerLevel = value; }
        }

        [PropertyOrder(4)]
        [Description("Timeout [ms]\r\n\nRange: [0; 65535] ms")]
        public ushort Timeout
        {
            // A ushort covers the whole stated timeout range, so any value is accepted as is.
            get { return timeout; }
            set { timeout = value; }
        }
    }
}
