/*
 * LTE RX SNR request that keeps its list of RX points in the LteSubBlockPoints base and reports
 * its own fixed sub-block type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// LTE RX SNR measurement over a list of RX points.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class LteRXSnrRequest : LteSubBlockPoints
    {

        public LteRXSnrRequest()
        {
        }

        /// <summary>
        /// The list is handed to the base constructor as is.
        /// </summary>
        public LteRXSnrRequest(List<LteRXPoint> points)
            : base(points)
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.LteRXSnrRequest; }
        }
    }
}
