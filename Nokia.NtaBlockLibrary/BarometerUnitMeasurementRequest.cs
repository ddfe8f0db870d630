/*
 * Request sub-block asking for a barometer measurement over a time in milliseconds; Time is its
 * only setting, shown in a property grid after the fixed type.
 */
using System;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(PropertySorter))]
    public sealed class BarometerUnitMeasurementRequest : SubBlock
    {
        /// <summary>
        /// The ushort type alone bounds Time to 0–65535 ms; the setter stores any value without
        /// checking.
        /// </summary>
        [NonSerialized] ushort time;

        public BarometerUnitMeasurementRequest() {}

        public BarometerUnitMeasurementRequest(ushort time)
        {
            Time = time;
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.BarometerUnitMeasurementRequest; } }

        [PropertyOrder(1)]
        [System.ComponentModel.Description("Time(ms)")]
        public ushort Time
        {
            get
            {
                return time;
            }
            set
            {
                time = value;
            }
        }
    }
}
