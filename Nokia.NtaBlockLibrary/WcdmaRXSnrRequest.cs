/*
 * Requests a WCDMA RX SNR measurement over a list of RX points, which the base class holds; this
 * class only adds its sub-block kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// WCDMA RX SNR measurement over a list of RX points.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class WcdmaRXSnrRequest : WcdmaSubBlockPoints
    {

        public WcdmaRXSnrRequest()
        {
        }

        public WcdmaRXSnrRequest(List<WcdmaRXPoint> points)
            : base(points)
        {
        }

        /// <summary>
        /// The runtime calls this constructor when deserializing, and it lets the base class read
        /// back its stored state.
        /// </summary>
        private WcdmaRXSnrRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.WcdmaRXSnrRequest; }
        }
    }
}
