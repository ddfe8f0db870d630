using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Stores the RF calibration values of the phone.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfCalibrationValuesStoreRequest : SubBlock
    {
        /// <summary>
        /// Defaults to 0 until Config is set, since the constructor assigns nothing.
        /// </summary>
        private short config;

        public RfCalibrationValuesStoreRequest()
        {
        }

        /// <summary>
        /// PropertySorter orders grid properties by PropertyOrder, so the block type is listed
        /// before Config.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.RfCalibrationValuesStoreRequest; }
        }

        /// <summary>
        /// Configuration of the values to store
        /// </summary>
        [PropertyOrder(1)]
        [Description("Configuration of the values to store")]
        public short Config
        {
            get { return this.config; }
            set { this.config = value; }
        }
    }
}
