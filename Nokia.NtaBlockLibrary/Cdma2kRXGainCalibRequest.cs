/*
 * Declares the cdma2k RX gain calibration request as a list of Cdma2kRXPoint entries held by the
 * Cdma2kSubBlockPoints base, adding only its own fixed SubBlockType tag.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Level calibration request for cdma2k RX chain
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXGainCalibRequest : Cdma2kSubBlockPoints
    {
        public Cdma2kRXGainCalibRequest() : base()
        {
        }

        /// <summary>
        /// The point list is handed unchanged to the base constructor.
        /// </summary>
        public Cdma2kRXGainCalibRequest(List<Cdma2kRXPoint> points) : base(points)
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.Cdma2kRXGainCalibRequest; }
        }
 }
}
