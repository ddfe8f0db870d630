/*
 * Wraps a single TdScdmaRXPoint as the request for TD-SCDMA RX AFC calibration, with a fixed block
 * tag.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    ///<summary>
    ///The point is used to give the required DCXO code and execution time
    ///</summary>
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXAfcCalibRequest : SubBlock, ISerializable
    {
        # region Data Members

        /// <summary>
        /// Starts as a new point, so Point is not null after the parameterless constructor. The
        /// setter accepts any value, null included.
        /// </summary>
        [NonSerialized()]
        private TdScdmaRXPoint point = new TdScdmaRXPoint();

        #endregion

        #region Construction

        public TdScdmaRXAfcCalibRequest()
        {
        }

        public TdScdmaRXAfcCalibRequest(TdScdmaRXPoint point)
        {

            Point = point;
        }


        #endregion

        #region Public

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXAfcCalibRequest; }
        }

        [PropertyOrder(1)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TdScdmaRXPoint Point
        {
            get { return this.point; }
            set { this.point = value; }

        }


        #endregion
    }
}
