/*
 * Requests raw barometer readings over a measurement time. Time is the only setting: a ushort that
 * starts at 0, with no unit given in the code.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Reads the raw values of the barometer.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class BarometerRawMeasurementRequest : SubBlock
    {
        private ushort time;

        public BarometerRawMeasurementRequest()
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            // Fixed per class, so only Time varies between instances.
            get { return SubBlockType.BarometerRawMeasurementRequest; }
        }

        /// <summary>
        /// Measurement time
        /// </summary>
        [PropertyOrder(1)]
        [Description("Measurement time")]
        public ushort Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
    }
}
