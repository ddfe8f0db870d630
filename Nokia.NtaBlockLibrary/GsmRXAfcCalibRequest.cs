using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// GSM RX AFC calibration request to the device
    /// </summary>
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public sealed class GsmRXAfcCalibRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// RX AFC calibration request constructor
        /// </summary>
        public GsmRXAfcCalibRequest()
        {
        }

        /// <summary>
        /// RX AFC calibration request constructor
        /// </summary>
        public GsmRXAfcCalibRequest(GsmRXPoint point)
        {
            // Replaces the default GsmRXPoint created by the field initializer.
            this.Point = point;
        }

        /// <summary>
        /// gets the subblock's type
        /// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.GsmRXAfcCalibRequest;
            }
        }

        /// <summary>
        /// Never null on a default-constructed request because the field starts with a new
        /// GsmRXPoint. ExpandableObjectConverter lets a property grid edit its members in place.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [UISupport.PropertyOrder(1)]
        public GsmRXPoint Point
        {
            get{return this.point;}
            set{this.point = value;}
        }

        [NonSerialized]
        private GsmRXPoint point = new GsmRXPoint();
    }
}
