/*
 * Represents a request sub-block asking for RF calibration values to be loaded. It carries a
 * vendor-defined configuration number and a selector choosing calibrated or default values.
 * Neither the constructor nor the setters check the values, so any Int16 is kept as given,
 * including values other than 0 and 1 for DataSelect.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class RfCalibrationValuesLoadRequest : SubBlock, ISerializable
    {
        [NonSerialized()]
        private Int16 config;
        private Int16 dataSelect; 
       
        public RfCalibrationValuesLoadRequest()
        {}

        public RfCalibrationValuesLoadRequest(Int16 config, Int16 dataSelect)
        {
            Config = config;
            DataSelect = dataSelect;
        }

        [PropertyOrder(1)]
        [Description("Defined by vendor\r\n\n"+
                    "Could be band number, system, etc.")]
        public Int16 Config
        {
            get { return config; }
            set { config = value; }
        }

        [PropertyOrder(2)]
        [Description("Select calibrated or default values\r\n\n"+
                    "0 : load calibrated values\r\n"+
                    "1 : load default values")]

        public Int16 DataSelect
        {
            get { return dataSelect; }
            set { dataSelect = value; }
        }

        /// <summary>
        /// Fixed tag identifying this sub-block kind, listed first in the property grid.
        /// </summary>
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.RfCalibrationValuesLoadRequest; }
        }
    }
}
