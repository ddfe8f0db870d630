/*
 * Marks a list of CDMA2000 receive points as an SNR measurement request. The points go to the base
 * class, and only the sub-block type is added here.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    // CDMA2000 SNR Measure Request
    [TypeConverter(typeof(PropertySorter))]
    public sealed class Cdma2kRXSnrRequest : Cdma2kSubBlockPoints
    {
        public Cdma2kRXSnrRequest() { }

        public Cdma2kRXSnrRequest(List<Cdma2kRXPoint> points) : base(points) { }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType { get { return SubBlockType.Cdma2kRXSnrRequest; } }
    }
}
