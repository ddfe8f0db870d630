/*
 * Request sub-block for a WCDMA RX AFC calibration that wraps a single WcdmaRXPoint, which can be
 * expanded in a property grid to edit its own members.
 */
using System;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [Serializable()]
    [TypeConverter(typeof(Nokia.NtaBlockLibrary.UISupport.PropertySorter))]
    public sealed class WcdmaRXAfcCalibRequest : SubBlock, ISerializable
    {
        #region | member variable |
        /// <summary>
        /// Starts as a new WcdmaRXPoint, so the default constructor never leaves it null;
        /// NonSerialized affects only binary serialization, not the public Point property.
        /// </summary>
        [NonSerializedAttribute]
        private WcdmaRXPoint point = new WcdmaRXPoint();        
        #endregion

        #region | constructor |
        public WcdmaRXAfcCalibRequest()
			: base()
		{}

        public WcdmaRXAfcCalibRequest(WcdmaRXPoint point)
            : base()
        {
            // Stores the caller's point reference, so a null argument replaces the default point
            // with null.
            this.Point = point;
        }
        #endregion

        #region | overrides |
        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get
            {
                return SubBlockType.WcdmaRXAfcCalibRequest;
            }
        }
        #endregion

        #region | properties |
        [Description("Point for the calibration\r\n" +
            "\n" +
            "A point consists of band, channel, level and time information")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertyOrder(1)]
        public WcdmaRXPoint Point
        {
            get
            {
                return this.point;
            }
            set
            {
                this.point = value;
            }
        }
        #endregion
    }
}
