/*
 * Describes a request sub-block for a raw ALS measurement over a set time. SubBlockType returns
 * the fixed tag for this block, and Time holds the measurement time, which its description gives
 * in milliseconds. The PropertySorter converter shows the tag first in a property grid, with Time
 * after it.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class ALSRawMeasurementRequest : SubBlock, ISerializable
    {
        # region Construction

        public ALSRawMeasurementRequest()
        {
        }

        /// <summary>
        /// Time stays 0 when the parameterless constructor is used instead.
        /// </summary>
        public ALSRawMeasurementRequest(ushort time)
        {
            Time = time;
        }

        #endregion

        # region Public

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.ALSRawMeasurementRequest; }
        }

        [NonSerialized()]
        ushort time;
        [PropertyOrder(1)]
        [Description("Time(ms)")]
        public ushort Time
        {
            get { return this.time; }
            set { this.time = value; }
        }
        #endregion
    }
}
