/*
 * Requests a GSM RX frequency compensation calibration; the list of RX points and its handling
 * come from GsmSubBlockPoints, and this class adds only its block kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// GSM RX frequency compensation calibration over a list of RX points.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class GsmRXFreqCompCalibRequest : GsmSubBlockPoints
    {

        public GsmRXFreqCompCalibRequest()
        {
        }

        public GsmRXFreqCompCalibRequest(List<GsmRXPoint> points)
            : base(points)
        {
        }

        /// <summary>
        /// Deserialization constructor: it passes the stored data to the base so the points are
        /// restored; it can be private because the serializer finds it by reflection.
        /// </summary>
        private GsmRXFreqCompCalibRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.GsmRXFreqCompCalibRequest; }
        }
    }
}
