/*
 * TD-SCDMA RX gain calibration request that keeps its RX points in the TdScdmaSubBlockPoints base
 * and adds only its sub-block type and constructors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Nokia.NtaBlockLibrary.UISupport;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// TD-SCDMA RX gain calibration over a list of RX points.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public sealed class TdScdmaRXGainCalibRequest : TdScdmaSubBlockPoints
    {

        public TdScdmaRXGainCalibRequest()
        {
        }

        public TdScdmaRXGainCalibRequest(List<TdScdmaRXPoint> points)
            : base(points)
        {
        }

        /// <summary>
        /// Private is enough because the class is sealed; deserialization calls it, and it passes
        /// the stored data to the base constructor.
        /// </summary>
        private TdScdmaRXGainCalibRequest(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [PropertyOrder(0)]
        public override SubBlockType SubBlockType
        {
            get { return SubBlockType.TdScdmaRXGainCalibRequest; }
        }
    }
}
