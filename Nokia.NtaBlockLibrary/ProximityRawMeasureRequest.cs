/*
 * Requests a raw proximity sensor measurement that runs for the given time in milliseconds.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    // Proximity_Raw_Meas_Request
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class ProximityRawMeasureRequest : SubBlock , ISerializable
    {
        /// <summary>
        /// A ushort, so the time runs from 0 to 65535 ms. The parameterless constructor leaves it
        /// at 0.
        /// </summary>
        [NonSerialized]
        private ushort time;

        public ProximityRawMeasureRequest() { }

        public ProximityRawMeasureRequest(ushort time)
        {
            Time = time;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.ProximityRawMeasureRequest; } }
        [PropertyOrder(1)]
        [Description("Time(ms)")]
        public ushort Time { get { return this.time; } set { time = value; } }
    }
}
