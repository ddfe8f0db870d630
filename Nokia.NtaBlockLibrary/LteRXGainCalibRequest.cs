/*
 * Marks a list of LTE RX points as a gain calibration request; the points live in
 * LteSubBlockPoints and only the subblock type is set here.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;


namespace Nokia.NtaBlockLibrary
{
    [TypeConverter(typeof(UISupport.PropertySorter))]
    public sealed class LteRXGainCalibRequest : LteSubBlockPoints
    {
        public LteRXGainCalibRequest()
        {
        }

        public LteRXGainCalibRequest(List<LteRXPoint> points)
            : base(points)
        {
        }

        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXGainCalibRequest; }
        }
    }
}
