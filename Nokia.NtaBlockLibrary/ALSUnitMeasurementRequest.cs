using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;


namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Request sub-block whose only payload is a time; the parameterless constructor leaves it at
    /// 0.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class ALSUnitMeasurementRequest : SubBlock, ISerializable
    {
        #region Variable Declaration

        private ushort time;
       
        #endregion
        #region Constructors

        public ALSUnitMeasurementRequest()
        {
        }

        public ALSUnitMeasurementRequest(ushort time)
        {
            Time = time;
        }
        #endregion
        #region Properties

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.ALSUnitMeasurementRequest; }
        }

        /// <summary>
        /// Given in milliseconds, so the ushort range caps a measurement at 65535 ms.
        /// </summary>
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
